/*
 * Declares two sign-in schemes. One is a seven-day mode with its own total-day counter, today flag
 * and prize list; the other counts sign-ins against the number of days in the current month.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface ISignInService {
	void LoadSignInPrize ();
	IList<SignInPrize> GetAllSignInPrize ();
	IList<SignInPrize> GetCurrentSevenDaysModeSignPrize ();
	bool GetSevenDaysModeTodayIsSignIn ();
	int GetSevenDaysModeSignInTotalDays();
	/// <summary>
	/// The seven-day counter has separate add and reset calls rather than a setter.
	/// </summary>
	void AddSevenDaysModeSignInTotalDays();
	void ResetSevenDaysModeSignInTotalDays();
	void SetSevenDaysModeSignIn ();
	void CollectSevenDaysModeSignPrize();
	// 获取当月天数
	int GetDaysOfCurrentMounth ();
	// 获取签到数
	int GetSignInTotalDay ();
	//设定签到标记
	void SetSignIn ();
	void CheckMonthChange ();
	//领取签到奖励
	void CollectSignPrize ();
}
