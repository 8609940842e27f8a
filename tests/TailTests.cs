/*
 * Checks that tail purchases, upgrades, gifts and the equipped choice are saved, by making a new
 * TailService read the stored state back. A gift first gives the tail at level 1, and later gifts
 * raise its level until it stops at topLevel.
 */
using Xunit;

public class TailTests : GameTest
{
	[Fact]
	public void BoughtUpgradedAndEquippedTailsAreKept()
	{
		ITailService tails = ServiceFactory.SharedFactory.GetTailService();
		Assert.True(tails.GetTail(0).isBought);
		Assert.Equal(0, tails.GetUsedTail().id);
		// A fresh save starts with tail 0 bought and equipped, out of 16 tails.
		Assert.Equal(16, tails.GetAllTails().Count);

		tails.BuyTail(3);
		tails.UpgradeTail(3);
		tails.UseTail(3);
		// A second TailService reads what the first one saved, so these checks pass only if each
		// step was written to storage.
		ITailService restarted = new TailService();
		Assert.True(restarted.GetTail(3).isBought);
		// Buying gives level 1, so a single upgrade brings the tail to level 2.
		Assert.Equal(2, restarted.GetTail(3).level);
		Assert.Equal(3, restarted.GetUsedTail().id);
		Assert.Equal(new[] { "s010" }, restarted.GetNowUsedTailSkills());
	}

	[Fact]
	public void AGiftOwnsATailThenRaisesItsLevelUpToTheTop()
	{
		ITailService tails = ServiceFactory.SharedFactory.GetTailService();
		Tail tail = tails.GetTail(5);
		tails.GiveTail(5);
		Assert.Equal((true, 1), (tail.isBought, tail.level));
		// Giving topLevel + 2 more times is more than enough to reach the top, so this proves the
		// level is capped at topLevel rather than going on rising.
		for (int i = 0; i < tail.topLevel + 2; i++)
			tails.GiveTail(5);
		Assert.Equal(tail.topLevel, new TailService().GetTail(5).level);
	}
}
