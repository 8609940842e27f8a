using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class BalanceTableTests : GameTest
{
	[Fact]
	public void GameDataServiceTestHarnessFindsItsPinnedValues()
	{
		string log = Harness.Run("GameDataServiceTest", 1);
		Assert.Contains("GameDataServiceTest finish", log);
		Assert.DoesNotContain("assertion failed", log);
		Assert.DoesNotContain("Exception:", log);
	}

	[Fact]
	public void EveryCardPetAndTailLevelHasItsRow()
	{
		IGameDataService data = ServiceFactory.SharedFactory.GetGameDataService();
		for (int star = 2; star <= 5; star++)
		{
			int top = data.GetTopLevelForStar(star);
			for (int level = 1; level <= top; level++)
				Assert.True(data.GetCardScoreMultiplier(star, level, 1) > 0 && data.GetExpOfFeedCard(star, level) > 0 && data.GetCostOfFeedCard(star, level) > 0);
			Assert.True(data.GetExpForNextCardLevel(star, top - 1) > 0);
			Assert.Equal(-1, data.GetExpForNextCardLevel(star, top));
		}
		for (int quality = PetQuality.R; quality <= PetQuality.SSSR; quality++)
		{
			int top = data.GetPetTopLevelForQuality(quality);
			Assert.True(data.GetCostOfUpgradePet(quality, top - 1) > 0);
			Assert.Contains(data.GetCostTypeOfUpgradePet(quality, top - 1), new[] { "t008", "t009" });
			Assert.True(data.GetPetScoreMultiplier(quality, top) > data.GetPetScoreMultiplier(quality, 1));
			Assert.Throws<KeyNotFoundException>(() => data.GetCostOfUpgradePet(quality, top));
		}
		foreach (Tail tail in ServiceFactory.SharedFactory.GetTailService().GetAllTails())
		{
			Assert.True(data.GetCostForNextTailLevel(tail.topLevel, tail.topLevel - 1) > 0);
			Assert.True(data.GetTailScoreMultiplyValue(tail.topLevel, tail.topLevel) > data.GetTailScoreMultiplyValue(tail.topLevel, 1));
		}
	}

	[Fact]
	public void BuyOddsAreRunningTotalsToAHundredAndTipsLoad()
	{
		IGameDataService data = ServiceFactory.SharedFactory.GetGameDataService();
		foreach (float[] odds in new[] { data.GetBuyCardCoinProbability(), data.GetBuyCardFiveCoinProbability(), data.GetBuyCardDiamondProbability(),
			data.GetBuyCardFiveDiamondProbability(), data.GetBuyPetCoinProbability(), data.GetBuyPetDiamondProbability() })
		{
			for (int i = 1; i < odds.Length; i++)
				Assert.True(odds[i] >= odds[i - 1]);
			Assert.Equal(100f, odds[odds.Length - 1], 3);
		}
		Assert.NotEmpty(data.GetTipsData());
	}

	[Fact]
	public void AnUnknownStarHasNoCapAndNoTable()
	{
		IGameDataService data = ServiceFactory.SharedFactory.GetGameDataService();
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
