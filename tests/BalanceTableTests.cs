/*
 * Checks the balance tables behind the game data service: the purchase odds, the tips list, number
 * parsing under a comma-decimal culture, and the results for star values outside the tables. One
 * test runs the game's own GameDataServiceTest behaviour through Harness and scans the console
 * text it wrote. Harness redirects Console.Out to a StringWriter around an engine run and restores
 * it in a finally block, even when the run throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class BalanceTableTests : GameTest
{
	[Fact]
	public void GameDataServiceTestHarnessFindsItsPinnedValues()
	{
		// One frame lets the behaviour run and print its finish line. Any failed assertion or
		// exception text in the log fails the test.
		string log = Harness.Run("GameDataServiceTest", 1);
		Assert.Contains("GameDataServiceTest finish", log);
		Assert.DoesNotContain("assertion failed", log);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void BuyOddsAreRunningTotalsToAHundredAndTipsLoad()
	{
		IGameDataService data = ServiceFactory.SharedFactory.GetGameDataService();
		foreach (float[] odds in new[] { data.GetBuyCardCoinProbability(), data.GetBuyCardFiveCoinProbability(), data.GetBuyCardDiamondProbability(),
			data.GetBuyCardFiveDiamondProbability(), data.GetBuyPetCoinProbability(), data.GetBuyPetDiamondProbability() })
		{
			// Each odds array holds running totals, so it never decreases and must end at 100, for
			// example 30, 70, 100 for three outcomes. The final check allows a difference in the
			// third decimal place.
			for (int i = 1; i < odds.Length; i++)
				Assert.True(odds[i] >= odds[i - 1]);
			Assert.Equal(100f, odds[odds.Length - 1], 3);
		}
		Assert.NotEmpty(data.GetTipsData());
	}

	[Fact]
	public void TheTablesReadTheSameWhereTheDecimalSeparatorIsAComma()
	{
		// The current culture is saved so the finally block can put it back, and the comma culture
		// cannot leak into later tests on this thread.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Only the separators differ from the invariant culture. A table reader that parsed with
		// the current culture would misread values such as 0.5.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		try
		{
			IGameDataService data = ServiceFactory.SharedFactory.GetGameDataService();
			// [^1] is the last running total. It must still be 100, and level 1's badge score
			// multiple must still read 0.5.
			Assert.Equal(100f, data.GetBuyCardFiveDiamondProbability()[^1], 3);
			Assert.Equal(0.5f, ServiceFactory.SharedFactory.GetBadgeService().GetBadgeScoreMultiple(1));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void AnUnknownStarHasNoCapAndNoTable()
	{
		IGameDataService data = ServiceFactory.SharedFactory.GetGameDataService();
		// Stars outside the tables give -1 for the level lookups but throw KeyNotFoundException
		// for the experience lookups. Callers must check the star before asking for experience.
		Assert.Equal(-1, data.GetTopLevelForStar(6));
		Assert.Equal(-1, data.GetStartLevelForStar(0));
		Assert.Throws<KeyNotFoundException>(() => data.GetExpForNextCardLevel(6, 1));
		Assert.Throws<KeyNotFoundException>(() => data.GetExpOfFeedCard(0, 1));
	}
}

static class Harness
{
	// Starts a behaviour as the host example does and returns what it logged.
	public static string Run(string behaviour, int frames)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// The behaviour type is found by name in the assembly that holds ServiceFactory and
			// attached to a new object of the same name. EngineLoop.Run then drives the given
			// number of frames.
			new GameObject(behaviour).AddComponent(typeof(ServiceFactory).Assembly.GetType(behaviour));
			EngineLoop.Run(frames);
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
