/*
 * Runs two daily sign-in schemes on top of the player prefs store, both drawing prizes from one
 * list read from the "SignInList" text resource. The monthly scheme counts sign-ins per calendar
 * month, and CheckMonthChange clears that count when the month differs. The seven-day scheme
 * counts sign-ins up to seven and cycles through four groups of seven prize rows. It rolls over to
 * the next group once a full week is counted. Both schemes consult the time service for a daily
 * amount per key and consume it when a sign-in is recorded. A collect call then pays the row
 * matching the updated count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PreviewLabs;

public class SignInService : ISignInService
{
	public SignInService() {	}
	
	/// <summary>
	/// The monthly keys are written with a true third argument to SetInt, the seven-day keys with
	/// false. The two schemes keep separate counters.
	/// </summary>
	public static string SIGN_IN_IS_COMPLETE_KEY = "SIGN_IN_IS_COMPLETE_KEY";
	public static string SIGN_IN_TOTAL_DAY_KEY = "SIGN_IN_TOTAL_DAY_KEY";
	public static string SIGN_IN_MONTH_KEY = "SIGN_IN_MONTH_KEY";
	
	public static string SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY = "SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY";
	public static string SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY = "SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY";
	public static string SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY = "SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY";
	
	private TextAsset allSignInPrizeTextData;
	/// <summary>
	/// Stays null until LoadSignInPrize runs; the sign-in getter in ServiceFactory runs it at
	/// creation.
	/// </summary>
	private IList<SignInPrize> allSignInPrize;
	
	//加载礼品数据
	public void LoadSignInPrize ()
	{
		allSignInPrize = new List<SignInPrize> ();
		// A missing resource leaves null here, so reading .text on the next line throws.
		allSignInPrizeTextData = (TextAsset)Resources.Load ("SignInList");
		
		string[] line = allSignInPrizeTextData.text.Split ('\n');
		int num = 0;
		// Sets num to one past the first empty line, or to the line count when no line is empty.
		// Example: "head\nA 1\nB 2\n" splits into four lines, the last empty, so num is 4.
		for (int i = 0; i < line.Length; i ++) {
			if (line [i].Length == 0) {
				num = (i + 1);
				break;
			} else {
				num = line.Length;	
			}
		}
		
		// Starts at 1 so the first line is skipped as a header. It stops at the first line that is
		// blank after trimming. In the example, rows 1 and 2 become prizes and row 3 ends the
		// loop.
		for (int i = 1; i < num; i ++) {
			
			SignInPrize signInPrize = new SignInPrize ();
			
			if (line [i].Trim ().Length == 0) {
				
				break;
				
			}
			// Each row needs a type token followed by an integer count; a non-numeric count makes
			// int.Parse throw.
			string[] tmp = line [i].Split ('\t', ' ');
			
			tmp = DeleteStringBlank.DeleteBlank (tmp);
				
				string type = tmp [0];
				signInPrize.prizeTypeNumber = type;
				int count = int.Parse (tmp [1]);
				signInPrize.count = count;
				
				allSignInPrize.Add (signInPrize);
			
		}
	}
	
	public IList<SignInPrize> GetAllSignInPrize ()
	{
		return this.allSignInPrize;
	}
	
	//进行7天签到的信息
	//检测是否连续签到了7天了，签到过了7天则需要更新posizition值，如果没有7天，则不会
	// 0 进行0~7的奖励 1 进行7~14的奖励 2 进行14~21的奖励 3 进行21~28的奖励
	public IList<SignInPrize> GetCurrentSevenDaysModeSignPrize ()
	
	
	{
		IList<SignInPrize> currentAllSignInPrize = new List<SignInPrize> ();
		// Rollover happens only while today's sign-in is still available and seven days are
		// counted. It resets the count to 0 and advances the group before the rows are picked.
		int totalSignInDays = this.GetSevenDaysModeSignInTotalDays ();
		if (this.GetSevenDaysModeTodayIsSignIn () == true && totalSignInDays > 6) {
			
			this.ResetSevenDaysModeSignInTotalDays ();
			this.ChangeSevenDaysModePrizeGroup ();
			
		}
		
		// Group g yields rows 7g through 7g+6; for example, group 2 yields rows 14 to 20. Group 3
		// needs at least 28 loaded rows, and any value outside 0 to 3 returns an empty list.
		int group = this.GetSevenDaysModePrizeGroup ();
		if (group == 0) {
			for (int i = 0; i < 7; i++) {
				currentAllSignInPrize.Add(this.allSignInPrize[i]);	
			}
			
		} else if (group == 1) {
			for (int i = 7; i < 14; i++) {
				currentAllSignInPrize.Add(this.allSignInPrize[i]);	
			}
			
		} else if (group == 2) {
			for (int i = 14; i < 21; i++) {
				currentAllSignInPrize.Add(this.allSignInPrize[i]);	
			}
			
		} else if (group == 3) {
			for (int i = 21; i < 28; i++) {
				currentAllSignInPrize.Add(this.allSignInPrize[i]);	
			}
			
		}
		
		
		return currentAllSignInPrize;
		

	}
	
	/// <summary>
	/// A missing key is stored as group 0 first, so the first week uses rows 0 to 6.
	/// </summary>
	public int GetSevenDaysModePrizeGroup ()
	{
		
		if (PreviewLabs.PlayerPrefs.HasKey (SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY) == false) {
			PreviewLabs.PlayerPrefs.SetInt (SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY,0,false);
		}
		
		return PreviewLabs.PlayerPrefs.GetInt (SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY);
	}
	
	/// <summary>
	/// Cycles 0, 1, 2, 3, then back to 0.
	/// </summary>
	public void ChangeSevenDaysModePrizeGroup ()
	{
		int group = this.GetSevenDaysModePrizeGroup();
		if (group < 3) {
			group ++;
		} else {
			group = 0;	
		}
		PreviewLabs.PlayerPrefs.SetInt (SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY,group,false);
	}
	
	/// <summary>
	/// True while the time service still reports a remaining daily amount for this key.
	/// SetSevenDaysModeSignIn consumes that amount, after which this returns false for the day.
	/// </summary>
	public bool GetSevenDaysModeTodayIsSignIn ()
	{
		bool isSignIn = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY) > 0;
		
		return isSignIn;
		
	}
	
	public int GetSevenDaysModeSignInTotalDays ()
	{
		if (PreviewLabs.PlayerPrefs.HasKey (SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY) == false) {
			PreviewLabs.PlayerPrefs.SetInt (SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY, 0, false);
		}
		
		return PreviewLabs.PlayerPrefs.GetInt (SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY);
		
	}
	
	public void AddSevenDaysModeSignInTotalDays ()
	{
		int currentMothDays = this.GetSevenDaysModeSignInTotalDays();
		currentMothDays ++;
		
		PreviewLabs.PlayerPrefs.SetInt (SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY, currentMothDays, false);
	}
	
	public void ResetSevenDaysModeSignInTotalDays ()
	{
		PreviewLabs.PlayerPrefs.SetInt (SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY, 0, false);
	}
	
	/// <summary>
	/// Must be called after SetSevenDaysModeSignIn: the count is 1-based, so with a count of 3 this
	/// pays the third row of the current group's seven. A count of 0 throws.
	/// </summary>
	public void CollectSevenDaysModeSignPrize() {
		SignInPrize signInPrizeReward = this.GetAllSignInPrize()[this.GetSevenDaysModePrizeGroup() * 7 + this.GetSevenDaysModeSignInTotalDays() - 1];
		ServiceFactory.SharedFactory.GetRewardService().CollectReward(signInPrizeReward.prizeTypeNumber, signInPrizeReward.count);
		
		
	}
	
	/// <summary>
	/// Counts a day only when today's amount is still available. The count rises before the amount
	/// is consumed, so a repeat call the same day changes nothing.
	/// </summary>
	public void SetSevenDaysModeSignIn() {
		if (this.GetSevenDaysModeTodayIsSignIn()) {
			this.AddSevenDaysModeSignInTotalDays();
			ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCountOffSet(SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY);
		}
	}
	
	
	
	//本月有多少天
	public int GetDaysOfCurrentMounth ()
	{
		// Uses UnbiasedTime rather than the device clock; a 30-day month returns 30.
		DateTime now = UnbiasedTime.Instance.Now();
		int days = DateTime.DaysInMonth(now.Year,now.Month); //取得某年某月的天数
		return days;
	}
	
	//当月签到了多少天
	public int GetSignInTotalDay ()
	{
		// Creates the key at 0 when missing, so a first read returns 0.
		if(PreviewLabs.PlayerPrefs.HasKey(SIGN_IN_TOTAL_DAY_KEY)==false){
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_KEY,0,true);
		}
		return PreviewLabs.PlayerPrefs.GetInt(SIGN_IN_TOTAL_DAY_KEY);
	}
	
	
	//设置签到
	public void SetSignIn ()
	{
		// Only when today's amount remains: the count goes up by one and the amount is consumed,
		// so one sign-in counts per daily amount.
		if (ServiceFactory.SharedFactory.GetTimeService().GetDailyAmount (SIGN_IN_IS_COMPLETE_KEY) > 0) {
			int days = this.GetSignInTotalDay ();
			
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_KEY,days+1,true);
			ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCount(SIGN_IN_IS_COMPLETE_KEY);
		}
	}
	
	//月份是否切换
	public void CheckMonthChange ()
	{
		
		// Only the month number is stored and compared. On a change, the stored month is updated
		// and both the completion key and the day count are set to 0.
		DateTime now = UnbiasedTime.Instance.Now();
		
		if(PreviewLabs.PlayerPrefs.HasKey(SIGN_IN_MONTH_KEY)==false){
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_MONTH_KEY,now.Month,true);
		}
		
		int nowMonth=PreviewLabs.PlayerPrefs.GetInt(SIGN_IN_MONTH_KEY);
		
		if (nowMonth != now.Month) {
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_MONTH_KEY,now.Month,true);
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_IS_COMPLETE_KEY,0,true);
			PreviewLabs.PlayerPrefs.SetInt(SIGN_IN_TOTAL_DAY_KEY,0,true);
			
		}
		
	}
	
	//领取奖励
	public void CollectSignPrize() {
		// Pays the row at count minus one; a count of 5 pays row 4. A count of 0 gives index -1
		// and throws.
		SignInPrize signInPrizeReward = this.GetAllSignInPrize()[this.GetSignInTotalDay() - 1];
			ServiceFactory.SharedFactory.GetRewardService().CollectReward(signInPrizeReward.prizeTypeNumber, signInPrizeReward.count);
	}
}
