/*
 * Handles buying one diamond pack, chosen by the numeric name of this object's parent, and handles
 * the payment-result notifications it registers for in Start. Click stores the chosen index in
 * MarketActiveControler.buyIndex, sets the shared isPaySuccess flag and posts a general pop-up
 * message. SDKPaySuccess and SDKPayFail act only while that flag is set, and they clear it, so one
 * result is handled once across all instances; SDKPayCancel always clears it. On success the pack
 * is looked up again by buyIndex, diamonds are credited, analytics events are sent and a success
 * panel is shown.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class MarketDiamondBuy : MonoBehaviour
{
    /// <summary>
    /// Static, so every pack button shares one flag; whichever instance gets a result notification
    /// first clears it for the rest.
    /// </summary>
    private static bool isPaySuccess = false;

    
    
    void Start()
    {
       
        NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_SDK_PAY_SUCCESS);//支付成功以后的接受消息
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SDK_PAY_FAIL);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SDK_PAY_CANCLE);

        // The parent's name must parse as an integer index into the provider list; int.Parse
        // throws otherwise.
        currentItemData = MarketDiamondDataProvider.GetMarketDiamondlistDatas()[int.Parse(transform.parent.name)] as MarketDiamondData;
    }

    
    void Update()
    {
        
    }

    MarketDiamondData currentItemData;

    public static int clickPrice;

    void Click()
    {
        Debug.Log("isClick????????????????????????????????????????????????????");
        
            isPaySuccess = true;

            // Stored statically because SDKPaySuccess reads the pack from this index, not from
            // currentItemData.
            MarketActiveControler.buyIndex = int.Parse(transform.parent.name);
            //本版本未开启支付功能
            Hashtable table = new Hashtable();
            table.Add(ConmonPop.GENERAL_MESSAGE_KEY, "本版本未开启支付功能");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, table);
        
    }

    public void SDKPaySuccess()
    {

        if (!isPaySuccess)
        {
            return;
        }
        
        isPaySuccess = false;
        Debug.Log("isPaySuccess!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        IList list = MarketDiamondDataProvider.GetMarketDiamondlistDatas();
        int nameNumber = MarketActiveControler.buyIndex;
        MarketDiamondData mcData = list[nameNumber] as MarketDiamondData;

        ServiceFactory.SharedFactory.GetUserInfoService().AddRealDiamondCount(mcData.value);   //增加用户实际拥有的钻石数

        int addDiamond = 0;//本地赠送的钻石数量

        // Example: a pack with value 1680 gives addDiamond 200, and 3280 gives 520; any other
        // value adds 0 local diamonds.
        if (mcData.value == 1680)
        {
            addDiamond = 200;
        }
        else if(mcData.value == 3280)
        {
            addDiamond = 520;
        }

        ServiceFactory.SharedFactory.GetUserInfoService().AddLocalDiamondCount(addDiamond); //增加用户本地拥有的钻石数

        //Flurry统计钻石购买成功
        IDictionary<string, string> flurryDic = new Dictionary<string, string>();
        // Logs the total credited, e.g. 1680 + 200 = 1880.
        flurryDic.Add("BUY_DIAMOND_FLURRY_AGENT_SUCCESS", (mcData.value + addDiamond).ToString());
        FlurryAgent.logEvent("BUY_DIAMOND_FLURRY_AGENT", flurryDic, false);


        //这里是来去验证米大师账户余额
        GaltaLorService.galtaLorService.GoToCheckUserMoney();

        // Random.Range with int arguments excludes the upper bound, so the suffix runs from 0 to
        // 999999.
        string UID = ServiceFactory.SharedFactory.GetUserService().GetUserOpenID().ToString()+"_"+UnityEngine.Random.Range(0, 1000000).ToString();


        if (ServiceFactory.SharedFactory.GetIsCanTalkingData())
        {
            TDGAVirtualCurrency.OnChargeRequest(UID, "diamond*" + mcData.value, mcData.value, "CNY", mcData.price, "TEST");
            TDGAVirtualCurrency.OnChargeSuccess(UID);
        }


        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);

        int infomationCount = mcData.value;  //购买到的信息里面记录的数量
        if (mcData.value == 1680 || mcData.value == 3280)
        {
            infomationCount = mcData.value + addDiamond;
        }
        Hashtable _ht = new Hashtable();                    //和验证相关的东西
        // The index is stored one-based, so list entry 0 is sent as 1.
        _ht.Add(PayorController.BUY_INFOMATION_INDEX_KEY, nameNumber + 1);
        _ht.Add(PayorController.BUY_INFOMATION_TYPE_KEY, "d011");
        _ht.Add(PayorController.BUY_INFOMATION_COUNT_KEY, mcData.value);

        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_DIAMONDS_BUY, 1);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_PAY_SUCCESS_PANEL, _ht);

        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged("k011", mcData.value);

        Debug.Log("nameNumber" + nameNumber);

        MyButton.isFreeze = false;


    }

    public void SDKPayFail()
    {
        // Ignores failures unless a purchase started by Click is pending.
        if (!isPaySuccess)
        {
            return;
        }
        IDictionary<string, string> flurryDic = new Dictionary<string, string>();
        flurryDic.Add("BUY_DIAMOND_FLURRY_AGENT_FAIL", "false");
        FlurryAgent.logEvent("BUY_DIAMOND_FLURRY_AGENT", flurryDic, false);
        Hashtable table = new Hashtable();
        table.Add(ConmonPop.GENERAL_MESSAGE_KEY, "购买失败，请检查网络后重试");
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, table);
        isPaySuccess = false;
        Debug.LogWarning("SDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFail");
    }

    public void SDKPayCancel()
    {
        isPaySuccess = false;
        Debug.LogWarning("Cancel Cancel Cancel CancelCancelCancelCancelCancelCancelCancelCancelCancelCancelCancelCancel");

    }
}
