/*
 * Handles one diamond-priced stamina offer in the market. The parent object's name, parsed as an
 * int, is the index of its MarketStaminaData entry. Click checks the diamond balance, tags the
 * spend as STAMINA with that index and deducts the price. Success and failure come back as
 * notifications carrying TOOL_ID, which every instance receives. Only the instance whose index
 * matches acts on success, while the fail handler logs analytics in every instance before its own
 * index check.
 */
using UnityEngine;
using System.Collections;

public class MarketStaminaBuy : MonoBehaviour
{
	/// <summary>
	/// Captured in Start; NotificationRefresh posts through it, so it needs Start to have run.
	/// </summary>
	NotificationCenter refreshCenter;

	void Start () 
	{
		refreshCenter = NotificationCenter.DefaultCenter;

		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_MARKET_STAMINA_SUCCESS);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_MARKET_STAMINA_FAIL);
	}

	void Update () {
		
	}

	void Click () 
	{
		// int.Parse throws if the parent name is not a plain integer, and an index of 6 or more
		// falls outside the offer list.
		string indexStr = this.transform.parent.name;
		int index = int.Parse (indexStr);

		System.Collections.IList regainlistDatas = MarketStaminaDataProvider.GetMarketStaminalistDatas ();
		MarketStaminaData regainlistData = regainlistDatas [index] as MarketStaminaData;

		int DiamondCount = ServiceFactory.SharedFactory.GetUserInfoService ().GetDiamondCount();

		if (DiamondCount >= regainlistData.price) 
		{
			// Same order as the pet diamond purchase: freeze MyButton, set CostType and
			// Cost_Index, then deduct. Stamina is granted only in MarketStaminaSuccess.
			MyButton.isFreeze = true;

			//米大师
			GaltaLorService.CostType = GaltaLorService.COST_DIAMOND_TYPE.STAMINA;
			GaltaLorService.Cost_Index = index;
			ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-regainlistData.price);
		}
		else 
		{
			Debug.Log("钻石不够");
			//diamond not enough;
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_DIAMOND_SHORTAGE);
		}
	}
	void NotificationRefresh()
	{
		refreshCenter.PostNotification (this, NotificationConstant.UI_REFRESH_STAMINA_COUNT);
		refreshCenter.PostNotification (this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
		// Posts the stamina refresh twice, once without data and once with explicit null data,
		// plus one diamond refresh.
		refreshCenter.PostNotification (this, NotificationConstant.UI_REFRESH_STAMINA_COUNT, null);
	}
	public void MarketStaminaSuccess(Notification buyInfomation)
	{
		int index = int.Parse(buyInfomation.data[NotificationConstant.TOOL_ID].ToString());
		string indexStr = this.transform.parent.name;
		int myIndex = int.Parse (indexStr);

		// Success notifications for other offers stop here.
		if(index != myIndex)
		{
			return;
		}
		
		System.Collections.IList regainlistDatas = MarketStaminaDataProvider.GetMarketStaminalistDatas ();
		MarketStaminaData regainlistData = regainlistDatas [myIndex] as MarketStaminaData;
		
		ServiceFactory.SharedFactory.GetUserInfoService().AddStrengthCount(regainlistData.value, true);

		System.Collections.Generic.IDictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();//dictionary can not use initialize list
		dic.Add ("BUY_STAMINA_FLURRY_AGENT_SUCCESS", regainlistData.value.ToString());
		FlurryAgent.logEvent ("BUY_STAMINA_FLURRY_AGENT", dic, false);
		
		ServiceFactory.SharedFactory.GetTaskService ().OnKPIChanged (TaskService.TARGET_TYPE_WATER_BUY, 1);
		ServiceFactory.SharedFactory.GetTaskService ().OnKPIChanged (TaskService.TARGET_TYPE_DIAMONDS_USE, 1);
		
		Hashtable infor = new Hashtable ();
        // The panel receives a one-based index, so entry 0 is reported as 1.
        infor.Add(PayorController.BUY_INFOMATION_INDEX_KEY, myIndex + 1);
        infor.Add(PayorController.BUY_INFOMATION_TYPE_KEY, "d012");
        infor.Add(PayorController.BUY_INFOMATION_COUNT_KEY, regainlistData.value);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_PAY_SUCCESS_PANEL, infor);
		Debug.Log("用钻石来购买");
		NotificationRefresh ();
	}

	public void MarketStaminaFail(Notification buyInfomation)
	{
		System.Collections.Generic.IDictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
		dic.Add ("BUY_STAMINA_FLURRY_AGENT_FAIL", "false");
		FlurryAgent.logEvent ("BUY_STAMINA_FLURRY_AGENT", dic, false);
		
		
		int index = int.Parse(buyInfomation.data[NotificationConstant.TOOL_ID].ToString());
		
		string indexStr = this.transform.parent.name;
		int myIndex = int.Parse (indexStr);
		
		if(index == myIndex)
		{
			Hashtable GeneralStrInfo = new Hashtable ();
			GeneralStrInfo.Add (ConmonPop.GENERAL_MESSAGE_KEY, "支付未成功，网络连接失败，请检查网络");
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_GENERAL_POP, GeneralStrInfo);
		}
	}
}
