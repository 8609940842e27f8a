/*
 * Drives the market's two pet-draw slots, coin and diamond. Awake caches the panel's child
 * transforms by position, and MarketPetRefresh then sets up each slot from service state. It
 * decides whether the slot's button shows free or paid and which handler name it carries, and
 * whether the daily paid counter or a refresh-day label is shown. Free draws and paid coin draws
 * happen inside their click handlers. The paid diamond draw only starts a diamond spend, and the
 * pet is drawn later in PetDiamondSoloSuccess or dropped in PetDiamondSoloFail. Every completed
 * draw posts a card payload with UI_BUY_CARD_PANEL_SHOW, sets the static PET_TYPE and redraws the
 * panel.
 */
using UnityEngine;
using System.Collections;

public class MarketPetController : MonoBehaviour {

	private Vector3 simplePosition = new Vector3 (0, 155, 0);

	/// <summary>
	/// Static, so it is shared by every instance and holds the result of the most recent draw;
	/// every draw path sets it to true exactly when the drawn pet's level is not 1.
	/// </summary>
	public static bool PET_TYPE = false;		// ture=极品，false=垃圾

	private float coinPetCD;
	private float DiamondPetCD;

	/// <summary>
	/// Fetched in Awake; every method below dereferences it, so they all depend on Awake having run
	/// first.
	/// </summary>
	private IUserInfoService myUserInfoService;
	
	/// <summary>
	/// All of these transforms are resolved in Awake by child position: child 1 holds the buttons,
	/// and child 0 holds the labels, badges, counters and refresh markers. Reordering children in
	/// the hierarchy changes which object each field points at.
	/// </summary>
	private Transform coinFreeButton;
	private Transform diamondFreeButton;
	private Transform coinCostButton;
	private Transform diamondCostButton;
    private Transform coinDes;
	private Transform diamondDes;
	private Transform coinRedPic;
	private Transform coinRedNum;
	private Transform diamondRedPic;
	private Transform diamondRedNum;

	private Transform coinPetCount;
	private Transform diamondPetCount;
	private Transform coinRefresh;
	private Transform diamondRefresh;
	// Use this for initialization
	void Awake () {
		// 添加特效
        if (transform.GetChild(2).FindChild("chujicwd") == null)
        {
            GameObject m_effect = (GameObject)Instantiate(Resources.Load("particles/chujicwd"));
            m_effect.name = "chujicwd";
            m_effect.transform.parent = transform.GetChild(2).transform;
            m_effect.transform.localScale = Vector3.one;
            m_effect.transform.localPosition = new Vector3(-104.5f, 96.5f, -856.9066f);
        }
        if (transform.GetChild(2).FindChild("Gaojicwd") == null)
        {
            GameObject m_effect = (GameObject)Instantiate(Resources.Load("particles/Gaojicwd"));
            m_effect.name = "Gaojicwd";
            m_effect.transform.parent = transform.GetChild(2).transform;
            m_effect.transform.localScale = Vector3.one;
            m_effect.transform.localPosition = new Vector3(106.6f, -255f, -856.9067f);
        }

        NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_REFRESH_TIME);

		myUserInfoService = ServiceFactory.SharedFactory.GetUserInfoService ();

		coinFreeButton = transform.GetChild (1).GetChild (0);
		coinCostButton = transform.GetChild (1).GetChild (1);
		diamondFreeButton = transform.GetChild (1).GetChild (2);
		diamondCostButton = transform.GetChild (1).GetChild (3);
		
		coinDes = transform.GetChild (0).GetChild (2);
		diamondDes = transform.GetChild (0).GetChild (1);

		coinRedPic = transform.GetChild (0).GetChild (4);
		coinRedNum = transform.GetChild (0).GetChild (3);
		diamondRedPic = transform.GetChild (0).GetChild (6);
		diamondRedNum = transform.GetChild (0).GetChild (5);

		coinPetCount = transform.GetChild (0).GetChild (7);
		diamondPetCount = transform.GetChild (0).GetChild (8);
		
		coinRefresh = transform.GetChild (0).GetChild (9);
		diamondRefresh = transform.GetChild (0).GetChild (10);
		
		// Seeds both price labels with the paid price; MarketPetRefresh, called right after,
		// overwrites either one with the free text when a free draw is available.
		coinDes.GetComponent<UILabel> ().text = myUserInfoService.GetCostCoinPetPrice().ToString();
		diamondDes.GetComponent<UILabel> ().text = myUserInfoService.GetCostDiamondPetPrice().ToString();

		// Must come after the lookups above, since it writes to every cached transform.
		MarketPetRefresh ();
	}
	void Update () {
	}

	void Start () {
		// Listens for market refresh requests and for the result of the diamond spend started in
		// CostDiamondPetButtonClick.
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_MARKET_PET_REFRESH);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_PET_DIAMOND_SUCCESS);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_PET_DIAMOND_FAIL);
	}

	/// <summary>
	/// Recomputes the whole panel from service state and keeps no counts of its own, so it can be
	/// called after any change. Each slot has two independent parts: the free-or-paid choice, taken
	/// from the free count, and the daily paid counter, taken from the time service offset for the
	/// slot's key.
	/// </summary>
	public void MarketPetRefresh()
	{
		int freeCoinPetCount = myUserInfoService.GetFreeCoinPetCount();

		// The paid button itself is rebound, because onClickName is a method-name string, so
		// renaming the handler methods must be mirrored here. Example: with 2 free coin draws the
		// label shows the free text, the badge shows 2 and a click goes to FreeCoinPetButtonClick.
		// At 0, the label shows the price again and a click goes to CostCoinPetButtonClick.
		if (freeCoinPetCount <= 0)
		{
			//消耗金币
			coinDes.GetComponent<UILabel> ().text = myUserInfoService.GetCostCoinPetPrice().ToString();
			coinRedPic.gameObject.SetActive (false);
			coinRedNum.gameObject.SetActive (false);
			coinCostButton.GetComponent<MyButton>().onClickName = "CostCoinPetButtonClick";
		}
		else
		{
			//免费
			coinDes.GetComponent<UILabel> ().text = "免费";
			coinRedPic.gameObject.SetActive (true);
			coinRedNum.gameObject.SetActive (true);
			coinRedNum.GetComponent<UILabel> ().text = freeCoinPetCount.ToString();
			coinCostButton.GetComponent<MyButton>().onClickName = "FreeCoinPetButtonClick";
		}
		
		int freediamondPetCount = myUserInfoService.GetFreeDiamondPetCount();
		
		// Same rule as the coin slot; for an int, < 1 and <= 0 select the same cases.
		if (freediamondPetCount < 1)
		{
			//消耗钻石
			diamondDes.GetComponent<UILabel> ().text = myUserInfoService.GetCostDiamondPetPrice().ToString();
			diamondRedPic.gameObject.SetActive (false);
			diamondRedNum.gameObject.SetActive (false);
			diamondCostButton.GetComponent<MyButton>().onClickName = "CostDiamondPetButtonClick";
		}
		else
		{
			//免费
			diamondDes.GetComponent<UILabel> ().text = "免费";
			diamondRedPic.gameObject.SetActive (true);
			diamondRedNum.gameObject.SetActive (true);
			diamondRedNum.GetComponent<UILabel> ().text = freediamondPetCount.ToString();
			diamondCostButton.GetComponent<MyButton>().onClickName = "FreeDiamondPetButtonClick";
		}
		
		// A positive offset is shown as the number of paid draws left today; zero or less hides
		// the counter and shows the refresh label instead.
		int coinPetLeft = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_COIN_PET_COUNT_KEY);

		if(coinPetLeft > 0)
		{
			//显示抽取次数
			coinPetCount.gameObject.SetActive (true);
			coinRefresh.gameObject.SetActive(false);
			coinPetCount.GetChild(0).GetComponent<UILabel>().text = coinPetLeft.ToString();
		}
		else
		{
			//显示 明日刷新
			Debug.Log("金币显示明日刷新");
			this.coinPetCount.gameObject.SetActive (false);
			coinRefresh.gameObject.SetActive(true);
			
			// The hour runs 0–23. From 10:00 onward the label reads 明日, and before 10:00 it reads
			// 今日. For example, at 09:30 the hour is 9, which is not > 9, so it shows 今日; at 10:05
			// it shows 明日.
			if(int.Parse(UnbiasedTime.Instance.Now().Hour.ToString())>9)
			{
				coinRefresh.GetChild(0).GetComponent<UILabel>().text = "明日";
			}
			else
			{
				coinRefresh.GetChild(0).GetComponent<UILabel>().text = "今日";
			}
		}
		
		int diamondPetLeft = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_DIAMOND_PET_COUNT_KEY);

		if(diamondPetLeft > 0)
		{
			//显示抽取次数
			diamondPetCount.gameObject.SetActive (true);
			diamondRefresh.gameObject.SetActive(false);
			diamondPetCount.GetChild(0).GetComponent<UILabel>().text = diamondPetLeft.ToString();
		}
		else
		{
			//显示 明日刷新
			Debug.Log("钻石显示明日刷新");
			this.diamondPetCount.gameObject.SetActive (false);
			diamondRefresh.gameObject.SetActive(true);
			
			// Same hour rule as the coin slot.
			if(int.Parse(UnbiasedTime.Instance.Now().Hour.ToString())>9)
			{
				diamondRefresh.GetChild(0).GetComponent<UILabel>().text = "明日";
			}
			else
			{
				diamondRefresh.GetChild(0).GetComponent<UILabel>().text = "今日";
			}
		}
	}
	/// <summary>
	/// Redraws the panel through MarketPetRefresh and does nothing else.
	/// </summary>
	public void RefreshTime()
	{
		MarketPetRefresh ();
	}
	//  免费金币抽宠物  ===========================================================================================================
	public void FreeCoinPetButtonClick()
	{
		// The paid count is used only by the fallback branch when no free draw is left.
		int freeCoinPetCount = myUserInfoService.GetFreeCoinPetCount();
		int costCoinPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_COIN_PET_COUNT_KEY);
		
		Debug.Log ("freeCoinPetCount=" + freeCoinPetCount);
		
		if (freeCoinPetCount > 0)
		{
			//抽宠物，根据是否极品
			Pet pet = ServiceFactory.SharedFactory.GetPetDataService().BuyPetSet(false);
			
			// A null pet means BuyPetSet had nothing left to give. Returning here skips
			// ReduceFreeCoinPetCount, so no free draw is used up.
			if(pet == null)
			{
				ConmonPop.passShowSimpleMessage(this, new Vector3(0, 0, 0), "土豪恭喜你已抽完所有宠物!", false);
				return;
			}
			
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);

			// The free count drops only after a pet was actually drawn.
			myUserInfoService.ReduceFreeCoinPetCount();
			
			Debug.Log("恭喜抽到了"+ pet.id + "号垃圾宠物");
			
			//创建HashTable传递consume to card
			Hashtable newCardInfo = new Hashtable();
			// Card payload: BUTTON_INDEX 4 marks the coin slot, IS_COIN is true, COST_VALUE is the
			// current coin price and LEFT_FREE_COUNT is 0.
			newCardInfo.Add(MarketCardController.CARD_ID+0, pet.id);
			newCardInfo.Add (MarketCardController.IS_PLAYER, false);
			newCardInfo.Add (MarketCardController.IS_COIN, true);
			newCardInfo.Add (MarketCardController.COST_VALUE, myUserInfoService.GetCostCoinPetPrice() );
			newCardInfo.Add (MarketCardController.BUTTON_INDEX, 4);
			newCardInfo.Add (MarketCardController.IS_FROM_RECRUIT, false);
			newCardInfo.Add (MarketCardController.LEFT_FREE_COUNT, 0);
			// Level 1 gives false; any other level, such as 2, gives true.
			if (pet.level != 1)
			{
				PET_TYPE = true;
			}
			else
			{
				PET_TYPE = false;
			}
			FlurryAgent.logEvent("PET_FLURRY_AGENT_BUY_PET_COIN_FREE_BALL", null, false);
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_EXTRACT_PET, 1);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, newCardInfo);
			// The redraw comes last so that when the last free draw is used (1 becomes 0), the
			// button is rebound to CostCoinPetButtonClick.
			MarketPetRefresh();
		}
		else
		{
			// Reached when the button still pointed here but no free draw is left. With no paid
			// draws either, it only logs and returns without a redraw. Otherwise the redraw
			// rebinds the button to the paid handler.
			if(freeCoinPetCount <= 0  && costCoinPetCount <= 0 )
			{
				Debug.LogError("没次数了大哥");
				return;
			}
			else
			{
				Debug.Log("没得次数抽毛线");
				//刷新按钮
				MarketPetRefresh();
			}   
		}
	}

	//  免费钻石抽宠物  ===========================================================================================================
	public void FreeDiamondPetButtonClick()
	{
		// Diamond counterpart of FreeCoinPetButtonClick: it uses BuyPetSet(true),
		// ReduceFreeDiamondPetCount, BUTTON_INDEX 5 and IS_COIN false.
		int freeDiamondPetCount = myUserInfoService.GetFreeDiamondPetCount();
		int costDiamondPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_DIAMOND_PET_COUNT_KEY);

		Debug.Log ("freeCoinPetCount=" + freeDiamondPetCount);
		
		if (freeDiamondPetCount > 0)
		{
			//抽宠物，根据是否极品
			Pet pet = ServiceFactory.SharedFactory.GetPetDataService().BuyPetSet(true);
			
			// Returning before ReduceFreeDiamondPetCount keeps the free diamond draw when no pet
			// is left.
			if(pet == null)
			{
				ConmonPop.passShowSimpleMessage(this, new Vector3(0, 0, 0), "土豪恭喜你已抽完所有宠物!", false);
				return;
			}
			
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);

			myUserInfoService.ReduceFreeDiamondPetCount();

			Debug.Log("恭喜抽到了"+ pet.id +"号极品宠物");
			//创建HashTable传递consume to card
			Hashtable newCardInfo = new Hashtable();
			newCardInfo.Add(MarketCardController.CARD_ID+0, pet.id);
			newCardInfo.Add (MarketCardController.IS_PLAYER, false);
			newCardInfo.Add (MarketCardController.IS_COIN, false);
			newCardInfo.Add (MarketCardController.COST_VALUE,myUserInfoService.GetCostDiamondPetPrice());
			newCardInfo.Add (MarketCardController.BUTTON_INDEX, 5);
			newCardInfo.Add (MarketCardController.IS_FROM_RECRUIT, false);
			newCardInfo.Add (MarketCardController.LEFT_FREE_COUNT, 0);
			if (pet.level != 1)
			{
				PET_TYPE = true;
			}
			else
			{
				PET_TYPE = false;
			}
			FlurryAgent.logEvent("PET_FLURRY_AGENT_BUY_PET_DIAMOND_FREE_BALL", null, false);
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_EXTRACT_PET, 1);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, newCardInfo);
			MarketPetRefresh();
		}
		else
		{
			// Same fallback as the coin handler: log and return when both counts are spent,
			// otherwise redraw.
			if(freeDiamondPetCount <= 0  && costDiamondPetCount <= 0 )
			{
				Debug.LogError("金币抽卡没次数了大哥");
				return;
			}
			else
			{
				Debug.Log("没得次数抽毛线");
				//刷新按钮
				MarketPetRefresh();
			}   
		}
	}

	//  消耗金币抽宠物  ===========================================================================================================
	public void CostCoinPetButtonClick()
	{
		// The free count only picks the message shown when no paid draws are left.
		int freeCoinPetCount = myUserInfoService.GetFreeCoinPetCount();
		//每日次数
		int costCoinPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_COIN_PET_COUNT_KEY);
		int myCoin = myUserInfoService.GetCoinCount();

		// Two gates, in order: a paid draw must remain today, and then the balance must cover the
		// price. Example: 3 draws left and 500 coins against a price of 200 passes both; 0 draws
		// left goes to the outer else whatever the balance.
		if (costCoinPetCount > 0)
		{
            //消费足够
			if(myCoin >= myUserInfoService.GetCostCoinPetPrice())
			{
				//抽宠物，根据是否极品
				Pet pet = ServiceFactory.SharedFactory.GetPetDataService().BuyPetSet(false);

				// Returning on null skips the charge, the use of the daily count and the redraw at
				// the end of this branch.
				if(pet == null)
				{
					ConmonPop.passShowSimpleMessage(this, new Vector3(0, 0, 0), "土豪恭喜你已抽完所有宠物!", false);
					return;
				}
				
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);

				//驱动金币减少
				ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-myUserInfoService.GetCostCoinPetPrice());
				//通知
				ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_USE_CION, 1);
				// Posted after AddCoinCount, so coin displays redraw the already reduced balance.
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_COIN_COUNT);

				//减少次数
				ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCountOffSet(UserInfoService.COST_COIN_PET_COUNT_KEY);
							
				Debug.Log("恭喜抽到了"+ pet.id + "号垃圾宠物");
				
				//创建HashTable传递consume to card
				Hashtable newCardInfo = new Hashtable();
				newCardInfo.Add(MarketCardController.CARD_ID+0, pet.id);
				newCardInfo.Add (MarketCardController.IS_PLAYER, false);
				newCardInfo.Add (MarketCardController.IS_COIN, true);
				newCardInfo.Add (MarketCardController.COST_VALUE, myUserInfoService.GetCostCoinPetPrice() );
				newCardInfo.Add (MarketCardController.BUTTON_INDEX, 4);
				// costCoinPetCount was read before UseDailyAmountCountOffSet, so 1 means this was
				// the day's last paid draw and IS_FROM_RECRUIT is false. With 3 left before the
				// draw it is true.
				if(costCoinPetCount == 1)
				{
					newCardInfo.Add (MarketCardController.IS_FROM_RECRUIT, false);
				}
				else
				{
					newCardInfo.Add (MarketCardController.IS_FROM_RECRUIT, true);
				}
				if (pet.level != 1)
				{
					PET_TYPE = true;
				}
				else
				{
					PET_TYPE = false;
				}
				FlurryAgent.logEvent("PET_FLURRY_AGENT_BUY_PET_COIN", null, false);
				ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_EXTRACT_PET, 1);
				newCardInfo.Add (MarketCardController.LEFT_FREE_COUNT, 0);
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, newCardInfo);
			}
			else
			{
				// Not enough coins: nothing is drawn or charged, and the daily count is kept.
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_COIN_SHORTAGE);
			}

			//刷新按钮
			MarketPetRefresh();
		}
        else
        {
            // No paid draws left. If free draws are gone too, a simple popup reports the day is
            // used up. If free draws remain, the panel is redrawn, which rebinds the button to the
            // free handler, and a general popup is posted.
            if (freeCoinPetCount <= 0 && costCoinPetCount <= 0)
            {
				ConmonPop.passShowSimpleMessage(this, this.transform.position, "今日抽取次数已用完", false);
            }
            else
            {
               Debug.Log("没得次数抽毛线");
			   MarketPetRefresh();

			   Hashtable GeneralStrInfo = new Hashtable();
			   GeneralStrInfo.Add(ConmonPop.GENERAL_MESSAGE_KEY, "今天没有次数了哦，请明天再来~");
			   NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_GENERAL_POP,GeneralStrInfo);
            }
		}
	}
	
	
	//  消耗钻石抽宠物  ===========================================================================================================	
	public void CostDiamondPetButtonClick()
	{
		// As in the coin handler, the free count only picks the message in the no-paid-draws
		// branch.
		int freeDiamondPetCount = myUserInfoService.GetFreeDiamondPetCount();
		//每日次数
		int costDiamondPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_DIAMOND_PET_COUNT_KEY);
		Debug.LogError ("costDiamondPetCount==="+costDiamondPetCount);
		int myDiamond = myUserInfoService.GetDiamondCount ();
		
		// Unlike the coin path, no pet is drawn and no daily count is used here: this only checks
		// the balance and starts the spend, and PetDiamondSoloSuccess completes the draw.
		if(costDiamondPetCount > 0)
		{
			//消费足够
			if(myDiamond >= myUserInfoService.GetCostDiamondPetPrice())
			{
				// isFreeze is a static flag on MyButton, not tied to this slot. CostType is
				// assigned before AddDiamondCount so it is already PET when the spend runs.
				MyButton.isFreeze = true;
				
				//米大师
				GaltaLorService.CostType = GaltaLorService.COST_DIAMOND_TYPE.PET;
				ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-myUserInfoService.GetCostDiamondPetPrice() );
			}
			else
			{
				// Short of diamonds: nothing is deducted and nothing is drawn.
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_DIAMOND_SHORTAGE);
			}
			//刷新按钮
			MarketPetRefresh();
		}
        else
        {
            // Same messages as the coin handler when no paid diamond draws remain.
            if (freeDiamondPetCount <= 0 && costDiamondPetCount <= 0)
            {
				ConmonPop.passShowSimpleMessage(this, this.transform.position, "今日抽取次数已用完", false);
            }
            else
            {
               Debug.Log("没得次数抽毛线");
			   MarketPetRefresh();

			   Hashtable GeneralStrInfo = new Hashtable();
			   GeneralStrInfo.Add(ConmonPop.GENERAL_MESSAGE_KEY, "今天没有次数了哦，请明天再来~");
			   NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_GENERAL_POP,GeneralStrInfo);
            }
		}
	}	
	
	//  米大师消耗钻石成功回调后，抽宠物  ===========================================================================================
	public void PetDiamondSoloSuccess()
	{
		//抽宠物，根据是否极品
		Pet pet = ServiceFactory.SharedFactory.GetPetDataService().BuyPetSet(true);
		
		// An empty pool returns the charged diamonds and returns before the daily count is used.
		if(pet == null)
		{
			myUserInfoService.AddDiamondCount(myUserInfoService.GetCostDiamondPetPrice());
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
			ConmonPop.passShowSimpleMessage(this, new Vector3(0, 0, 0), "土豪恭喜你已抽完所有宠物!", false);
			return;
		}
		
		// From here the spend stands: the diamond KPI is counted and diamond displays are told to
		// refresh. The deduction itself was made in CostDiamondPetButtonClick.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);

		//驱动钻石减少
		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_DIAMONDS_USE, 1);
		//通知
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_DIAMOND_COUNT);

		// Read before UseDailyAmountCountOffSet below, so a value of 1 means this draw used the
		// day's last paid diamond draw, and IS_FROM_RECRUIT becomes false.
		int costDiamondPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_DIAMOND_PET_COUNT_KEY);

		//减少次数
		ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCountOffSet(UserInfoService.COST_DIAMOND_PET_COUNT_KEY);
		
		Debug.Log("恭喜抽到了"+ pet.id +"号极品宠物");
		
		//创建HashTable传递consume to card
		Hashtable newCardInfo = new Hashtable();
		newCardInfo.Add(MarketCardController.CARD_ID+0, pet.id);
		newCardInfo.Add (MarketCardController.IS_PLAYER, false);
		newCardInfo.Add (MarketCardController.IS_COIN, false);
		newCardInfo.Add (MarketCardController.COST_VALUE, myUserInfoService.GetCostDiamondPetPrice() );
		newCardInfo.Add (MarketCardController.BUTTON_INDEX, 5);
		Debug.LogError ("costDiamondPetCount2==============================================" + costDiamondPetCount);
		if(costDiamondPetCount == 1)
		{
			newCardInfo.Add (MarketCardController.IS_FROM_RECRUIT, false);
			Debug.LogError ("only one");
		}
		else
		{
			newCardInfo.Add (MarketCardController.IS_FROM_RECRUIT, true);
		}
		// Same level rule as every other draw path.
		if (pet.level != 1)
		{
			PET_TYPE = true;
		}
		else
		{
			PET_TYPE = false;
		}
		FlurryAgent.logEvent("PET_FLURRY_AGENT_BUY_PET_DIAMOND", null, false);
		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_EXTRACT_PET, 1);
		newCardInfo.Add (MarketCardController.LEFT_FREE_COUNT, 0);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, newCardInfo);
		
		// Redrawn after the daily count was used, so the counter or the refresh label reflects the
		// new value.
		MarketPetRefresh();
	}

	// 米大师消耗钻石失败回调 ====================================================================================================
	public void PetDiamondSoloFail()
	{
		// The failure path only shows the network-payment popup; it changes no counts and draws
		// nothing.
		Hashtable GeneralStrInfo = new Hashtable();
		GeneralStrInfo.Add(ConmonPop.GENERAL_MESSAGE_KEY, "支付未成功，网络连接失败，请检查网络");
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_GENERAL_POP,GeneralStrInfo);
	}
}
