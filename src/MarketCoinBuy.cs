/*
 * Buys coins with diamonds for one row of the coin shop. Each instance learns its row from the
 * name of its parent, which MarketCoinDisplay sets to the row index, and looks that row up in
 * MarketCoinDataProvider. Click deducts the price, freezes buttons and records the coin purchase
 * in GaltaLorService. Coins are credited only when a pay-success notification arrives whose
 * TOOL_ID matches this row, and a matching failure shows a popup instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MarketCoinBuy : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and used by NotificationRefresh to post the three balance refreshes.
    /// </summary>
    NotificationCenter refreshCenter;

    void Start()
    {
        refreshCenter = NotificationCenter.DefaultCenter;
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_MARKET_COIN_PAY_SUCCESS);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_MARKET_COIN_PAY_FAIL);
    }
    void Update()
    {

    }

    void Click()
    {
        // The parent's name must parse as an integer, or int.Parse throws, and that index must
        // also lie within the parsed table.
        int _thisIndex = int.Parse(transform.parent.name);
        Debug.LogError("ddd" + _thisIndex);
        System.Collections.IList marketCoinData = MarketCoinDataProvider.GetMarketCoinlistDatas();
        MarketCoinData _thisData = marketCoinData[_thisIndex] as MarketCoinData;
        int diamondCount = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();
        // Diamonds are taken only when the balance covers the price, and an equal balance counts
        // as enough.
        if (diamondCount >= _thisData.price)
        {
            MyButton.isFreeze = true;
            GaltaLorService.CostType = GaltaLorService.COST_DIAMOND_TYPE.COIN;
            GaltaLorService.Cost_Index = _thisIndex;
            ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-_thisData.price);
        }
        else
        {

            Debug.Log("钻石不够");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
        }

        // Runs in both branches, so the balance displays refresh after any click.
        NotificationRefresh();



    }
    void NotificationRefresh()
    {
        refreshCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT, null);
        refreshCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT, null);
        refreshCenter.PostNotification(this, NotificationConstant.UI_REFRESH_STAMINA_COUNT, null);
    }

    public void MarketCoinPaySuccess(Notification buyInfomation) //购买金币成功回调
    {
        // Every instance receives each success notification, and the TOOL_ID comparison means only
        // the row that was bought credits its coins. Example: with rows 0 to 5, a TOOL_ID of 3 is
        // handled only by the instance under holder 3.
        int _buyId = int.Parse(buyInfomation.data[NotificationConstant.TOOL_ID].ToString());
        Debug.Log(_buyId);
        int _thisIndex = int.Parse(transform.parent.name);
        Debug.Log(_thisIndex);
        if (_thisIndex != _buyId) return;

        System.Collections.IList marketCoinData = MarketCoinDataProvider.GetMarketCoinlistDatas();
        MarketCoinData _thisData = marketCoinData[_thisIndex] as MarketCoinData;
        ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(_thisData.value);

        IDictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("BUY_COIN_FLURRY_AGENT_SUCCESS", _thisData.value.ToString());
        FlurryAgent.logEvent("BUY_COIN_FLURRY_AGENT", parameters);

        Hashtable _showSuccess = new Hashtable();
        // The panel index is one-based, so row 0 is sent as 1.
        _showSuccess.Add(PayorController.BUY_INFOMATION_INDEX_KEY, _thisIndex + 1);
        _showSuccess.Add(PayorController.BUY_INFOMATION_TYPE_KEY, "d010");
        _showSuccess.Add(PayorController.BUY_INFOMATION_COUNT_KEY, _thisData.value);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_PAY_SUCCESS_PANEL, _showSuccess);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPR_BUY_CION, 1);
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_DIAMONDS_USE, 1);
        Debug.Log("用钻石来购买");
        NotificationRefresh();
    }

    public void MarketCoinPayFail(Notification buyInfomation)
    {
        IDictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("BUY_COIN_FLURRY_AGENT_FAIL", "fales");
        FlurryAgent.logEvent("BUY_COIN_FLURRY_AGENT", parameters);
        // Applies the same row filter as the success handler, but only after the analytics event
        // is logged.
        int _buyId = int.Parse(buyInfomation.data[NotificationConstant.TOOL_ID].ToString());
        string _thisIndex = transform.parent.name;
        int idf = int.Parse(_thisIndex);
        if (_buyId == idf)
        {
            Hashtable _showPop = new Hashtable();
            _showPop.Add(ConmonPop.GENERAL_MESSAGE_KEY, "支付未成功，网络连接失败，请检查网络");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, _showPop);
        }
    }

}
