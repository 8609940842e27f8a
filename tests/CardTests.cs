/*
 * Exercises the card service: draws that follow the odds tables in a fixed order, the market
 * screen's coin and diamond five-draw buttons, feeding cards for experience, the level cap and
 * evolving with a duplicate. BuildScreen builds a generic labelled object tree, lets a test rename
 * the nodes a controller looks for, and adds the controller last. Listener records the names of
 * the shortage notifications it receives. NotificationCenter delivers these by calling the method
 * that has the notification's name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CardTests : GameTest
{
	/// <summary>
	/// Reduces a draw to its cards' top stars, because the draw order is fixed and can be compared
	/// exactly.
	/// </summary>
	static int[] TopStars(IList<Card> drawn) => drawn.Select(c => c.topStar).ToArray();

	[Fact]
	public void DrawsTakeTheOddsTableRowsInTurnAcrossARestart()
	{
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		IGameDataService data = ServiceFactory.SharedFactory.GetGameDataService();
		Assert.Equal(3, cards.GetAllCards().Count);

		Assert.Equal(new[] { 2 }, TopStars(cards.BuyCardSet(false, 1)));
		Assert.Equal(new[] { 2 }, TopStars(cards.BuyCardSet(false, 1)));
		Assert.Equal(new[] { 3 }, TopStars(cards.BuyCardSet(false, 1)));
		IList<Card> five = cards.BuyCardSet(true, 5);
		Assert.Equal(new[] { 3, 3, 4, 3, 4 }, TopStars(five));
		// Each drawn card starts at the star and level the data service gives for its top star,
		// not at the top star itself.
		Assert.All(five, c => Assert.Equal((data.GetStartStarForStar(c.topStar), data.GetStartLevelForStar(c.topStar)), (c.star, c.level)));

		// A new CardService reads the saved state. Three starting cards plus three single draws
		// plus five gives 11. Its next five-draw continues with the following odds rows instead of
		// starting over.
		ICardService restarted = new CardService();
		Assert.Equal(11, restarted.GetAllCards().Count);
		Assert.Equal(new[] { 3, 4, 3, 3, 5 }, TopStars(restarted.BuyCardSet(true, 5)));
	}

	[Fact]
	public void TheMarketScreenTakesTheCoinPriceForFiveAndRefusesWithoutEnough()
	{
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		Listener heard = new GameObject("listener").AddComponent<Listener>();
		NotificationCenter.DefaultCenter.AddObserver(heard, NotificationConstant.UI_COIN_SHORTAGE);
		NotificationCenter.DefaultCenter.AddObserver(heard, NotificationConstant.UI_DIAMOND_SHORTAGE);
		// The controller looks for its two ball objects under the first two children of the root's
		// third child, so they are renamed before it is added.
		MarketCardController market = BuildScreen<MarketCardController>(root => root.transform.GetChild(2).GetChild(0).name = "chujijueseqiu", root => root.transform.GetChild(2).GetChild(1).name = "gaojijueseqiu");
		int before = cards.GetAllCards().Count;

		// With only 4000 added, both buttons refuse. Each posts its shortage notification in click
		// order, and no card is created.
		user.AddCoinCount(4000);
		market.CostTenTimeCoinCardButtonClick();
		market.CostTenTimeDiamondCardButtonClick();
		Assert.Equal(new[] { "UI_COIN_SHORTAGE", "UI_DIAMOND_SHORTAGE" }, heard.names);
		Assert.Equal(before, cards.GetAllCards().Count);

		// After 600 more, the coin five-draw goes through, leaving 100 coins and five more cards.
		user.AddCoinCount(600);
		market.CostTenTimeCoinCardButtonClick();
		Assert.Equal(100, user.GetCoinCount());
		Assert.Equal(before + 5, cards.GetAllCards().Count);
	}

	[Fact]
	public void FeedingCarriesExpOverALevelAndRemovesTheFedCards()
	{
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		int target = cards.CreateTargetCard(2, 1, 1);
		IList<Card> food = new List<Card> { cards.GetCard(cards.CreateTargetCard(3, 5, 1)), cards.GetCard(cards.CreateTargetCard(3, 5, 1)) };
		// Two level-5 cards made with first argument 3 are worth 2000 exp together. The preview
		// says the level-1 target would reach level 2.
		Assert.Equal(2000, cards.GetFeedCardsExpSum(food));
		Assert.Equal(2, cards.GetUpgradeLevelPreview(target, food));

		cards.FeedCards(food, target);
		// RefreshCards runs before the reads, so the fed cards are gone and the target shows its
		// new level.
		cards.RefreshCards();
		// Carry-over worked through: 2000 exp lift the target from level 1 to 2, and 800 remain as
		// exp, so that level cost 1200.
		Assert.Equal((2, 800), (cards.GetCard(target).level, cards.GetCard(target).exp));
		Assert.Null(cards.GetCard(food[0].id));
		Assert.Null(cards.GetCard(food[1].id));
	}

	[Fact]
	public void ATopLevelCardTakesNoExpAndEvolvesOnlyWithItsDuplicateBelowItsTopStar()
	{
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		int card = cards.CreateTargetCard(2, 10, 1);
		int other = cards.CreateTargetCard(3, 1, 1);
		cards.SetCardExp(card, 5000);
		// At level 10 with star 1 the card is capped. The 5000 exp are discarded, leaving level 10
		// and exp 0.
		Assert.Equal((10, 0), (cards.GetCard(card).level, cards.GetCard(card).exp));
		Assert.False(cards.CanGoToNextLevel(card));
		// A card made with a different first argument cannot be used to evolve this one.
		Assert.False(cards.GoToNextStage(card, other));

		int twin = cards.CreateTargetCard(2, 1, 1);
		// A duplicate with the same first argument is consumed, and the star rises from 1 to 2.
		Assert.True(cards.GoToNextStage(card, twin));
		Assert.Equal(2, cards.GetCard(card).star);
		Assert.Null(cards.GetCard(twin));

		cards.SetCardExp(card, 1000000);
		// At star 2 the cap rises to 20. A huge grant stops at level 20 with exp 0, and another
		// duplicate is refused because the card is at its top star.
		Assert.Equal((20, 0), (cards.GetCard(card).level, cards.GetCard(card).exp));
		Assert.False(cards.GoToNextStage(card, cards.CreateTargetCard(2, 1, 1)));
	}

	[Fact]
	public void TestCardProbabilityHarnessDrawsEveryTime()
	{
		string log = Harness.Run("TestCardProbability", 1);
		Assert.DoesNotContain("Exception:", log);
		// The behaviour prints one line for each draw, listing one to five ids. One frame must
		// produce exactly 46 such lines.
		Assert.Equal(46, Regex.Matches(log, @"selected char ids (, \d+){1,5}\r?\n").Count);
	}

	// A screen object with four levels of six numbered children below it, each carrying a label.
	internal static T BuildScreen<T>(params System.Action<GameObject>[] prepare) where T : Component
	{
		// The label tree is made first, the prepare steps then rename nodes in it, and the
		// component is added last so its setup sees those names.
		GameObject root = LabelTree("screen", 4);
		foreach (System.Action<GameObject> step in prepare)
			step(root);
		return root.AddComponent<T>();
	}
}

public class Listener : MonoBehaviour
{
	public List<string> names = new List<string>();
	/// <summary>
	/// These names must match the notification constants exactly, or the shortage is never
	/// recorded.
	/// </summary>
	void UI_COIN_SHORTAGE(Notification notification) { names.Add(notification.name); }
	void UI_DIAMOND_SHORTAGE(Notification notification) { names.Add(notification.name); }
}
