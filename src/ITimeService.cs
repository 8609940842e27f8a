/*
 * Declares string-keyed counters of three kinds: countdowns, daily amounts and total amounts. Each
 * kind has register, unregister and get calls, and there is also a daily-amount variant that takes
 * an offset time.
 */
using UnityEngine;


public interface ITimeService 
{
	/// <summary>
	/// offsetSeconds defaults to 0, so a two-argument call passes 0.
	/// </summary>
	void RegisterCountDown (string key, int duration, int offsetSeconds = 0);
	void RegisterDailyAmount (string key, int count);
	void UseDailyAmountCount (string key);
	void RegisterTotalAmount (string key, int count);
	void UseTotalAmountCount (string key);
	
	void UnregisterCountDown (string key);
	void UnregisterDailyAmount (string key);
	void UnregisterTotalAmount (string key);
	
	void ResetCountDown (string key);
	/// <summary>
	/// The offset variant has its own register, use and get calls, separate from the plain
	/// daily-amount ones.
	/// </summary>
	void RegisterDailyAmountOffSet (string key, int count, int offSetTime);
	void UseDailyAmountCountOffSet (string key);
	
	int GetCountDownAmount (string key);
	int GetCountDownRemainedDuration (string key);
	int GetDailyAmount (string key);
	int GetDailyAmountOffSet (string key);
	int GetTotalAmount (string key);
	
}
