/*
 * Checks that coin and diamond balances are saved, and how stamina is restored after it is spent.
 * Stamina comes back one point per whole 600 seconds counted from a saved start time, up to five.
 */
using System;
using UnityEngine;
using Xunit;

public class WalletTests : GameTest
{
	[Fact]
	public void CoinsAndDiamondsAreKeptLocalAndRealAndSaved()
	{
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		user.AddCoinCount(500);
		user.AddCoinCount(-200);
		user.AddDiamondCount(100);
		user.AddRealDiamondCount(50);

		// Reloading PlayerPrefs from disk shows the values were written out, not just held in
		// memory.
		PreviewLabs.PlayerPrefs.ReloadFromDisk();
		Assert.Equal(300, user.GetCoinCount());
		Assert.Equal(100, user.GetLocalDiamondCount());
		Assert.Equal(50, user.GetRealDiamondCount());
		// The diamond total is local plus real: 100 + 50 = 150.
		Assert.Equal(150, user.GetDiamondCount());
	}

	[Fact]
	public void SpentStaminaComesBackOnePer600SecondsUpToFive()
	{
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		ITimeService time = ServiceFactory.SharedFactory.GetTimeService();
		string countDownStart = TimeService.countLastTime + UserInfoService.CD_STRENGTH_KEY;
		Assert.Equal(15, user.GetStrengthCount());
		EngineLoop.Run(61);

		// Spending 13 of the starting 15 leaves 2.
		user.AddStrengthCount(-13, true);
		// Starting the countdown 1300 seconds ago gives two whole 600-second periods, so 2 points
		// are due.
		PreviewLabs.PlayerPrefs.SetString(countDownStart, DateTime.Now.AddSeconds(-1300).ToString());
		Assert.Equal(2, time.GetCountDownAmount(UserInfoService.CD_STRENGTH_KEY));
		// Once the engine loop runs, the 2 due points are added (2 + 2 = 4) and the amount due
		// drops to 0.
		EngineLoop.Run(61);
		Assert.Equal(4, user.GetStrengthCount());
		Assert.Equal(0, time.GetCountDownAmount(UserInfoService.CD_STRENGTH_KEY));

		// 3600 seconds would give six periods, but the refill stops at 5.
		PreviewLabs.PlayerPrefs.SetString(countDownStart, DateTime.Now.AddSeconds(-3600).ToString());
		EngineLoop.Run(61);
		Assert.Equal(5, user.GetStrengthCount());
	}
}
