/*
 * Builds two challenge balls from the ball count and fractional refill rate stored in
 * UserInfoService, saving the updated count and rate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PreviewLabs;
public class ChallangeBallService : IChallangeBallService
{
    public ChallangeBallService()
    {
      
    }

	public IList<ChallangeBall> GetChallangeBalls(int id,bool isNewBool){
		// Above 1 the stored rate keeps only its fraction, yet the local value keeps the whole
		// number. Example: rate 1.4 stores 0.4 but 1.4 is used below.
		float challangeBallRate = UserInfoService.SharedUserInfoService.GetChallangeBallRate();
		if (challangeBallRate > 1f)
		{
			UserInfoService.SharedUserInfoService.SetLastChallangeBallCoolDown(UnbiasedTime.Instance.Now().ToString());
			UserInfoService.SharedUserInfoService.SetChallangeBallRate(challangeBallRate - (int)(challangeBallRate));
		}



		IList<ChallangeBall> result = new List<ChallangeBall>();
		int totoal = 2;
		int current = UserInfoService.SharedUserInfoService.GetChallangeBallCount();
		// Example: count 0 and rate 1.4 store count 1 and give balls 1.0 and 0.4. A total of 2 or
		// more, or isNewBool, resets to two full balls.
		if (totoal > (int)(current + challangeBallRate) && !isNewBool) {
			UserInfoService.SharedUserInfoService.SetChallangeBallCount((int)(current + challangeBallRate));
			float restChallangeBall = current + challangeBallRate;
			for (int i = 0; i < totoal; i++)
			{
				ChallangeBall challangeBall = new ChallangeBall();
				if (restChallangeBall >= 1f)
				{
					challangeBall.percentage = 1f;
					restChallangeBall--;
				}
				else
					if (restChallangeBall < 1f && restChallangeBall > 0f)
				{
					challangeBall.percentage = restChallangeBall;
					restChallangeBall--;
				}
				else
				{
					challangeBall.percentage = 0f;
				}
				result.Add(challangeBall);
			}

		} else {

			UserInfoService.SharedUserInfoService.SetLastChallangeBallCoolDown(UnbiasedTime.Instance.Now().ToString());
			UserInfoService.SharedUserInfoService.SetChallangeBallRate(0);
			UserInfoService.SharedUserInfoService.SetChallangeBallCount(totoal);
			for (int i = 0; i < totoal; i++)
			{
				ChallangeBall challangeBall = new ChallangeBall();
				challangeBall.percentage = 1f;
				result.Add(challangeBall);
			}
		}
        return result;
    }
}
