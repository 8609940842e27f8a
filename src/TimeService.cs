/*
 * Keeps per-key timers and usage quotas in PreviewLabs.PlayerPrefs, building each stored name by
 * joining a fixed prefix to the caller's key. Three kinds exist. Countdowns store a duration and a
 * start time, and are read back as finished cycles or seconds left. Daily quotas store a full
 * count, a current count and the last day seen, and refill when the day changes, optionally with
 * the day boundary shifted by some hours. Lifetime quotas only count down. Each kind needs its
 * Register call before its Use, Get or Unregister calls, which otherwise log an error and throw.
 */
using UnityEngine;
using UnityEngine;
using System;
using PreviewLabs;
//=======================
//用于获取和记录游戏时间数据
//=======================
public class TimeService : ITimeService
{
	//游戏时间相关public变量
	#region

	public static string countLastTime = "COUNTLASTTIME_";
	/// <summary>
	/// Each prefix is joined directly to the caller's key, so with key "energy" the countdown
	/// duration lives under "COUNTDOWNKEY_energy"; dailyOffSetTime has no trailing underscore.
	/// </summary>
	public static string dailyLastTime = "DAILYLASTTIME_";
	public static string dailyOffSetLastTime = "DAILYOFFSETLASTTIME_";
	public static string countDownKey = "COUNTDOWNKEY_";
	public static string dailyAmountKey = "DAILYAMOUNTKEY_";
	public static string dailyTotalCount = "DAILYTOTALCOUNT_";
	public static string totalAmountKey = "TOTALAMOUNTKEY_";
	public static string dailyAmountOffSetKey = "DAILYAMOUNTOFFSETKEY_";
	public static string dailyTotalOffSetCount = "DAILYTOTALOFFSETCOUNT_";
	/// <summary>
	/// Holds an offset in hours; the offset-based methods subtract it from the current time before
	/// taking the day, which moves where one day ends and the next begins.
	/// </summary>
	public static string dailyOffSetTime = "DAILYOFFSETTIME";
	#endregion



	//注册相关
	#region
	/// <summary>
	/// 注册倒计时
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="duration">单位：s</param>
	public void RegisterCountDown(string key, int duration, int offsetSeconds = 0)
	{
		// The duration is in seconds and becomes the divisor in GetCountDownAmount, so it must be
		// non-zero when that method is called.
		PreviewLabs.PlayerPrefs.SetInt(countDownKey + key, duration);
		// offsetSeconds is passed to AddSeconds, so a value of 1 moves the start one second
		// forward.
		PreviewLabs.PlayerPrefs.SetString(countLastTime + key, UnbiasedTime.Instance.Now().AddSeconds(offsetSeconds).ToString());
	}

	/// <summary>
	/// 注册每日次数
	/// </summary>
	public void RegisterDailyAmount(string key, int count)
	{
		//总数量
		PreviewLabs.PlayerPrefs.SetInt(dailyTotalCount + key, count);
		//当前的数量
		PreviewLabs.PlayerPrefs.SetInt(dailyAmountKey + key, count);
		//最后一天登录的记录
		PreviewLabs.PlayerPrefs.SetString(dailyLastTime + key, UnbiasedTime.Instance.Now().ToString("dd"));
	}

	/// <summary>
	/// 注册每日次数_每日X天数重置
	/// </summary>

	public void RegisterDailyAmountOffSet(string key, int count, int offSetTime)
	{
		//总数量
		PreviewLabs.PlayerPrefs.SetInt(dailyTotalOffSetCount + key, count);
		//当前的数量
		PreviewLabs.PlayerPrefs.SetInt(dailyAmountOffSetKey + key, count);
		//偏差时间
		PreviewLabs.PlayerPrefs.SetInt(dailyOffSetTime + key, offSetTime);
		//最后一天登录的记录
		PreviewLabs.PlayerPrefs.SetInt(dailyOffSetLastTime + key, int.Parse(UnbiasedTime.Instance.Now().ToString("dd")));

	}


	/// <summary>
	/// 用掉每日次数
	/// </summary>
	public void UseDailyAmountCount(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(dailyAmountKey + key))
		{
			Debug.LogError("没有这个键");
			// A key never registered with RegisterDailyAmount, or removed by
			// UnregisterDailyAmount, ends here; the exception carries no message, so the logged
			// error is the only description.
			throw new System.Exception();
		}

		//获取当前次数
		int totalDailyAmount = PreviewLabs.PlayerPrefs.GetInt(dailyAmountKey + key);
		//最后一次使用的日期
		int lastTime = int.Parse(PreviewLabs.PlayerPrefs.GetString(dailyLastTime + key));
		//当前日期
		int nowDate = int.Parse(UnbiasedTime.Instance.Now().ToString("dd"));
		//如果当前日期=最后一次日期则可以继续使用
		if (nowDate == lastTime)
		{
			// Only the two-digit day of month is compared, e.g. "07" parsed as 7, so any two dates
			// with the same day number, even months apart, take this branch.
			if (totalDailyAmount > 0)
			{
				totalDailyAmount--;
				PreviewLabs.PlayerPrefs.SetInt(dailyAmountKey + key, totalDailyAmount);
			}
			else
			{
				// At zero the count stays zero and nothing is thrown; the method returns normally,
				// so callers must check GetDailyAmount first to know whether a use happened.
				Debug.Log("今日次数已经用完");
			}
			
		}
		//如果不是同一天了，那么重置次数
		else
		{
			// On a new day the count is refilled and this use is taken from it at once: with a
			// full count of 5 the stored value becomes 4 and the stored day moves to today.
			int resetCount = PreviewLabs.PlayerPrefs.GetInt(dailyTotalCount + key);
			resetCount--;
			PreviewLabs.PlayerPrefs.SetInt(dailyAmountKey + key, resetCount);
			PreviewLabs.PlayerPrefs.SetString(dailyLastTime + key, UnbiasedTime.Instance.Now().ToString("dd"));
		}

	}

	/// <summary>
	/// 用掉每日次数_每日X天数重置
	/// </summary>
	public void UseDailyAmountCountOffSet(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(dailyAmountOffSetKey + key))
		{
			Debug.LogError("没有这个键");
			throw new System.Exception();
		}
		//获取当前次数
		int totalDailyAmount = PreviewLabs.PlayerPrefs.GetInt(dailyAmountOffSetKey + key);
		//最后一次使用的日期
		int lastTime = PreviewLabs.PlayerPrefs.GetInt(dailyOffSetLastTime + key);
		//当前日期
		int nowDate = int.Parse(UnbiasedTime.Instance.Now().AddHours(-PreviewLabs.PlayerPrefs.GetInt(dailyOffSetTime + key)).ToString("dd"));
		//如果当前日期=最后一次日期则可以继续使用
		int saveDate = nowDate;
		// The current day here is shifted: with an offset of 5 hours, a call at 03:00 on the 10th
		// reads as 22:00 on the 9th, so 9 is compared. RegisterDailyAmountOffSet stores the
		// unshifted day, so a call at 03:00 on the day of registering sees 9 against 10 and
		// refills.
		if (nowDate == lastTime)
		{
			if (totalDailyAmount > 0)
			{
				totalDailyAmount--;
				// Rewriting the day here keeps the same value just compared; the stored day only
				// changes in the else branch.
				PreviewLabs.PlayerPrefs.SetInt(dailyAmountOffSetKey + key, totalDailyAmount);
				//更新日期
				PreviewLabs.PlayerPrefs.SetInt(dailyOffSetLastTime + key, saveDate);
			}
			else
			{
				Debug.Log("今日次数已经用完");
			}
		}
		//如果不是同一天了，那么重置次数
		else
		{
			Debug.LogError("usecome");
			// As in UseDailyAmountCount, the refill counts this use, so a full count of 3 leaves
			// 2.
			int resetCount = PreviewLabs.PlayerPrefs.GetInt(dailyTotalOffSetCount + key);
			resetCount--;
			PreviewLabs.PlayerPrefs.SetInt(dailyAmountOffSetKey + key, resetCount);
			//更新日期
			PreviewLabs.PlayerPrefs.SetInt(dailyOffSetLastTime + key, saveDate);
		}

	}


	/// <summary>
	/// 注册总共的次数
	/// </summary>
	public void RegisterTotalAmount(string key, int count)
	{
		// Overwrites any earlier count for the key; there is no stored time and no daily refill.
		PreviewLabs.PlayerPrefs.SetInt(totalAmountKey + key, count);
	}

	/// <summary>
	/// 用掉总数次数
	/// </summary>
	public void UseTotalAmountCount(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(totalAmountKey + key))
		{
			Debug.LogError("没有这个键");
			throw new System.Exception();
		}

		//获取当前次数
		int totalDailyAmount = PreviewLabs.PlayerPrefs.GetInt(totalAmountKey + key);
		if (totalDailyAmount > 0)
		{
			totalDailyAmount--;
			// Lifetime counts never refill, and this method never takes them below zero; once at
			// zero, later calls only log.
			PreviewLabs.PlayerPrefs.SetInt(totalAmountKey + key, totalDailyAmount);
		}
		else
		{
			Debug.Log("次数已经用完");
		}

	}
	#endregion


	//注销相关
	#region
	/// <summary>
	/// 注销Countdown
	/// </summary>
	public void UnregisterCountDown(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(countDownKey + key))
		{
			Debug.LogError("没有这个键======" + countDownKey + key);
			throw new System.Exception();
		}
		// Only the duration entry is removed; the start time under countLastTime stays until a
		// later RegisterCountDown overwrites it.
		PreviewLabs.PlayerPrefs.DeleteKey(countDownKey + key);
	}

	/// <summary>
	/// 注销DailyAmount
	/// </summary>
	public void UnregisterDailyAmount(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(dailyAmountKey + key))
		{
			Debug.LogError("没有这个键");
			throw new System.Exception();
		}
		// Only the current count is removed; the full count and stored day stay, but every later
		// daily call fails the HasKey check on this entry until RegisterDailyAmount runs again.
		PreviewLabs.PlayerPrefs.DeleteKey(dailyAmountKey + key);

	}

	/// <summary>
	/// 注销TotalAmount
	/// </summary>
	public void UnregisterTotalAmount(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(totalAmountKey + key))
		{
			Debug.LogError("没有这个键=====" + totalAmountKey + key);
			throw new System.Exception();
		}
		PreviewLabs.PlayerPrefs.DeleteKey(totalAmountKey + key);

	}
	#endregion


	/// <summary>
	/// 重置倒计时
	/// </summary>
	public void ResetCountDown(string key)
	{
		// Restarts the cycle at the current time with no offset, and does not check that the
		// countdown was registered.
		PreviewLabs.PlayerPrefs.SetString(countLastTime + key, UnbiasedTime.Instance.Now().ToString());
	}

	/// <summary>
	/// 获取倒计时剩余数量
	/// </summary>
	public int GetCountDownAmount(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(countDownKey + key))
		{
		
			Debug.LogError("没有这个键====" + countDownKey + key);
			throw new System.Exception();
		}

		//获取倒计时时长
		int countDown = PreviewLabs.PlayerPrefs.GetInt(countDownKey + key);
		// The start time was written by DateTime.ToString() in the default format and is parsed
		// back with Convert.ToDateTime, so fractional seconds are lost and both steps must run
		// under the same culture.
		string lastDateTime = PreviewLabs.PlayerPrefs.GetString(countLastTime + key);
		//从上次记录到现在所走过的时间
		System.DateTime dtLastTime = System.Convert.ToDateTime(lastDateTime);
		//转化为时间
		System.TimeSpan theLastTime = new System.TimeSpan(dtLastTime.Ticks);
		
		// Both times become tick-based TimeSpans so they can be subtracted; Duration() makes the
		// gap positive even when the stored start is still ahead, e.g. after a positive
		// offsetSeconds.
		System.TimeSpan theNowTime = new System.TimeSpan(UnbiasedTime.Instance.Now().Ticks);
		//计算上次时间和这次时间的时间差值
		TimeSpan intervalTimeSpan = theLastTime.Subtract(theNowTime).Duration();
		//计算时间差可以增加的
		int countDownChange = (int)intervalTimeSpan.TotalSeconds / countDown;

		// The cast applies before the division, so this is whole cycles finished: duration 30 and
		// 95 seconds elapsed give 95 / 30 = 3.
		return countDownChange;

	}
	/// <summary>
	/// 获取倒计时剩余时间，比如30s一个体力，返回剩余多少s
	/// </summary>
	public int GetCountDownRemainedDuration(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(countDownKey + key))
		{

			Debug.LogError("没有这个键====" + countDownKey + key);
			throw new System.Exception();
		}

		//获取倒计时时长
		int countDown = PreviewLabs.PlayerPrefs.GetInt(countDownKey + key);
		string lastDateTime = PreviewLabs.PlayerPrefs.GetString(countLastTime + key);
		//从上次记录到现在所走过的时间
		System.DateTime dtLastTime = System.Convert.ToDateTime(lastDateTime);
		//转化为时间
		System.TimeSpan theLastTime = new System.TimeSpan(dtLastTime.Ticks);

		System.TimeSpan theNowTime = new System.TimeSpan(UnbiasedTime.Instance.Now().Ticks);
		//计算上次时间和这次时间的时间差值
		TimeSpan intervalTimeSpan = theLastTime.Subtract(theNowTime).Duration();
		//计算剩余秒数
		int countDownChangeSeconds = countDown - (int)intervalTimeSpan.TotalSeconds;

		// The result is not wrapped into the current cycle: with duration 30 and 95 seconds
		// elapsed it is 30 - 95 = -65, so callers see negative values once a cycle has passed.
		return countDownChangeSeconds;

	}
	/// <summary>
	/// 获取每日次数
	/// </summary>
	public int GetDailyAmount(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(dailyAmountKey + key))
		{
			Debug.LogError("没有这个键 " + dailyAmountKey + key);
			throw new System.Exception();
		}
		//获取当前次数
		int totalDailyAmount = PreviewLabs.PlayerPrefs.GetInt(dailyAmountKey + key);
		int lastTime = int.Parse(PreviewLabs.PlayerPrefs.GetString(dailyLastTime + key));
		int nowDate = int.Parse(UnbiasedTime.Instance.Now().ToString("dd"));
		if (nowDate == lastTime)
		{
			return totalDailyAmount;
		}
		//如果不等那么一律设置为最大的值
		else
		{
			// On a different day the current count is refilled to the full count, but the stored
			// day is left as it was, so the next UseDailyAmountCount still takes its new-day
			// branch and stores full count minus one.
			PreviewLabs.PlayerPrefs.SetInt(dailyAmountKey + key, PreviewLabs.PlayerPrefs.GetInt(dailyTotalCount + key));
			return PreviewLabs.PlayerPrefs.GetInt(dailyTotalCount + key);
		}
	}

	/// <summary>
	/// 获取每日次数X天数重置
	/// </summary>
	public int GetDailyAmountOffSet(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(dailyAmountOffSetKey + key))
		{
			Debug.LogError("没有这个键 " + dailyAmountOffSetKey + key);
			throw new System.Exception();
		}
		//获取当前次数
		int totalDailyAmount = PreviewLabs.PlayerPrefs.GetInt(dailyAmountOffSetKey + key);
		//储存的天数
		int lastTime = PreviewLabs.PlayerPrefs.GetInt(dailyOffSetLastTime + key);
		//获取减去偏差时间后的天数
		int saveDate = int.Parse(UnbiasedTime.Instance.Now().AddHours(-PreviewLabs.PlayerPrefs.GetInt(dailyOffSetTime + key)).ToString("dd"));

		//天数相等则可以继续用
		if (saveDate == lastTime)
		{
			return totalDailyAmount;
		}
		//如果不等那么一律设置为最大的值
		else
		{

			// Same refill as GetDailyAmount, again without updating dailyOffSetLastTime; the value
			// returned is read back after the write.
			PreviewLabs.PlayerPrefs.SetInt(dailyAmountOffSetKey + key, PreviewLabs.PlayerPrefs.GetInt(dailyTotalOffSetCount + key));

			return PreviewLabs.PlayerPrefs.GetInt(dailyAmountOffSetKey + key);
		}
	}

	/// <summary>
	/// 获取总数次数
	/// </summary>
	public int GetTotalAmount(string key)
	{
		//如果没有这个键
		if (!PreviewLabs.PlayerPrefs.HasKey(totalAmountKey + key))
		{
			Debug.LogError("没有这个键");
			throw new System.Exception();
		}
		//获取当前次数
		int totalAmount = PreviewLabs.PlayerPrefs.GetInt(totalAmountKey + key);
		return totalAmount;
	}

}
