/*
 * Drives the character recruit screen. It has four draw buttons (single and five-card draws, paid
 * in coins or diamonds), free-draw counters and a once-a-second timer for daily free draws. Awake
 * caches services, prices and button transforms by child index, then RefreshTime paints counts and
 * prices. Coin draws deduct and draw at once through CardCostCoinSolo or CardCostCoinFive. Diamond
 * draws only deduct and record state in GaltaLorService, and the card methods run later. Every
 * draw ends by posting UI_BUY_CARD_PANEL_SHOW with a Hashtable keyed by the static strings below,
 * where BUTTON_INDEX matches the button's child index under child 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarketCardController : MonoBehaviour
{
    /// <summary>
    /// Keys of the Hashtable posted with UI_BUY_CARD_PANEL_SHOW. CARD_ID is a prefix: the loops
    /// append the card's position, so a five-card draw yields CARD_ID0 to CARD_ID4, each mapped to
    /// that card's characterId.
    /// </summary>
    public static string CARD_ID = "CARD_ID";
    public static string IS_PLAYER = "IS_PLAYER";
    public static string IS_COIN = "IS_COIN";
    public static string COST_VALUE = "COST_VALUE";
    public static string BUTTON_INDEX = "BUTTON_INDEX";
    public static string IS_FROM_RECRUIT = "IS_FROM_RECRUIT";
    public static string LEFT_FREE_COUNT = "LEFT_FREE_COUNT";
    /// <summary>
    /// Keys passed to the time service. The diamond key names a countdown read by
    /// RefreshRemainedTime and CheckCardDailyWelFare. The coin key names a daily amount offset read
    /// in CheckCardDailyWelFareSecond.
    /// </summary>
    public static string FREE_COIN_CARD_DAILY_SEND_KEY = "FREE_COIN_CARD_DAILY_SEND_KEY";
    public static string FREE_DIAMOND_CARD_DAILY_SEND_KEY = "FREE_DIAMOND_CARD_DAILY_SEND_KEY";
    float coinCardCD;
    float DiamondCardCD;

    /// <summary>
    /// Prices are read once in Awake and not refreshed after that. The two Free fields hold the
    /// single-draw prices and the two Cost fields the prices used by the five-card draws. Each is
    /// both compared with the balance and sent as COST_VALUE.
    /// </summary>
    int coinFreeCardCost;
    int coinCostCardCost;
    int diamondFreeCardCost;
    int diamondCostCardCost;
    /// <summary>
    /// Set in Awake. RefreshTime re-fetches it when null, but the click handlers use it as is.
    /// </summary>
    IUserInfoService myUserInfoService;

    /// <summary>
    /// Children 0 to 3 of child 1, in the order coin single, coin five, diamond single, diamond
    /// five. Child 2 of a single button is its free-count badge, and child 3 holds its price label.
    /// </summary>
    Transform coinOnceButton;
    Transform diamondOnceButton;
    Transform coinTenTimeButton;
    Transform diamondTenTimeButton;

	/// <summary>
	/// Child 5 of each single button. Only the diamond label is written, by RefreshRemainedTime.
	/// </summary>
	UILabel diamondOnceRemainedTime;
	UILabel coinOnceRemainedTime;
    /// <summary>
    /// Order matters here: the button fields must be assigned before RefreshTime runs, since it
    /// writes to their children. The coroutine starts last, so its first tick sees the cached
    /// labels.
    /// </summary>
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_MARKET_CARD_DAILY_WELFARE);
        // Each particle effect is created under child 2 only when no child of that name exists.
        // Setting the name on the new instance is what lets this check find it, so an existing
        // effect is reused rather than duplicated.
        if (transform.GetChild(2).FindChild("chujijueseqiu") == null)
        {
            GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/chujijueseqiu"));
            texiao.name = "chujijueseqiu";
            texiao.transform.parent = transform.GetChild(2).transform;
            texiao.transform.localScale = Vector3.one;
            texiao.transform.localPosition = new Vector3(-137, 114.9499f, -926.2427f);
        }
        if (transform.GetChild(2).FindChild("gaojijueseqiu") == null)
        {
            GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/gaojijueseqiu"));
            texiao.name = "gaojijueseqiu";
            texiao.transform.parent = transform.GetChild(2).transform;
            texiao.transform.localScale = Vector3.one;
            texiao.transform.localPosition = new Vector3(132.8863f, 114.9497f, -926.2427f);
        }

        myUserInfoService = ServiceFactory.SharedFactory.GetUserInfoService();
        coinFreeCardCost = myUserInfoService.GetCostCoinCardPrice();
        coinCostCardCost = myUserInfoService.GetTenTimesCostCoinCardPrice();
        diamondFreeCardCost = myUserInfoService.GetCostDiamondCardPrice();
        diamondCostCardCost = myUserInfoService.GetTenTimesCostDiamondCardPrice();

        coinOnceButton = transform.GetChild(1).GetChild(0);
		coinTenTimeButton = transform.GetChild(1).GetChild(1);
		diamondOnceButton = transform.GetChild(1).GetChild(2);
		diamondTenTimeButton = transform.GetChild(1).GetChild(3);

		diamondOnceRemainedTime = diamondOnceButton.GetChild(5).GetComponent<UILabel>();
		coinOnceRemainedTime = coinOnceButton.GetChild(5).GetComponent<UILabel>();

		// The five-card price labels are written once here. The single-draw price labels are left
		// to RefreshTime because they swap with the free label.
		coinTenTimeButton.GetChild(2).GetChild(0).GetComponent<UILabel>().text = coinCostCardCost.ToString();
		diamondTenTimeButton.GetChild(2).GetChild(0).GetComponent<UILabel>().text = diamondCostCardCost.ToString();
		RefreshTime();
        // These notifications carry the outcome of a diamond payment; the diamond click handlers
        // only take the diamonds and set GaltaLorService state, and the cards are granted later
        // through CardCostDiamondSolo, CardCostDiamondFive or CardCostFail.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_MARKET_CARD_COST_DIAMOND_SOLO);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_MARKET_CARD_COST_DIAMOND_FIVE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_MARKET_CARD_COST_DIAMOND_FAIL);

		StartCoroutine(RefreshRemainedTime());
    }

	/// <summary>
	/// Runs for the life of the object, ticking once per second. It shows the diamond countdown's
	/// remaining duration and, once that drops below 1, asks CheckCardDailyWelFare to grant pending
	/// free draws. While the value stays below 1, the check repeats on every tick.
	/// </summary>
	IEnumerator RefreshRemainedTime()
	{
        while(true)
        {
			int time = ServiceFactory.SharedFactory.GetTimeService().GetCountDownRemainedDuration(FREE_DIAMOND_CARD_DAILY_SEND_KEY);
			diamondOnceRemainedTime.text = RemainedDurationTimeConvertToString.ConverTargetString(time);

			if (time < 1)
			{
                CheckCardDailyWelFare();
			}

            yield return new WaitForSeconds(1f);
        }
		
	}

    void Update()
    {
    }

    /// <summary>
    /// Grants at most one free draw per call, diamond first, and does nothing while the guide index
    /// is anything other than -1. A diamond grant adds one free diamond card, resets its countdown
    /// and asks for the welfare panel with type t012. Only when no diamond countdown amount is
    /// pending does the coin check run.
    /// </summary>
    void CheckCardDailyWelFare()
    {
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != -1)
        {
            return;
        }

        bool _currentCountDown = ServiceFactory.SharedFactory.GetTimeService().GetCountDownAmount(FREE_DIAMOND_CARD_DAILY_SEND_KEY) > 0;
        if (_currentCountDown)
        {
			ServiceFactory.SharedFactory.GetUserInfoService().AddFreeDiamondCardCount(1);
			ServiceFactory.SharedFactory.GetTimeService().ResetCountDown(FREE_DIAMOND_CARD_DAILY_SEND_KEY);
            Hashtable _data = new Hashtable();
            _data.Add(DailyWelfareController.DAILY_WELFARE_TYPE, "t012");

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_DAILY_WELFARE_PANEL, _data);
        }
        else
        {
            CheckCardDailyWelFareSecond();
        }

    }

    /// <summary>
    /// Coin counterpart of the daily check, keyed on the daily amount offset rather than a
    /// countdown. A grant consumes one offset through UseDailyAmountCountOffSet and posts the panel
    /// with type t011. With nothing to grant, it flushes PlayerPrefs, repaints the counts and
    /// handles guide step 23, and this repeats on each tick that reaches it.
    /// </summary>
    void CheckCardDailyWelFareSecond()
    {
        bool _currentCountDown = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(FREE_COIN_CARD_DAILY_SEND_KEY) > 0;
        if (_currentCountDown)
        {
            ServiceFactory.SharedFactory.GetUserInfoService().AddFreeCoinCardCount(1);
            ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCountOffSet(FREE_COIN_CARD_DAILY_SEND_KEY);
            Hashtable _data = new Hashtable();
            _data.Add(DailyWelfareController.DAILY_WELFARE_TYPE, "t011");

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_DAILY_WELFARE_PANEL, _data);
        }
        else
        {
            PreviewLabs.PlayerPrefs.Flush();

            RefreshTime();

            Debug.Log("-------------------------------------------------------------------------");
            // Guide step 23 starts only when GetIsFirstLigtGuide(23) is true.
            // SetIsFirstLigtGuide(23) is called first in that branch, then the guide index is set
            // and the finger animation requested. ActiveRecycle gets the same id whether or not
            // the step started.
            if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(23))
            {
                ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(23);
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(23);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
            }
            string[] usedIds = new string[1] { "23" };
            ServiceFactory.SharedFactory.GetGuideService().ActiveRecycle(usedIds);
        }
    }

	/// <summary>
	/// Shows a glow effect under child 0 for two seconds, then destroys it. There is no name check,
	/// so each start of this coroutine adds a fresh instance.
	/// </summary>
	IEnumerator OpenTexiao()
	{
		GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
		texiao.transform.parent = transform.GetChild(0).transform;
		texiao.transform.localScale = Vector3.one;
		texiao.transform.localPosition = new Vector3(-1.182047f, -34.39327f, -370f);
		yield return new WaitForSeconds(2f);
		Destroy(texiao);
	}
    /// <summary>
    /// 刷新界面的免费次数
    /// </summary>
    public void RefreshTime()
    {
        // Guards the case where the field is still null, such as a call made before Awake.
        if (myUserInfoService == null)
        {
            myUserInfoService = ServiceFactory.SharedFactory.GetUserInfoService();
        }

        // With no free draws, the badge is hidden and the price shown. Otherwise the badge shows
        // the count and the price label shows the free text. Example: 2 free coin cards give badge
        // 2 and the free label, while 0 gives no badge and coinFreeCardCost.
        int _coinFreeCount = myUserInfoService.GetFreeCoinCardCount();
        if (_coinFreeCount < 1)
        {
            coinOnceButton.GetChild(2).gameObject.SetActive(false);
            coinOnceButton.GetChild(3).GetChild(0).GetComponent<UILabel>().text = coinFreeCardCost.ToString();
        }
        else
        {
            coinOnceButton.GetChild(2).gameObject.SetActive(true);
            coinOnceButton.GetChild(2).GetComponent<UILabel>().text = _coinFreeCount.ToString();
            coinOnceButton.GetChild(3).GetChild(0).GetComponent<UILabel>().text = "免费";
        }

        int _diamondFreeCount = myUserInfoService.GetFreeDiamondCardCount();
        if (_diamondFreeCount < 1)
        {
            diamondOnceButton.GetChild(2).gameObject.SetActive(false);
            diamondOnceButton.GetChild(3).GetChild(0).GetComponent<UILabel>().text = diamondFreeCardCost.ToString();

        }
        else
        {
			diamondOnceButton.GetChild(2).gameObject.SetActive(true);
			diamondOnceButton.GetChild(2).GetComponent<UILabel>().text = _diamondFreeCount.ToString();
			diamondOnceButton.GetChild(3).GetChild(0).GetComponent<UILabel>().text = "免费";

        }
    }

    /// <summary>
    /// 点了免费金币招募
    /// </summary>
    public void FreeCoinCardButtonClick()
    {
        // A free draw is used first, and the click charges coins only when no free coin cards
        // remain.
        int _freeCoinPetCount = myUserInfoService.GetFreeCoinCardCount();
        Debug.Log("freeCoinPetCount=" + _freeCoinPetCount);

        if (_freeCoinPetCount > 0)
        {
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_GET_RANDOM, 1);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
            // The free count is lowered before the draw, and RefreshTime runs right after, so the
            // button already shows the new count when the panel opens.
            myUserInfoService.AddFreeCoinCardCount(-1);
            IList<Card> _cardResult = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(false, 1);
            RefreshTime();

            Debug.Log("恭喜抽到了" + _cardResult[0].id + "号垃圾角色");


            Hashtable _data = new Hashtable();
            for (int i = 0; i < _cardResult.Count; i++)
            {
                _data.Add(MarketCardController.CARD_ID + i, _cardResult[i].characterId);
            }
            _data.Add(MarketCardController.IS_PLAYER, true);
            _data.Add(MarketCardController.IS_COIN, true);
            _data.Add(MarketCardController.COST_VALUE, coinFreeCardCost);
            _data.Add(MarketCardController.BUTTON_INDEX, 0);
			_data.Add(MarketCardController.IS_FROM_RECRUIT, true);
			MarketPetController.PET_TYPE = false;
			// Computed from the value read before the decrement: 3 free cards before the click
			// posts 2.
			_data.Add(MarketCardController.LEFT_FREE_COUNT, _freeCoinPetCount - 1);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, _data);

			FlurryAgent.logEvent("CARD_FLURRY_AGENT_BUY_CARD_COIN_ONCE_FREE_BALL");
        }
        else
        {
            int _userCoinCount = myUserInfoService.GetCoinCount();
            // The check is cost <= balance, so a balance exactly equal to the price (100 against
            // 100) still draws and leaves 0. Coins are deducted here, and CardCostCoinSolo draws
            // at once.
            if (coinFreeCardCost <= _userCoinCount)
            {
                myUserInfoService.AddCoinCount(-coinFreeCardCost);
                CardCostCoinSolo();
				FlurryAgent.logEvent("CARD_FLURRY_AGENT_BUY_CARD_COIN_ONCE");
            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
                Debug.Log("没钱抽毛线");
            }
            RefreshTime();
        }
    }
    /// <summary>
    /// 点击了免费钻石招募
    /// </summary>
    public void FreeDiamondCardButtonClick()
    {
        // Same shape as the coin handler. Free diamond draws are spent first and drawn at once
        // with BuyCardSet(true, 1) and BUTTON_INDEX 2.
        int _freeDiamondCount = myUserInfoService.GetFreeDiamondCardCount();
        if (_freeDiamondCount > 0)
        {
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_GET_RANDOM, 1);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
            myUserInfoService.AddFreeDiamondCardCount(-1);
            IList<Card> _cardResult = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(true, 1);
            RefreshTime();

            Debug.Log("恭喜抽到了" + _cardResult[0].id + "号极品角色");

            Hashtable _data = new Hashtable();
            for (int i = 0; i < _cardResult.Count; i++)
            {
                _data.Add(MarketCardController.CARD_ID + i, _cardResult[i].characterId);
            }
            _data.Add(MarketCardController.IS_PLAYER, true);
            _data.Add(MarketCardController.IS_COIN, false);
            _data.Add(MarketCardController.COST_VALUE, diamondFreeCardCost);
            _data.Add(MarketCardController.BUTTON_INDEX, 2);
			_data.Add(MarketCardController.IS_FROM_RECRUIT, true);
			MarketPetController.PET_TYPE = false;
			_data.Add(MarketCardController.LEFT_FREE_COUNT, _freeDiamondCount - 1);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, _data);

			FlurryAgent.logEvent("CARD_FLURRY_AGENT_BUY_CARD_DIAMOND_ONCE_FREE_BALL");
        }
        else
        {
            int _userDiamondCount = myUserInfoService.GetDiamondCount();
            // Paid diamond draw. The diamonds are deducted and the buttons frozen, but no card is
            // drawn here; GaltaLorService.Cost_Index 1 marks a single player draw for the payment
            // callback.
            if (diamondFreeCardCost <= _userDiamondCount)
            {
                MyButton.isFreeze = true;
                GaltaLorService.CostType = GaltaLorService.COST_DIAMOND_TYPE.PLAYER;
                GaltaLorService.Cost_Index = 1;
                myUserInfoService.AddDiamondCount(-diamondFreeCardCost);
                // The random-draw KPI is counted here, at payment time. CardCostDiamondSolo does
                // not count it again.
                ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_GET_RANDOM, 1);
				FlurryAgent.logEvent("CARD_FLURRY_AGENT_BUY_CARD_DIAMOND_ONCE");

            }
            else
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
                Debug.Log("没钱抽毛线");
            }
            RefreshTime();
        }
    }

    /// <summary>
    /// Coin five-card draw. It uses the same price check as the single draw but with
    /// coinCostCardCost, and CardCostCoinFive then draws at once.
    /// </summary>
    public void CostTenTimeCoinCardButtonClick()
    {
        int _userCoinCount = myUserInfoService.GetCoinCount();
        if (coinCostCardCost <= _userCoinCount)
        {
            myUserInfoService.AddCoinCount(-coinCostCardCost);
            CardCostCoinFive();
			FlurryAgent.logEvent("CARD_FLURRY_AGENT_BUY_CARD_COIN_FIVE_TIMES");
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
            Debug.Log("没钱抽毛线");
        }
        RefreshTime();

    }

    /// <summary>
    /// Diamond five-card draw. Cost_Index 2 marks the five-card player draw, where the single draw
    /// uses 1. The cards arrive only later, through CardCostDiamondFive.
    /// </summary>
    public void CostTenTimeDiamondCardButtonClick()
    {
        int _userDiamondCount = myUserInfoService.GetDiamondCount();
        if (diamondCostCardCost <= _userDiamondCount)
        {
            GaltaLorService.CostType = GaltaLorService.COST_DIAMOND_TYPE.PLAYER;
            GaltaLorService.Cost_Index = 2;
            myUserInfoService.AddDiamondCount(-diamondCostCardCost);
			FlurryAgent.logEvent("CARD_FLURRY_AGENT_BUY_CARD_DIAMOND_FIVE_TIMES");
        }        
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
            Debug.Log("没钱抽毛线");
        }        
        RefreshTime();
    }    

    /// <summary>
    /// Does not touch balances, because its caller has already deducted the coins. LEFT_FREE_COUNT
    /// is 0 because its caller in this class reaches it only when no free coin cards remain.
    /// </summary>
    public void CardCostCoinSolo()
    {
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_GET_RANDOM, 1);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_GET_CARD_ONE, 1);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_USE_CION, 1);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
        IList<Card> _cardResult;
        _cardResult = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(false, 1);
        Debug.Log("恭喜抽到了" + _cardResult[0].id + "号垃圾角色");

        Hashtable _data = new Hashtable();
        for (int i = 0; i < _cardResult.Count; i++)
        {
            _data.Add(MarketCardController.CARD_ID + i, _cardResult[i].characterId);
        }
        _data.Add(MarketCardController.IS_PLAYER, true);
        _data.Add(MarketCardController.IS_COIN, true);
        _data.Add(MarketCardController.COST_VALUE, coinFreeCardCost);
        _data.Add(MarketCardController.BUTTON_INDEX, 0);
		_data.Add(MarketCardController.IS_FROM_RECRUIT, true);
		MarketPetController.PET_TYPE = false;
		_data.Add(MarketCardController.LEFT_FREE_COUNT, 0);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, _data);
    }

    /// <summary>
    /// Draws the paid single diamond card; the diamonds were already taken in
    /// FreeDiamondCardButtonClick. It sends the single-draw price and BUTTON_INDEX 2, which matches
    /// the diamond single button's child index.
    /// </summary>
    public void CardCostDiamondSolo()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_GET_CARD_ONE, 1);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_DIAMONDS_USE, 1);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
        IList<Card> _cardResult;
        _cardResult = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(true, 1);
        Debug.Log("恭喜抽到了" + _cardResult[0].id + "号极品角色");
        Debug.Log("恭喜抽到了" + _cardResult[0].id + "号极品角色");

        Hashtable _data = new Hashtable();
        for (int i = 0; i < _cardResult.Count; i++)
        {
            _data.Add(MarketCardController.CARD_ID + i, _cardResult[i].characterId);
        }
        _data.Add(MarketCardController.IS_PLAYER, true);
        _data.Add(MarketCardController.IS_COIN, false);
        _data.Add(MarketCardController.COST_VALUE, diamondFreeCardCost);
        _data.Add(MarketCardController.BUTTON_INDEX, 2);
		_data.Add(MarketCardController.IS_FROM_RECRUIT, true);
		MarketPetController.PET_TYPE = false;
		_data.Add(MarketCardController.LEFT_FREE_COUNT, 0);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, _data);
    }

    /// <summary>
    /// Five-card coin draw with BuyCardSet(false, 5). It adds one CARD_ID key per returned card and
    /// sends the five-card price and BUTTON_INDEX 1.
    /// </summary>
    public void CardCostCoinFive()
    {
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_GET_RANDOM, 1);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_USE_CION, 1);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_GET_CARD_FIVE, 1);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
        IList<Card> _cardResult;
        _cardResult = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(false, 5);
        Debug.Log("恭喜抽到了" + _cardResult[0].id + "号极品角色 还有其他几个没打出来");

        Hashtable _data = new Hashtable();
        for (int i = 0; i < _cardResult.Count; i++)
        {
            _data.Add(MarketCardController.CARD_ID + i, _cardResult[i].characterId);
        }
        _data.Add(MarketCardController.IS_PLAYER, true);
        _data.Add(MarketCardController.IS_COIN, true);
        _data.Add(MarketCardController.COST_VALUE, coinCostCardCost);
        _data.Add(MarketCardController.BUTTON_INDEX, 1);
		_data.Add(MarketCardController.IS_FROM_RECRUIT, true);
		MarketPetController.PET_TYPE = false;
		_data.Add(MarketCardController.LEFT_FREE_COUNT, 0);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, _data);
    }

    /// <summary>
    /// Diamond counterpart with BuyCardSet(true, 5) and BUTTON_INDEX 3. It also counts the senior
    /// five-card KPI, which no other draw method here touches.
    /// </summary>
    public void CardCostDiamondFive()
    {
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CARD_GET_RANDOM, 1);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_DIAMONDS_USE, 1);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_SENIOR_CARD_5GET, 1);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_GET_CARD_FIVE, 1);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
        IList<Card> _cardResult;

        _cardResult = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(true, 5);
        Debug.Log("恭喜抽到了" + _cardResult[0].id + "号极品角色 还有其他几个没打出来");

        Hashtable _data = new Hashtable();
        for (int i = 0; i < _cardResult.Count; i++)
        {
            _data.Add(MarketCardController.CARD_ID + i, _cardResult[i].characterId);
        }
        _data.Add(MarketCardController.IS_PLAYER, true);
        _data.Add(MarketCardController.IS_COIN, false);
        _data.Add(MarketCardController.COST_VALUE, diamondCostCardCost);
        _data.Add(MarketCardController.BUTTON_INDEX, 3);
		_data.Add(MarketCardController.IS_FROM_RECRUIT, true);
		MarketPetController.PET_TYPE = false;
		_data.Add(MarketCardController.LEFT_FREE_COUNT, 0);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, _data);
    }

    /// <summary>
    /// Only shows a general popup with a network-failure message. It changes no balance, card or
    /// GaltaLorService state.
    /// </summary>
    public void CardCostFail()
    {
        Hashtable _showPop = new Hashtable();
        _showPop.Add(ConmonPop.GENERAL_MESSAGE_KEY, "支付未成功，网络连接失败，请检查网络");
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, _showPop);

    }

}
