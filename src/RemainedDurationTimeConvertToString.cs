/*
 * Turns a remaining number of seconds into a label for when something becomes free: day,
 * hour-and-minute, minute-and-second or second forms, or the claimable label when nothing remains.
 */
using UnityEngine;

public class RemainedDurationTimeConvertToString : MonoBehaviour
{
    // Use this for initialization

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    { 

    }

    /// <summary>
    /// convert the seconds time to format "3日 后免费/2日 后免费/xx小时xx分后免费/xx分xx秒后免费/xx秒后免费/可领取" 
    /// </summary>
    /// <param name="seconds">总剩余时间</param>
    /// <returns></returns>
    public static string ConverTargetString(int seconds)
	{
		if(seconds<0)
		{
			// Negative input is treated as 0, which falls through to the claimable label.
			seconds = 0;
		}
		string targetTime=string.Empty;
					
		// The day labels are coarse: 172800 to 259200 inclusive gives the three-day label, and
		// 86400 to 172799 gives the two-day label. Values above 259200 match no branch and also
		// get the claimable label.
		if(seconds<=259200 && seconds>=172800)
		{			
			targetTime="3日 后免费";
		}
		else if(seconds<172800 && seconds>=86400)
		{	
			targetTime="2日 后免费";
		}
		else if(seconds<86400 && seconds>=3600)
		{		
			// For example, 3725 s gives 1 hour with 125 s left, then 2 minutes, formatted as 01
			// and 02; d2 pads to two digits and the leftover seconds are dropped.
			int hours = seconds/3600;
			seconds%=3600;
			int minutes=seconds/60;
			seconds%=60;
			targetTime=hours.ToString("d2")+"小时"+minutes.ToString("d2")+"分后免费";
		}
		else if(seconds<3600 && seconds>=60)
		{			
			seconds%=3600;
			// For example, 125 s gives 2 minutes and 5 seconds, shown as 02 and 05.
			int minutes=seconds/60;
			seconds%=60;
			int second=seconds;
			targetTime=minutes.ToString("d2")+"分"+second.ToString("d2")+"秒后免费";
		}
		else if(seconds<60 && seconds>0)
		{		
			seconds%=3600;
			seconds%=60;
			int second=seconds;
			targetTime=second.ToString("d2")+"秒后免费";
		}
		else
		{
			targetTime="可领取";
		}

		return targetTime;
	}

   
}
