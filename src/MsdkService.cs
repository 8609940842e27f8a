/*
 * Connects the game to the WGPlatform service for login, profile queries, sharing, payment and
 * update or download status, and passes outcomes to the UI through NotificationCenter.
 * SharedMsdkService creates one persistent instance on demand. The callback methods take JSON or
 * plain strings, parse them, and store the results in the static loginState, message, myLogret and
 * myRelationRet, which the getters return. A successful login requests the player's profile. A
 * relation result updates the user service. Screenshot sharing runs Share, then the DelayCheck
 * coroutine, then RealShare, and the stored image index ties their file names together.
 */
using System.Collections;
using System.Collections.Generic;
using com.tencent.bugly.unity3d;
using LitJson;
using Msdk;
using UnityEngine;

public class MsdkService : MonoBehaviour
{
    // Singleton implemention
    private static MsdkService _sharedInstance;
    /// <summary>
    /// Java class name that GetUnityPlayer wraps.
    /// </summary>
    private static readonly string className = "com.tencent.msdk.u3d.U3DActivity";
    /// <summary>
    /// Starts true, and within this class only WGLogOut changes it, setting it to false.
    /// </summary>
    public static bool isAutoLogin = true;
    public static PAY_STATE Pay_State = PAY_STATE.NONE;
    /// <summary>
    /// Last parsed login result. GetAutoInfo and RealShare read its platform, so they need a login
    /// result to be stored first.
    /// </summary>
    public static LoginRet myLogret;
    public static RelationRet myRelationRet;
    /// <summary>
    /// loginState and message are static, so every caller sees the text that any callback wrote
    /// last. Most callbacks overwrite message.
    /// </summary>
    public static string loginState = string.Empty;
    public static string message = string.Empty;
    /// <summary>
    /// Set to true by OnWakeupNotify when a relogin for a different account is requested.
    /// </summary>
    private bool diffAcount;
    private string text = string.Empty;
    private bool isClickable = true;

    // Singleton method
    public static MsdkService SharedMsdkService
    {
        get
        {
            // Unity's overloaded bool test also treats a destroyed component as false, so a
            // destroyed instance is replaced by a new one.
            if (!_sharedInstance)
            {
                GameObject gameObject = new GameObject("Msdk");
                // Keeps the host object, and with it the singleton, alive across scene loads such
                // as the one GotoLoadScene starts.
                DontDestroyOnLoad(gameObject);
                _sharedInstance = gameObject.AddComponent<MsdkService>();
            }
            return _sharedInstance;
        }
    }

    //手Q自动登录
    public void LoginWithLocalInfo()
    {
        WGPlatform.Instance.WGLoginWithLocalInfo();
    }

    public string GetLoginState()
    {
        return loginState;
    }

    public string GetMessage()
    {
        return message;
    }


    public RelationRet GetRelationRet()
    {
        return myRelationRet;
    }

    public LoginRet GetLogret()
    {
        return myLogret;
    }

    //初始化Bugly
    public void InitBugly()
    {
        Debug.Log("in");
        Bugly.EnableLog(true);
        Bugly.RegisterHandler(LogSeverity.LogError);
        Bugly.EnableExceptionHandler();
    }

    //异账号使用本地登录
    public void DiffAccount_UseLocal()
    {
        // Passes false to WGSwitchUser to keep the local account. If the switch reports failure,
        // the user is logged out instead.
        if (!WGPlatform.Instance.WGSwitchUser(false))
        {
            WGPlatform.Instance.WGLogout();
            Debug.Log("in?-2");
        }
    }

    //异账号使用登录态登录
    public void DiffAccount_UseLogin()
    {
        // Same as DiffAccount_UseLocal, but passes true to WGSwitchUser. A failed switch ends in a
        // logout.
        if (!WGPlatform.Instance.WGSwitchUser(true))
        {
            WGPlatform.Instance.WGLogout();
            Debug.Log("in?-1");
        }
    }

    // QQ平台登陆
    public void WGLoginQQ()
    {
        WGPlatform.Instance.WGLoginQQ();
    }

    // 微信平台登陆
    public void WGLoginWX()
    {
        WGPlatform.Instance.WGLoginWX();
    }

    public void WGLogOut()
    {
        // Cleared before the logout call. Nothing in this class sets it back to true.
        isAutoLogin = false;
        WGPlatform.Instance.WGLogout();
    }


    //调用支付
    public void LaunchPay(int number)
    {
        // Gets the current activity from UnityPlayer and calls the static MyLaunchPay on its
        // class, passing the amount as text. For example, 6 becomes "6".
        AndroidJavaClass TPClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject TPActivity = TPClass.GetStatic<AndroidJavaObject>("currentActivity");
        TPActivity.CallStatic("MyLaunchPay", number.ToString());
    }


    //在这个方法里面写支付回调
    public void UnipayCallBack(string payIndex)
    {
        Hashtable data = new Hashtable();

        Debug.LogWarning("payIndex=" + payIndex);

        // Only "0" posts the success notification. "1", "-1" and any other value all post the
        // cancel notification and differ only in their log text.
        if (payIndex == "0")
        {
            Debug.Log("购买成功");

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SDK_PAY_SUCCESS);

        }

        else if (payIndex == "1")
        {
            Debug.Log("用户取消");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SDK_PAY_CANCLE);
        }

        else if (payIndex == "-1")
        {
            Debug.Log("支付状态");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SDK_PAY_CANCLE);
        }

        else
        {
            Debug.Log("支付出错");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SDK_PAY_CANCLE);
        }
    }

    //在这个方法里面写广告回调
    public void PlatformCallBack(string plIndex)
    {
        // Only "0", "1" and "2" log anything. Any other value does nothing.
        if (plIndex == "0")
        {
            Debug.LogWarning("a0000000000000000000000000000000000000000000000000");
        }
        else if (plIndex == "1")
        {
            Debug.LogWarning("a1111111111111111111111111111111111111111111111111");
        }
        else if (plIndex == "2")
        {
            Debug.LogWarning("a2222222222222222222222222222222222222222222222222");
        }
    }

    //major-部分SDK调用接口  获得个人信息
    public void GetMyQQInfo()
    {
        WGPlatform.Instance.WGQueryMyQQInfo();
    }

    public void GetMyWXInfo()
    {
        WGPlatform.Instance.WGQueryMyWXInfo();
    }

    public void GetAutoInfo()
    {
        // Platform 1 queries the WX profile and platform 2 queries the QQ profile. Any other value
        // is only logged.
        if (myLogret.platform == 1)
        {
            WGPlatform.Instance.WGQueryMyWXInfo();
        }
        else if (myLogret.platform == 2)
        {
            WGPlatform.Instance.WGQueryMyQQInfo();
        }
        else
        {
            Debug.Log("error");
        }
    }




    //获取存存储数据
    public int GetImageIndex()
    {
        // Returns the stored index. On the first call it seeds the key with 0, so later reads find
        // it.
        if (PreviewLabs.PlayerPrefs.HasKey("ImageIndex"))
        {
            return PreviewLabs.PlayerPrefs.GetInt("ImageIndex");

        }
        else
        {
            PreviewLabs.PlayerPrefs.SetInt("ImageIndex", 0);
            return 0;

        }
    }

    //设置存存储数据
    public void SetImageIndex(int index)
    {
        // Overwrites the stored index with no range check. Share and RealShare derive screenshot
        // file names from it.
        PreviewLabs.PlayerPrefs.SetInt("ImageIndex", index);
    }



    //截图分享
    public void Share()
    {
        // The freeze flag stays set until RealShare clears it.
        MyButton.isFreeze = true;//截图分享冻结按钮的显示效果
        // i takes the values 0, -1 and -2. With a stored index of 5, Screenshot5, Screenshot4 and
        // Screenshot3 are deleted if present.
        for (int i = 0; i > -3; i--)
        {
            int imageIndex = GetImageIndex() + i;
            if (System.IO.File.Exists(Application.persistentDataPath + "/Screenshot" + imageIndex + ".png"))
            {
                System.IO.File.Delete(Application.persistentDataPath + "/Screenshot" + imageIndex + ".png");

                Debug.LogWarning("delete===================="+imageIndex);
            }
        }
        // Captures to the next index, for example Screenshot6 when the index is 5. The index is
        // not advanced until RealShare, so DelayCheck and RealShare build the same name.
        Application.CaptureScreenshot("Screenshot" + (GetImageIndex() + 1) + ".png");
        // The capture is not available on the same line, so a coroutine waits for the file.
        StartCoroutine(DelayCheck());

    }


    //分享截图状况检查
    IEnumerator DelayCheck()
    {
        Debug.LogWarning("innnnnnnnnnnnnnnnnnnn====================");

        // Checks once a second, posting the loading-panel show notification each time, until the
        // screenshot file exists under persistentDataPath.
        while (true)
        {
            yield return new WaitForSeconds(1f);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_SHOW);
            Debug.LogWarning("coroutineeeeeeeeeeeeeeeee====================");
            
            if (System.IO.File.Exists(Application.persistentDataPath + "/Screenshot" + (GetImageIndex() + 1) + ".png"))
            {
                RealShare();
                Debug.LogWarning("realllllllllllllllllllll====================");
                // Leaving the loop after RealShare ends the coroutine.
                break;
            }
        }


        yield return null;
    }
    //分享真正实现函数
    public void RealShare()
    {
        Debug.LogWarning("shareeeeeeeeeeeeeeeeeeeeeeeee====================");
        // Platform 1 reads the image bytes and sends them with their length to WX moments.
        // Platform 2 passes the file path to Qzone. Any other value only logs.
        if (myLogret.platform == 1)
        {
            //微信大图分享到朋友圈
            Debug.Log("大图分享到朋友圈");
            string msgToken = "MSG_INVITE";
            string msgText = "非常好玩的海底跑酷游戏！大家一起来玩吧";
            string msgExt = "MSG_INVITE";
            // Opens the screenshot just captured and reads the whole file into an array sized to
            // the stream length.
            System.IO.FileStream fileStream = new System.IO.FileStream(Application.persistentDataPath + "/Screenshot" + (GetImageIndex() + 1) + ".png", System.IO.FileMode.Open);
            byte[] imageContent = new byte[fileStream.Length];
            fileStream.Read(imageContent, 0, imageContent.Length);
            fileStream.Close();

            WGPlatform.Instance.WGSendToWeixinWithPhoto_Moment(msgToken, imageContent, imageContent.Length, msgText, msgExt);

        }
        else if (myLogret.platform == 2)
        {
            //qq纯图分享到空间
            string imagePath = Application.persistentDataPath + "/Screenshot" + (GetImageIndex() + 1) + ".png";
            Debug.Log("纯图分享到好友");

            WGPlatform.Instance.WGSendToQQWithPhoto_Qzone(imagePath);
        }
        else
        {
            Debug.Log("error");
        }

        // Advancing the index after sharing means the next Share deletes this screenshot among the
        // three it clears, and then captures to a new name.
        SetImageIndex(GetImageIndex() + 1);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
        MyButton.isFreeze = false;
        // Restores game time to normal speed, together with unfreezing the buttons and hiding the
        // loading panel.
        Time.timeScale = 1f;
    }






    private AndroidJavaClass GetUnityPlayer()
    {
        var cls = new AndroidJavaClass(className);
        return cls;
    }

    public void OnLoginNotify(string jsonRet)
    {
        Debug.Log("OnLoginNotify");
        // If parsing returns null, a failure state is set and the method returns before myLogret
        // is replaced or the UI is notified.
        LoginRet ret = LoginRet.ParseJson(jsonRet);
        if (ret == null)
        {
            loginState = "登陆失败";
            message = " ";
            return;
        }
        // On Succ, loginState is chosen by platform, and WX or QQ logins also request the profile.
        // User-cancel and every other flag store the result's desc.
        switch ((eFlag)ret.flag)
        {
            case eFlag.Succ:
                if (ret.platform == (int)ePlatform.WX)
                {
                    loginState = "微信登陆成功";
                    WGPlatform.Instance.WGQueryMyWXInfo();
                }

                else if (ret.platform == (int)ePlatform.QQ)
                {
                    loginState = "QQ登陆成功";
                    WGPlatform.Instance.WGQueryMyQQInfo();
                }

                else if (ret.platform == (int)ePlatform.PLATFORM_GUEST)
                {
                    loginState = "大厅登陆成功";

                }
                // On success, message holds the whole result text. The failure branches use desc
                // instead.
                message = ret.ToString();
                break;
            case eFlag.Wechat_User_Cancel:
                loginState = "自动登陆失败";
                message = ret.desc;
                break;
            case eFlag.Login_Token_Expired:
            case eFlag.Login_Token_Invalid:
            case eFlag.NotSupport:
            default:
                loginState = "登陆失败";
                message = ret.desc;
                break;
        }
        // Every parsed result, failures included, replaces myLogret and posts UI_LOGIN_CALL_BACK.
        myLogret = ret;

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOGIN_CALL_BACK);

    }

    private void OnShareNotify(string jsonRet)
    {
        Debug.Log("OnShareNotify=" + jsonRet);
        ShareRet ret = ShareRet.ParseJson(jsonRet);
        if (ret == null)
        {
            message = "解析json失败，具体请看log日志";
            return;
        }
        // message defaults to the result text. The listed flags replace it with desc, and unlisted
        // flags keep the default.
        message = ret.ToString();
        switch ((eFlag)ret.flag)
        {
            case eFlag.QQ_NotInstall_Error:
                message = ret.desc;

                break;
            case eFlag.QQZone_NotInstall_Error:
                message = ret.desc;

                break;
            case eFlag.WX_NotInstall_Error:
                message = ret.desc;

                break;
            case eFlag.WX_NotSupportApi_Error:
                message = ret.desc;
                break;
            //分享成功
            case eFlag.Succ:
                message = ret.desc;
                // Only a successful share adds 1 toward the shared-game task target.
                ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_SHARED_GAME, 1);
                break;
            case eFlag.MSDKShareBusinessBasicInfoError:
                message = ret.desc;
                break;

        }
    }

    private void OnWakeupNotify(string jsonRet)
    {
        Debug.Log("OnWakeupNotify=" + jsonRet);
        WakeupRet ret = WakeupRet.ParseJson(jsonRet);
        if (ret == null)
        {
            message = "解析json失败，具体请看log日志";
            return;
        }
        // Succ and both logining flags are all handled as a successful login, choosing loginState
        // by platform.
        if (ret.flag == (int)eFlag.Succ
            || ret.flag == (int)eFlag.Wakeup_YSDK_Logining
            || ret.flag == (int)eFlag.Wakeup_YSDK_Logining_Qzone)
        {
            Debug.Log("login success flag:" + ret.flag);
            if (ret.platform == (int)ePlatform.WX)
            {
                loginState = "微信登陆成功";
                WGPlatform.Instance.WGQueryMyWXInfo();
            }

            else if (ret.platform == (int)ePlatform.QQ)
            {
                loginState = "QQ登陆成功";
                WGPlatform.Instance.WGQueryMyQQInfo();
            }

            else if (ret.platform == (int)ePlatform.PLATFORM_GUEST)
            {
                loginState = "大厅登陆成功";

            }
        }
        else if (ret.flag == (int)eFlag.Wakeup_YSDK_Need_Relogin)
        {
            Debug.Log("diff account");
            // Records the different-account case and notifies the UI. The two DiffAccount methods
            // then decide between the local account and the login-state account.
            diffAcount = true;
            message = "异账号！";
            Debug.LogError("异账号！");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SDK_DIF_ACCOUNT);

        }
        else if (ret.flag == (int)eFlag.Wakeup_YSDK_Token_Expired)
        {
            // An expired token logs out, shows a popup, and after GotoLoadScene's delay reloads
            // the loading scene. Any other flag takes the same path in the else branch.
            Debug.Log("need login");
            loginState = "登录失败";
            message = "请重新登录";
            Debug.LogError("请重新登录！");
            WGPlatform.Instance.WGLogout();

            Hashtable data = new Hashtable();
            data.Add(ConmonPop.GENERAL_MESSAGE_KEY, "登录超时，即将重新登录");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, data);
            StartCoroutine(GotoLoadScene());
        }
        else
        {
            WGPlatform.Instance.WGLogout();
            Debug.Log("need login");
            loginState = "登录失败";
            message = "请重新登录";
            Debug.LogError("请重新登录！");

            Hashtable data = new Hashtable();
            data.Add(ConmonPop.GENERAL_MESSAGE_KEY, "登录超时，即将重新登录");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, data);
            StartCoroutine(GotoLoadScene());
        }
        Debug.Log(ret.ToString());
        // Whichever branch ran, message ends as the result text, replacing any branch-specific
        // message.
        message = ret.ToString();

    }

    IEnumerator GotoLoadScene()
    {
        // Waits 3 seconds so the popup can be seen before UI_0320_Final starts loading
        // asynchronously.
        yield return new WaitForSeconds(3);
        AsyncOperation async = Application.LoadLevelAsync("UI_0320_Final");
        yield return async;
    }

    private void OnRelationNotify(string jsonRet)
    {
        Debug.LogWarning("++++++++++++++++++++++++++++++++++++++++++");
        Debug.LogWarning("OnRelationNotify=" + jsonRet);
        Debug.LogWarning("++++++++++++++++++++++++++++++++++++++++++");
        RelationRet ret = RelationRet.ParseJson(jsonRet);
        if (ret == null)
        {
            message = "解析json失败，具体请看log日志";
            return;
        }
        // Stored before the notification, so listeners that call GetRelationRet see the new
        // result.
        myRelationRet = ret;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GET_USER_RET_CALL_BACK);
        // When the first person's nickName is non-null, that nickname and its small picture are
        // passed to the user service.
        if (ret.persons[0] != null && ret.persons[0].nickName != null)
        {
            ServiceFactory.SharedFactory.GetUserService().SetUserNikeName(ret.persons[0].nickName);
            ServiceFactory.SharedFactory.GetUserService().SetUserPortarit(ret.persons[0].pictureSmall);
        }

    }


    private void OnLocationNotify(string jsonRet)
    {
        Debug.Log("OnLocationNotify=" + jsonRet);
        // Parsed as a RelationRet, and only its text is kept in message.
        RelationRet ret = RelationRet.ParseJson(jsonRet);
        if (ret == null)
        {
            message = "解析json失败，具体请看log日志";
            return;
        }
        message = ret.ToString();
    }

    private void OnLocationGotNotify(string jsonRet)
    {
        Debug.Log("OnLocationGotNotify=" + jsonRet);
        LocationRet ret = LocationRet.ParseJson(jsonRet);
        if (ret == null)
        {
            message = "解析json失败，具体请看log日志";
            return;
        }
        message = ret.ToString();
    }

    private void OnFeedbackNotify(string jsonRet)
    {
        Debug.Log("OnFeedbackNotify=" + jsonRet);
        // Expects "flag|desc". For example, "0|done" gives "flag=0 desc=done". int.Parse throws on
        // a non-numeric first part, and no try wraps it here.
        int flag = int.Parse(jsonRet.Split('|')[0]);
        string msg = jsonRet.Split('|')[1];
        message = "flag=" + flag + " desc=" + msg;
    }

    private void OnADNotify(string jsonRet)
    {
        Debug.Log("OnADNotify=" + jsonRet);
        ADRet ret = ADRet.ParseJson(jsonRet);
        if (ret == null)
        {
            message = "解析json失败，具体请看log日志";
            return;
        }
        // Appends the scene value to the result text.
        message = ret.ToString() + ret.scene;
    }

    private void OnADBackPressedNotify(string jsonRet)
    {
        Debug.Log("OnADBackPressedNotify=" + jsonRet);
        ADRet ret = ADRet.ParseJson(jsonRet);
        if (ret == null)
        {
            message = "解析json失败，具体请看log日志";
            return;
        }
        message = ret.ToString();
    }

    /************************ big patch ***********************************/

    private void OnCheckNeedUpdateInfo(string jsonRet)
    {
        Debug.Log("OnCheckNeedUpdateInfo=" + jsonRet);
        try
        {
            // Removing backslashes turns escaped quotes into plain JSON before LitJson parses it.
            // The same step appears in the callbacks below.
            jsonRet = jsonRet.Replace("\\", string.Empty);
            JsonData ret = JsonMapper.ToObject(jsonRet);
            // These explicit JsonData casts throw when a key is missing or holds another type. The
            // catch turns any such failure into the parse-error message.
            int newApkSize = (int) ret["newApkSize"];
            string newFeature = (string) ret["newFeature"];
            int patchSize = (int) ret["patchSize"];
            int status = (int) ret["status"];
            string updateDownloadUrl = (string) ret["updateDownloadUrl"];
            var updateMethod = (int) ret["updateMethod"];
            // A status other than NeedUpdate reports the status followed by a query-failure text.
            // Under NeedUpdate, updateMethod chooses between no package, a full APK update and a
            // patch update.
            if (status == (int) YSDKMSDK.UpdateResult.NeedUpdate)
            {
                if (updateMethod == (int) YSDKMSDK.UpdateMethod.NoUpate)
                {
                    message = "无更新包";
                }
                else if (updateMethod == (int) YSDKMSDK.UpdateMethod.ApkUpdate)
                {
                    message = "可进行全量更新, url=" + updateDownloadUrl + ", newApkSize=" + newApkSize + ", patchSize=" +
                              patchSize;
                }
                else if (updateMethod == (int) YSDKMSDK.UpdateMethod.BigPatchUpdate)
                {
                    message = "可进行增量更新, url=" + updateDownloadUrl + ", newApkSize=" + newApkSize + ", patchSize=" +
                              patchSize;
                }
            }
            else
            {
                message = status + " : 查询失败";
            }
        }
        catch
        {
            message = "解析json失败，具体请看log日志";
        }
    }

    /************************ app download ***********************************/

    private void OnDownloadAppStateChanged(string jsonRet)
    {
        Debug.Log("OnDownloadAppStateChanged=" + jsonRet);
        try
        {
            jsonRet = jsonRet.Replace("\\", string.Empty);
            JsonData ret = JsonMapper.ToObject(jsonRet);
            int state = (int) ret["state"];
            int errorCode = (int) ret["errorCode"];
            string errorMsg = (string) ret["errorMsg"];
            // The download counts as finished only when errorCode is Success and the state is
            // Success or Installed. Anything else reports failure.
            if (errorCode == (int) YSDKMSDK.YSDKGameDownloaderRet.Success)
            {
                if (state == (int) YSDKMSDK.Status.Success || state == (int) YSDKMSDK.Status.Installed)
                {
                    message = "下载完成";
                }
                else
                {
                    message = "下载失败";
                }
            }
            else
            {
                message = "下载失败";
            }
        }
        catch
        {
            message = "解析json失败，具体请看log日志";
        }
    }

    private void OnDownloadAppProgressChanged(string jsonRet)
    {
        Debug.Log("OnDownloadAppProgressChanged=" + jsonRet);
        try
        {
            jsonRet = jsonRet.Replace("\\", string.Empty);
            JsonData ret = JsonMapper.ToObject(jsonRet);
            int receiveDataLen = (int) ret["receiveDataLen"];
            int totalDataLen = (int) ret["totalDataLen"];
            // Integer arithmetic truncates the result. For example, 1500 of 4000 bytes gives
            // 150000 / 4000 = 37%.
            long percent = (receiveDataLen*100)/totalDataLen;
            message = "下载中，已完成 " + percent + "%";
        }
        catch
        {
            message = "解析json失败，具体请看log日志";
        }
    }

    private void OnDownloadYYBStateChanged(string jsonRet)
    {
        Debug.Log("OnDownloadYYBStateChanged=" + jsonRet);
        try
        {
            jsonRet = jsonRet.Replace("\\", string.Empty);
            // The parsed values only confirm that the JSON can be read. Only a parse failure
            // changes message here.
            JsonData ret = JsonMapper.ToObject(jsonRet);
            string url = (string) ret["url"];
            int state = (int) ret["state"];
            int errorCode = (int) ret["errorCode"];
            string errorMsg = (string) ret["errorMsg"];
        }
        catch
        {
            message = "解析json失败，具体请看log日志";
        }
    }

    private void OnDownloadYYBProgressChanged(string jsonRet)
    {
        Debug.Log("OnDownloadYYBProgressChanged=" + jsonRet);
        try
        {
            jsonRet = jsonRet.Replace("\\", string.Empty);
            // As in OnDownloadYYBStateChanged, only a parse failure changes message.
            JsonData ret = JsonMapper.ToObject(jsonRet);
            string url = (string) ret["url"];
            int receiveDataLen = (int) ret["receiveDataLen"];
            int totalDataLen = (int) ret["totalDataLen"];
        }
        catch
        {
            message = "解析json失败，具体请看log日志";
        }
    }

    /// <summary>
    ///     url for android is different from IOS. android with prefix "jar", while ios with prefix "file://" + dataPath + "!assets" + file;
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    private string LoadFile(string file)
    {
        string filePath = "jar:file://" + Application.dataPath + "!/assets/" + file;
        var load = new WWW(filePath);
        // Spins in place until the WWW request completes, then returns its text.
        while (!load.isDone)
        {
        }
        return load.text;
    }

    private void letClickable()
    {
        isClickable = true;
    }
}
