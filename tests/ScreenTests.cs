/*
 * Tests menu screens built as bare object trees laid out by child index. Each test seeds state
 * through the services from ServiceFactory.SharedFactory, then builds the widgets and steps
 * EngineLoop so their controllers start. It then drives clicks or notifications and checks both
 * service state and which children are active. Observers with matching handler methods record
 * which notifications arrive, and in what order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this constructor resets the static bag state
	/// before every test.
	/// </summary>
	public ScreenTests()
	{
		GeneralControler.bagStatus = BagStatus.NORMAL;
		GeneralControler.selectCards = new List<Card>();
		GeneralControler.lastSelectCardID = -1;
	}

	// The bag-card widget, laid out by child index as CardSelfControl reads it.
	static GameObject CardWidget(string name)
	{
		GameObject widget = new GameObject(name);
		widget.AddComponent<CardSelfControl>();
		// Each of the 14 numbered parts carries both a sprite and a label. Part 0 also gets a
		// "level" sprite, and part 13 starts inactive.
		for (int i = 0; i < 14; i++)
		{
			GameObject part = new GameObject(i.ToString());
			part.AddComponent<UISprite>();
			part.AddComponent<UILabel>();
			part.transform.parent = widget.transform;
		}
		new GameObject("level").AddComponent<UISprite>().transform.parent = widget.transform.GetChild(0);
		widget.transform.GetChild(13).gameObject.SetActive(false);
		return widget;
	}

	/// <summary>
	/// Children are named "0" to children - 1, in creation order.
	/// </summary>
	static GameObject Node(string name, Transform parent, int children = 0)
	{
		GameObject node = new GameObject(name);
		node.transform.parent = parent;
		for (int i = 0; i < children; i++)
			Node(i.ToString(), node.transform);
		return node;
	}

	// The player page: its bag (a scroll view holding the wrap list, two rows of four), the evolution
	// panel and the upgrade buttons.
	static CardUpgrade PlayerPage()
	{
		GameObject page = Node("PlayerPage", null);
		GameObject scroll = Node("BagScrollView", page.transform);
		scroll.AddComponent<UIScrollView>();
		GameObject wrap = Node("wrapContainer", scroll.transform);
		wrap.AddComponent<UIWrapContent>();
		// Two rows of four give eight widgets. PlayerPageBag is added only after the wrap list is
		// filled.
		for (int r = 0; r < 2; r++)
		{
			GameObject row = Node("row" + r, wrap.transform);
			for (int i = 0; i < 4; i++)
				CardWidget("card").transform.parent = row.transform;
		}
		scroll.AddComponent<PlayerPageBag>();
		Node("EvolutionPanel", page.transform, 2);
		return Node("UpDatePlayerButton", page.transform, 4).AddComponent<CardUpgrade>();
	}

	/// <summary>
	/// Looks up the card's widget through the bag's id-to-widget map and reports whether the given
	/// child is active.
	/// </summary>
	static bool Shows(int cardId, int child) => PlayerPageBag.IdToGameObject[cardId].transform.GetChild(child).gameObject.activeSelf;

	[Fact]
	public void FeedingOnThePlayerPageCostsTheSummedPriceAndLeavesTheFedCardsOutOfTheBag()
	{
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		int target = cards.CreateTargetCard(0, 1, 1);
		int[] food = { cards.CreateTargetCard(3, 5, 1), cards.CreateTargetCard(3, 5, 1) };
		cards.SetDefaultCard(target);
		Listener heard = new GameObject("listener").AddComponent<Listener>();
		NotificationCenter.DefaultCenter.AddObserver(heard, NotificationConstant.UI_COIN_SHORTAGE);
		CardUpgrade upgrade = PlayerPage();
		EngineLoop.Step();

		// Every card in the service must have exactly one widget. The default card shows child 10,
		// and the team's first member shows child 7.
		Assert.Equal(cards.GetAllCards().Select(c => c.id).OrderBy(id => id), PlayerPageBag.IdToGameObject.Keys.OrderBy(id => id));
		Assert.True(Shows(target, 10));
		int team = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp()[0];
		Assert.True(Shows(team, 7));

		// Enters upgrade mode, where clicking a card selects it as food.
		upgrade.RefreshUpdatepageUpdate();
		Assert.Equal(BagStatus.UPGRADE, GeneralControler.bagStatus);
		foreach (int id in food)
			PlayerPageBag.IdToGameObject[id].GetComponent<CardSelfControl>().ClickThis();
		Assert.Equal("xiaofangkuang_xuanzhong", PlayerPageBag.IdToGameObject[food[0]].transform.GetChild(5).GetComponent<UISprite>().spriteName);
		// The price is the feed cost of each food card, by its topStar and level, added together.
		int price = food.Sum(id => ServiceFactory.SharedFactory.GetGameDataService().GetCostOfFeedCard(cards.GetCard(id).topStar, cards.GetCard(id).level));
		Assert.True(price > 0);

		// One coin short: Confirm posts only the shortage notice, stays in upgrade mode, keeps
		// button child 2 shown and consumes no card.
		user.AddCoinCount(price - 1);
		upgrade.Confirm();
		Assert.Equal(new[] { "UI_COIN_SHORTAGE" }, heard.names);
		Assert.Equal(BagStatus.UPGRADE, GeneralControler.bagStatus);
		Assert.True(upgrade.transform.GetChild(2).gameObject.activeSelf);
		Assert.NotNull(cards.GetCard(food[0]));

		// With the exact price, the wallet drops to 0. The target rises to level 2, and both food
		// cards leave both the service and the bag map.
		user.AddCoinCount(1);
		upgrade.Confirm();
		Assert.Equal(0, user.GetCoinCount());
		Assert.Equal(BagStatus.NORMAL, GeneralControler.bagStatus);
		Assert.False(upgrade.transform.GetChild(2).gameObject.activeSelf);
		Assert.Equal(2, cards.GetCard(target).level);
		Assert.Null(cards.GetCard(food[1]));
		Assert.False(PlayerPageBag.IdToGameObject.ContainsKey(food[0]) || PlayerPageBag.IdToGameObject.ContainsKey(food[1]));
		Assert.Equal(cards.GetAllCards().Count, PlayerPageBag.IdToGameObject.Count);
		Assert.True(Shows(target, 10));
	}

	[Fact]
	public void TheTeamListOpensOnUnlockedSlotsOnlyAndTheTeamKeepsAMember()
	{
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		ILineUpService lineUp = ServiceFactory.SharedFactory.GetLineUpService();
		int first = cards.GetAllCards()[0].id;
		int second = cards.GetAllCards()[1].id;
		// The team holds only the first card, and slot 1 is locked.
		lineUp.SetTeamLineup(first, -1, -1);
		lineUp.SetSlotStatusToLock(1);
		ScreenListener heard = new GameObject("listener").AddComponent<ScreenListener>();
		NotificationCenter.DefaultCenter.AddObserver(heard, NotificationConstant.UI_TEAM_LIST_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(heard, NotificationConstant.UI_GENERAL_POP);
		GameObject list = Node("PlayerList", null);
		list.AddComponent<UIGrid>();
		GameObject template = Node("row", list.transform);
		CardWidget("card").transform.parent = template.transform;
		Node("select", template.transform).AddComponent<PlayerListSelect>();
		template.SetActive(false);
		PlayerListDisplay[] slots = new PlayerListDisplay[2];
		for (int i = 0; i < 2; i++)
		{
			slots[i] = Node("slot" + i, null).AddComponent<PlayerListDisplay>();
			slots[i].buttonNumber = i;
			slots[i].playerList = list.transform;
		}
		Func<string, Transform> row = name => list.transform.Find(name);
		// Steps a frame so the list is rebuilt, then clicks child 1 of the named row, which is its
		// "select" node.
		Action<string> choose = name => { EngineLoop.Step(); row(name).GetChild(1).gameObject.SendMessage("Clicked"); };

		slots[0].gameObject.SendMessage("Clicked");
		// Opening an occupied slot puts a "CurrentSlotRow" at index 1, and the list holds one more
		// row than there are cards.
		Assert.Equal("CurrentSlotRow", list.transform.GetChild(1).name);
		Assert.Equal(cards.GetAllCards().Count + 1, list.transform.childCount);
		// Choosing the slot's own member keeps it in place, and posts TeamListShow then
		// GeneralPop.
		choose("CurrentSlotRow");
		Assert.Equal(new[] { "TeamListShow", "GeneralPop" }, heard.names);
		Assert.Equal(first, lineUp.GetLineUp()[0]);

		// A locked slot opens nothing, so no new notification is recorded.
		slots[1].gameObject.SendMessage("Clicked");
		Assert.Equal(2, heard.names.Count);
		lineUp.SetSlotStatusToUnLock(1);
		slots[1].gameObject.SendMessage("Clicked");
		// An empty slot gets no CurrentSlotRow. Choosing the second card fills slot 1.
		Assert.Null(row("CurrentSlotRow"));
		choose(second.ToString());
		Assert.Equal(new[] { first, second, -1 }, lineUp.GetLineUp().Take(3));

		slots[0].gameObject.SendMessage("Clicked");
		// Choosing slot 1's card for slot 0 swaps the two members.
		choose(second.ToString());
		Assert.Equal(new[] { second, first, -1 }, lineUp.GetLineUp().Take(3));
	}

	[Fact]
	public void TheRecruitShopGrantsDueFreeDrawsOutsideTheGuideAndTheWelfarePopUpShowsThem()
	{
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		IGuideService guide = ServiceFactory.SharedFactory.GetGuideService();
		// Records the last send three days and one minute in the past, under the key built from
		// TimeService.countLastTime.
		PreviewLabs.PlayerPrefs.SetString(TimeService.countLastTime + MarketCardController.FREE_DIAMOND_CARD_DAILY_SEND_KEY, DateTime.Now.AddDays(-3).AddMinutes(-1).ToString());
		guide.SetGuideIndex(3);
		GameObject welfare = Node("DailyWelfare", null);
		GameObject panel = Node("panel", welfare.transform, 2);
		panel.transform.GetChild(0).gameObject.AddComponent<UILabel>();
		panel.transform.GetChild(1).gameObject.AddComponent<UISprite>();
		panel.SetActive(false);
		welfare.AddComponent<DailyWelfareController>();
		GameObject shop = LabelTree("CardMarket", 4);
		shop.transform.GetChild(2).GetChild(0).name = "chujijueseqiu";
		shop.transform.GetChild(2).GetChild(1).name = "gaojijueseqiu";
		MarketCardController market = shop.AddComponent<MarketCardController>();
		// While a guide step is set, 70 frames grant no free draw and leave the panel hidden.
		EngineLoop.Run(70);
		Assert.Equal(0, user.GetFreeDiamondCardCount());
		Assert.False(panel.activeSelf);

		guide.SetGuideIndex(-1);
		// With the guide off, 140 frames grant one diamond draw and no coin draw, and the panel
		// shows the expected label.
		EngineLoop.Run(140);
		Assert.Equal((1, 0), (user.GetFreeDiamondCardCount(), user.GetFreeCoinCardCount()));
		Assert.True(panel.activeSelf);
		Assert.Equal("免费钻石抽卡", panel.transform.GetChild(0).GetComponent<UILabel>().text);

		// Posting the welfare notification twice leaves exactly one free coin draw.
		NotificationCenter.DefaultCenter.PostNotification(market, NotificationConstant.UI_MARKET_CARD_DAILY_WELFARE);
		NotificationCenter.DefaultCenter.PostNotification(market, NotificationConstant.UI_MARKET_CARD_DAILY_WELFARE);
		Assert.Equal((1, 1), (user.GetFreeDiamondCardCount(), user.GetFreeCoinCardCount()));
	}

	[Fact]
	public void ADiamondReviveBeyondTheWalletOpensTheCheckPageWithThePrice()
	{
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		GameObject inGame = LabelTree("InGameUI", 2);
		GameObject revive = LabelTree("RebirthPage", 4);
		revive.transform.parent = inGame.transform;
		revive.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.AddComponent<UISprite>();
		revive.transform.GetChild(0).GetChild(1).GetChild(0).gameObject.AddComponent<UISprite>();
		revive.transform.GetChild(1).GetChild(0).gameObject.AddComponent<Renderer>();
		revive.transform.GetChild(1).GetChild(0).gameObject.AddComponent<IconCutOffBlendModifier>();
		RebirthPageController rebirth = revive.AddComponent<RebirthPageController>();
		GameObject check = LabelTree("DiamondRebirthCheckPage", 2);
		check.transform.GetChild(0).gameObject.SetActive(false);
		check.AddComponent<DiamondRebirthCheckPageController>();
		EngineLoop.Step();

		// The wallet holds 15 diamonds. Reviving opens the check page with labels "20" and "15".
		ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(15);
		rebirth.RebirthSuccess();
		Transform page = check.transform.GetChild(0);
		Assert.True(page.gameObject.activeSelf);
		Assert.Equal(("20", "15"), (page.GetChild(0).GetComponent<UILabel>().text, page.GetChild(1).GetComponent<UILabel>().text));
	}
}

/// <summary>
/// Records the name of each delivered notification, in arrival order.
/// </summary>
public class ScreenListener : MonoBehaviour
{
	public List<string> names = new List<string>();
	void TeamListShow(Notification notification) { names.Add(notification.name); }
	void GeneralPop(Notification notification) { names.Add(notification.name); }
}
