/*
 * Spends and queries a user's diamond balance through HTTP requests to a payment endpoint, then
 * updates local diamond counts and tells the UI the outcome. Public GoTo methods start coroutines
 * that collect the session values from the user service, issue a GET request, and pull the
 * remaining balance out of the response text by locating the substring "balance". The result goes
 * to a handler that updates the user info service and posts notifications; the spending and
 * check-and-add paths then call PayResult. PayResult reads the static CostType and Cost_Index,
 * which callers must set before starting a purchase, to choose the success or failure notification
 * to post.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A single persistent component is used so the coroutines have a host object that survives scene
/// changes.
/// </summary>
public class GaltaLorService : MonoBehaviour, IGaltaLorService {

    private static GaltaLorService _galtaLorService;

    public static string IP = "203.0.113.10";
    public static string HTTP_IP = "http://203.0.113.10/";
    public static string HTTP_Folder_Name = "/v1006/";
    public static string ISOK = "ISOK";
    public static string MONEY = "MONEY";
    public static string ERROR = "ERROR";

    /// <summary>
    /// Created lazily on first access: a new GameObject is made, kept across scene loads and given
    /// this component.
    /// </summary>
    public static GaltaLorService galtaLorService
    {
        get
        {
            // Unity's overloaded bool check also treats a destroyed component as missing, so a
            // fresh instance is created in that case too.
            if (!_galtaLorService)
            {
                GameObject platSer = new GameObject("galtaLorService");
                DontDestroyOnLoad(platSer);
                _galtaLorService = platSer.AddComponent<GaltaLorService>();
            }
            return _galtaLorService;
        }
    }

    /// <summary>
    /// Static purchase context shared with PayResult; Cost_Index is passed on as a tool id for some
    /// cost types and picks between two card options for PLAYER.
    /// </summary>
    public static int RewardCount = 0;
    public static int Cost_Index = 0;

    /// <summary>
    /// Must be set before a spend or check-and-add starts, because PayResult reads it only after
    /// the HTTP reply arrives.
    /// </summary>
    public static COST_DIAMOND_TYPE CostType;

    public enum COST_DIAMOND_TYPE
    {
        COIN, STAMINA, PET, PET_UPGRADE, TAIL, TAIL_UPGRADE, PLAYER, TOOL, TOOL_UPGRADE, REBIETH, BUY_CHALLANGE_BALL
    }

    /// <summary>
    /// 扣除米大师账户的钻石
    /// </summary>
    public void GoToUpdateUserMoney(int realDiamondCount,int localDiamondCount)
    {
        // Starts the spend coroutine; realDiamondCount is the amount sent to the server, and
        // localDiamondCount is removed from the local count only if the server reports a balance.
        StartCoroutine(UserSpeedMoney(realDiamondCount, localDiamondCount));
    }

    /// <summary>
    /// Reads every session value from the user service at the moment the coroutine starts, builds
    /// one query string and waits for the reply before parsing it.
    /// </summary>
    IEnumerator UserSpeedMoney(int realDiamondCount, int localDiamondCount)
    {
        Debug.LogError("000000000000000000000000000000000000000000000");
        var openid = ServiceFactory.SharedFactory.GetUserService().GetUserOpenID();
        var openkey = ServiceFactory.SharedFactory.GetUserService().GetUserOpenKey();
        var pf = ServiceFactory.SharedFactory.GetUserService().GetUserPf();
        var paytoken = ServiceFactory.SharedFactory.GetUserService().GetUserPayToken();
        var pfkey = ServiceFactory.SharedFactory.GetUserService().GetUserPf_Key();
        var zoneid = ServiceFactory.SharedFactory.GetUserService().GetUserZoneId();
        // The amount is turned into text by concatenating it with an empty string.
        string amt = string.Empty + realDiamondCount;
        var session_id = ServiceFactory.SharedFactory.GetUserService().GetSession_Id();
        var session_type = ServiceFactory.SharedFactory.GetUserService().GetSession_Type();

        Debug.LogError("openid==" + openid);
        Debug.LogError("pf==" + pf);
        Debug.LogError("zoneid==" + zoneid);
        Debug.LogError("zoneid==" + amt);
        Debug.LogError("session_id==" + session_id);
        Debug.LogError("session_type==" + session_type);

        // Each value is appended to the query string exactly as returned by the user service.
        string http = "http://" + IP + "/Production_OpenApiSpendMoney.php?" + "openid=" + openid + "&openkey=" +
                    openkey + "&pf=" + pf + "&pay_token=" + paytoken + "&pfkey=" + pfkey + "&zoneid=" + zoneid + "&amt=" +
                    amt + "&session_id=" + session_id + "&session_type=" + session_type;
        WWW ret = new WWW(http);
        // Yielding the WWW object suspends the coroutine until the request completes, so ret.text
        // is read only after the reply has arrived.
        yield return ret;
        Debug.LogError(ret.text);

        Hashtable data = new Hashtable();
        bool isok = false;
        string money = "0";
        string error = string.Empty;
        Debug.LogError("111111111111111111111111111111111111111");
        // A reply counts as a success whenever the substring "balance" appears anywhere in the
        // text; nothing else about its format is checked.
        if (ret.text.Contains("balance"))
        {
            Debug.LogError("2222222222222222222222222222222222222222222222");
            // Every "balance" becomes '*', so str[1] is the text between the first and second
            // occurrence; the part before the next '[' is trimmed, its first five characters are
            // dropped and the rest is trimmed again.
            string x = ret.text.Replace("balance", "*");
            string[] str = x.Split('*');
            string[] strbalance = str[1].Split('[');
            // For example, a segment that trims to five characters followed by " 880" leaves
            // "880"; a trimmed segment shorter than five characters makes Remove throw.
            string Remainmoney = strbalance[0].Trim().Remove(0, 5).Trim();
            isok = true;
            money = Remainmoney;
        }
        else
        {
            Debug.LogError("333333333333333333333333333333333333333333333");
            isok = false;
            // On failure, the text after the first "ret" is examined; characters at positions 5 to
            // 8 of that part are compared with "1004" to choose between the two error messages.
            string x = ret.text.Replace("ret", "*");
            string[] str = x.Split('*');
            // The length checks stop Substring from going out of range; for example, text
            // following "ret" such as "xxxxx1004..." selects the first message, and anything else
            // gives the second.
            if (str.Length > 1 && str[1].Length >= 9 && str[1].Substring(0, 9).Remove(0,5) == "1004")
            {
                error = "余额不足";
            }
            else
            {
                error = "网络连接错误";
            }
            Debug.LogError(error + "ssss");
        }
        Debug.LogError("44444444444444444444444444444444444444444");
        // The local diamond count is passed through unchanged so the handler can subtract it only
        // after a successful reply.
        UpdateUserMoney(isok, money,error,localDiamondCount);
    }

    /// <summary>
    /// On success, the real count becomes the server balance and the local count drops by
    /// localDiamondCount; on failure, the error is shown in a popup and no count changes.
    /// </summary>
    private void UpdateUserMoney(bool isOk, string money, string error, int localDiamondCount)
    {
        Debug.LogError("6666666666666666666666666666666666666666666666");
        if (isOk)
        {
            Debug.LogError("还剩钻石数量" + money);
            // int.Parse requires the extracted text to be a plain integer, otherwise it throws
            // before the later steps in this method run.
            ServiceFactory.SharedFactory.GetUserInfoService().SetRealDiamondCount(int.Parse(money));
            ServiceFactory.SharedFactory.GetUserInfoService().AddLocalDiamondCount(-localDiamondCount);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
        }
        else
        {
            ConmonPop.passShowSimpleMessage(this, new Vector3(0f, 0f, 0f), error, true);
            Debug.LogError(error);
        }
        Debug.LogError("isisisisisisisis ok?=" + isOk);
        // PayResult runs on both outcomes, so the screen waiting on CostType always gets either a
        // success or a failure notification.
        PayResult(isOk);
        // Lets buttons respond again once the purchase has finished, whichever way it ended.
        MyButton.isFreeze = false;
        Debug.LogError("777777777777777777777777777777777777777777777");
    }

    /// <summary>
    /// 检查用户还多钱
    /// </summary>
    public void GoToCheckUserMoney()
    {
        // Refreshes only the real balance; unlike the other two paths, it neither calls PayResult
        // nor changes MyButton.isFreeze.
        StartCoroutine(UserRemainMoney());
    }

    /// <summary>
    /// Uses the same session values and the same "balance" parsing as the spend request, but calls
    /// the query endpoint and sends no amount.
    /// </summary>
    IEnumerator UserRemainMoney()
    {
        var openid = ServiceFactory.SharedFactory.GetUserService().GetUserOpenID();
        var openkey = ServiceFactory.SharedFactory.GetUserService().GetUserOpenKey();
        var pf = ServiceFactory.SharedFactory.GetUserService().GetUserPf();
        var paytoken = ServiceFactory.SharedFactory.GetUserService().GetUserPayToken();
        var pfkey = ServiceFactory.SharedFactory.GetUserService().GetUserPf_Key();
        var zoneid = ServiceFactory.SharedFactory.GetUserService().GetUserZoneId();
        var session_id = ServiceFactory.SharedFactory.GetUserService().GetSession_Id();
        var session_type = ServiceFactory.SharedFactory.GetUserService().GetSession_Type();

        Debug.LogError("openid==" + openid);
        Debug.LogError("pf==" + pf);
        Debug.LogError("zoneid==" + zoneid);
        Debug.LogError("session_id==" + session_id);
        Debug.LogError("session_type==" + session_type);

        string http = "http://" + IP + "/Production_OpenApi.php?" + "openid=" + openid + "&openkey=" +
                    openkey + "&pf=" + pf + "&pay_token=" + paytoken + "&pfkey=" + pfkey + "&zoneid=" + zoneid 
                    + "&session_id=" + session_id + "&session_type=" + session_type;
        WWW ret = new WWW(http);
        yield return ret;
        Debug.LogError(ret.text);

        Hashtable data = new Hashtable();
        bool isok = false;
        string money = "0";

        if (ret.text.Contains("balance"))
        {
            string x = ret.text.Replace("balance", "*");
            string[] str = x.Split('*');
            string[] strbalance = str[1].Split('[');
            string Remainmoney = strbalance[0].Trim().Remove(0, 5).Trim();
            isok = true;
            money = Remainmoney;
            Debug.LogError(money);
        }
        else
        {
            isok = false;
        }

        // Anything other than a reply containing "balance" is treated as a failure and reported
        // with money left at "0", which the handler ignores.
        CheckUserMoney(isok, money);
    }


    /// <summary>
    /// On success only the real diamond count is replaced; the UI refresh below is posted whether
    /// or not the query succeeded.
    /// </summary>
    private void CheckUserMoney(bool isOk, string money)
    {
        if (isOk)
        {
            Debug.LogError("查询后的钻石数" + money);
            ServiceFactory.SharedFactory.GetUserInfoService().SetRealDiamondCount(int.Parse(money));
        }
        else
        {
            Debug.LogError("请重试");
        }

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT, null);
    }

    /// <summary>
    /// 检查米大师账户余额并加上本地钻石
    /// </summary>
    public void GoToCheckAndSpeedUserMoney(int localDiamondCount)
    {
        // Queries the balance and, on success, adds localDiamondCount to the local count instead
        // of subtracting it as the spend path does.
        StartCoroutine(CheckUserAndSpeedMoney(localDiamondCount));
    }

    /// <summary>
    /// The request and parsing are the same as in UserRemainMoney; only the handler called at the
    /// end differs.
    /// </summary>
    IEnumerator CheckUserAndSpeedMoney(int localDiamondCount)
    {
        Debug.LogError("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
        var openid = ServiceFactory.SharedFactory.GetUserService().GetUserOpenID();
        var openkey = ServiceFactory.SharedFactory.GetUserService().GetUserOpenKey();
        var pf = ServiceFactory.SharedFactory.GetUserService().GetUserPf();
        var paytoken = ServiceFactory.SharedFactory.GetUserService().GetUserPayToken();
        var pfkey = ServiceFactory.SharedFactory.GetUserService().GetUserPf_Key();
        var zoneid = ServiceFactory.SharedFactory.GetUserService().GetUserZoneId();
        var session_id = ServiceFactory.SharedFactory.GetUserService().GetSession_Id();
        var session_type = ServiceFactory.SharedFactory.GetUserService().GetSession_Type();

        Debug.LogError("openid==" + openid);
        Debug.LogError("pf==" + pf);
        Debug.LogError("zoneid==" + zoneid);
        Debug.LogError("session_id==" + session_id);
        Debug.LogError("session_type==" + session_type);

        string http = "http://" + IP + "/Production_OpenApi.php?" + "openid=" + openid + "&openkey=" +
                    openkey + "&pf=" + pf + "&pay_token=" + paytoken + "&pfkey=" + pfkey + "&zoneid=" + zoneid + "&session_id=" + session_id + "&session_type=" + session_type;
        WWW ret = new WWW(http);
        yield return ret;
        Debug.LogError("---------------------------------------------------------------------------------------------------------------------------");
        Debug.LogError(ret.text);
        Debug.LogError("---------------------------------------------------------------------------------------------------------------------------");
        Hashtable data = new Hashtable();
        bool isok = false;
        string money = "0";

        if (ret.text.Contains("balance"))
        {
            string x = ret.text.Replace("balance", "*");
            string[] str = x.Split('*');
            string[] strbalance = str[1].Split('[');
            string Remainmoney = strbalance[0].Trim().Remove(0, 5).Trim();
            isok = true;
            money = Remainmoney;
            Debug.LogError(money);
        }
        else
        {
            isok = false;
        }
        CheckAndSpeedMoneyCallBack(isok, money, localDiamondCount);
    }


    /// <summary>
    /// On success the real count is replaced by the server balance and the local count grows by
    /// localDiamondCount; on failure neither count changes.
    /// </summary>
    private void CheckAndSpeedMoneyCallBack(bool isOk, string money, int localDiamondCount)
    {
        if (isOk)
        {
            Debug.LogError("查询后的钻石数" + money);
            ServiceFactory.SharedFactory.GetUserInfoService().SetRealDiamondCount(int.Parse(money));
            ServiceFactory.SharedFactory.GetUserInfoService().AddLocalDiamondCount(localDiamondCount);
        }
        else
        {
            Debug.LogError("请重试");
        }
        // Reports through PayResult exactly as the spend path does, so the waiting screen receives
        // the outcome tied to CostType.
        PayResult(isOk);
        MyButton.isFreeze = false;
        // The diamond display is refreshed on both outcomes, after the buttons have been unfrozen.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT, null);
    }

    
    /// <summary>
    /// Turns the static CostType into a pair of success and failure notifications; each enum member
    /// has its own case, and the loading panel is hidden after every call.
    /// </summary>
    public void PayResult(bool isSuccess)
    {
        Hashtable hashtable = new Hashtable();
        switch (CostType)
        {
            case COST_DIAMOND_TYPE.COIN:
                if (isSuccess)
                {
                    // Coin, stamina and tool purchases send Cost_Index under the TOOL_ID key so
                    // the receiver knows which item was paid for.
                    hashtable.Add(NotificationConstant.TOOL_ID, Cost_Index);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MARKET_COIN_PAY_SUCCESS, hashtable);
                }
                else
                {
                    hashtable.Add(NotificationConstant.TOOL_ID, Cost_Index);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MARKET_COIN_PAY_FAIL, hashtable);
                }
                break;
            case COST_DIAMOND_TYPE.STAMINA:
                if (isSuccess)
                {
                     hashtable.Add(NotificationConstant.TOOL_ID, Cost_Index);
                     NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MARKET_STAMINA_SUCCESS, hashtable);
                }
                else
                {
                     hashtable.Add(NotificationConstant.TOOL_ID, Cost_Index);
                     NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MARKET_STAMINA_FAIL, hashtable);
                }
                break;


            case COST_DIAMOND_TYPE.PET:
                                if (isSuccess)
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_DIAMOND_SUCCESS);
                                }
                                else
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_DIAMOND_FAIL);
                                }
                break;

            // For PLAYER, Cost_Index picks the card option: 1 posts the solo notification and 2
            // posts the five notification.
            case COST_DIAMOND_TYPE.PLAYER:
                                if (isSuccess)
                                {
                                    // A successful PLAYER payment with any other Cost_Index posts
                                    // no purchase notification at all; only the loading-panel hide
                                    // follows.
                                    if (Cost_Index == 1)
                                    {
                                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MARKET_CARD_COST_DIAMOND_SOLO);
                                    }
                                    else if (Cost_Index == 2)
                                    {
                                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MARKET_CARD_COST_DIAMOND_FIVE);
                                    }
                                }
                                else
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MARKET_CARD_COST_DIAMOND_FAIL);
                                }
                break;

            case COST_DIAMOND_TYPE.TAIL:
                                if (isSuccess)
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TAIL_DIAMONDE_BUY_SUCCESS);
                                }
                                else
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TAIL_DIAMONDE_BUY_FAIL);
                                }
                break;

            case COST_DIAMOND_TYPE.TAIL_UPGRADE:
                                if (isSuccess)
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TAIL_DIAMONDE_UPGRADE_SUCCESS);
                                }
                                else
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TAIL_DIAMONDE_UPGRADE_FAIL);
                                }
                break;

            case COST_DIAMOND_TYPE.TOOL_UPGRADE:
                                if (isSuccess)
                                {

                                    // Tool upgrades carry Cost_Index in a newly created table
                                    // rather than in the one made at the start of the method.
                                    hashtable = new Hashtable();
                                    hashtable.Add(NotificationConstant.TOOL_ID, Cost_Index);
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.MI_TOOL_UPGRADE_SUCCESS, hashtable);
                                }
                                else
                                {
                                    hashtable = new Hashtable();
                                    hashtable.Add(NotificationConstant.TOOL_ID, Cost_Index);
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.MI_TOOL_UPGRADE_FAILED, hashtable);
                                }
                break;

            case COST_DIAMOND_TYPE.REBIETH :
                                if (isSuccess)
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.MI_REBIRTH_SUCCESS);
                                }
                                else
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.MI_REBIRTH_FAILED);
                                }
                break;

            case COST_DIAMOND_TYPE.TOOL:
                                if (isSuccess)
                                {
                                    hashtable.Add(NotificationConstant.TOOL_ID, Cost_Index);
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.IO_TOOL_DIAMOND_BUY_SUCCESS, hashtable); 
                                }
                                else
                                {
                                    hashtable.Add(NotificationConstant.TOOL_ID, Cost_Index);
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.IO_TOOL_DIAMOND_BUY_FAIL, hashtable);
                                }
                break;

            case COST_DIAMOND_TYPE.PET_UPGRADE:
                                if (isSuccess)
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_UPGRADE_DIAMINDE_PAY_SUCCESS);
                                }
                                else
                                {
                                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_UPGRADE_DIAMINDE_PAY_FAIL);
                                }
                break;
            case COST_DIAMOND_TYPE.BUY_CHALLANGE_BALL:
                if (isSuccess)
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_CHALLANGE_BALL_DIAMINDE_PAY_SUCCESS);
                }
                else
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_CHALLANGE_BALL_DIAMINDE_PAY_FAIL);
                }
                break;
        }
        // Posted after the switch, so the loading indicator is hidden for every cost type and for
        // both success and failure.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
    }
}
