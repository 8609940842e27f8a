/*
 * Checks the seven-day sign-in: one prize per day, moving on to the next group of seven after a
 * completed week, and CheckMonthChange resetting the monthly count. Both services come from the
 * shared factory in the constructor.
 */
using System;
using Xunit;

public class SignInTests : GameTest
{
	readonly ISignInService signIn;
	readonly IUserInfoService user;

	public SignInTests()
	{
		user = ServiceFactory.SharedFactory.GetUserInfoService();
		signIn = ServiceFactory.SharedFactory.GetSignInService();
	}

	[Fact]
	public void ADaysPrizeIsTakenOnceThatDay()
	{
		Assert.Equal(7, signIn.GetCurrentSevenDaysModeSignPrize().Count);
		// The flag is true before signing in and false after, so it reports that today can still
		// be signed.
		Assert.True(signIn.GetSevenDaysModeTodayIsSignIn());
		SignInPrize prize = signIn.GetAllSignInPrize()[0];
		int coins = user.GetCoinCount();

		signIn.SetSevenDaysModeSignIn();
		signIn.CollectSevenDaysModeSignPrize();
		Assert.Equal("t008", prize.prizeTypeNumber);
		Assert.Equal(coins + prize.count, user.GetCoinCount());
		Assert.False(signIn.GetSevenDaysModeTodayIsSignIn());

		signIn.SetSevenDaysModeSignIn();
		// A second sign-in on the same day leaves the total at 1.
		Assert.Equal(1, signIn.GetSevenDaysModeSignInTotalDays());
	}

	[Fact]
	public void SevenDaysMoveToTheNextPrizeGroupWhosePrizeIsPaidAndANewMonthRestartsTheCount()
	{
		PreviewLabs.PlayerPrefs.SetInt(SignInService.SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY, 7);
		SignInPrize shown = signIn.GetCurrentSevenDaysModeSignPrize()[0];
		// With seven days complete, the shown group starts at prize index 7, the second group of
		// seven.
		Assert.Same(signIn.GetAllSignInPrize()[7], shown);
		Assert.Equal(0, signIn.GetSevenDaysModeSignInTotalDays());
		int coins = user.GetCoinCount();
		signIn.SetSevenDaysModeSignIn();
		signIn.CollectSevenDaysModeSignPrize();
		Assert.Equal(coins + shown.count, user.GetCoinCount());

		signIn.CheckMonthChange();
		signIn.SetSignIn();
		signIn.SetSignIn();
		Assert.Equal(1, signIn.GetSignInTotalDay());
		// Storing last month's number makes CheckMonthChange see a new month and reset the total
		// to 0.
		PreviewLabs.PlayerPrefs.SetInt(SignInService.SIGN_IN_MONTH_KEY, DateTime.Now.AddMonths(-1).Month);
		signIn.CheckMonthChange();
		Assert.Equal(0, signIn.GetSignInTotalDay());
		Assert.Equal(31, signIn.GetAllSignInPrize().Count);
	}
}
