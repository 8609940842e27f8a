/*
 * Drives the login screen: on start it either retries a stored login or reveals the login buttons.
 * The QQ and WeChat handlers start a platform login, show a loading spinner and arm a 30-second
 * timeout. The object registers for UI_LOGIN_CALL_BACK, and LoginCallBack reads the login result.
 * On the two success flags it copies the returned identifiers and tokens into the user service,
 * downloads a fixed list of text data files and, when the downloader reports back, loads the main
 * scene. Every other flag shows the buttons again and hides the spinner, most with a popup
 * message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PreviewLabs;
public class MSDKLogin : MonoBehaviour
{
    /// <summary>
    /// Set false when a manual login starts and true on entry to LoginCallBack; LoginCountdown
    /// reads it after 30 seconds to decide whether to hide the spinner.
    /// </summary>
    bool isGetLoginCallBack;
    void Awake()
    {
        // Bugly is initialised in Awake, so it runs before Start issues any login request.
        MsdkService.SharedMsdkService.InitBugly();
        string curTime = UnbiasedTime.Instance.Now().ToString();
    }
    private void Start()
    {
        //注册游戏内部的接口
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_LOGIN_CALL_BACK);
        // With auto-login the buttons stay hidden and the spinner covers the wait; LoginCallBack
        // reveals the buttons if the stored login fails. No timeout coroutine is started on this
        // path.
        if (MsdkService.isAutoLogin)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_SHOW);
            MsdkService.SharedMsdkService.LoginWithLocalInfo();
        }
        else
        {
            DisplayButton();
        }
        string curTime = UnbiasedTime.Instance.Now().ToString();
    }
    // 腾讯QQ登录
    public void WGLoginQQ()
    {
        // Cleared before the request so that a true value left by an earlier callback cannot
        // suppress this attempt's timeout.
        isGetLoginCallBack = false;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_SHOW);
        MsdkService.SharedMsdkService.WGLoginQQ();
        StartCoroutine(LoginCountdown());

    }
    //腾讯微信登录
    public void WGLoginWX()
    {
        // Same sequence as WGLoginQQ, but for WeChat.
        isGetLoginCallBack = false;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_SHOW);
        MsdkService.SharedMsdkService.WGLoginWX();
        StartCoroutine(LoginCountdown());

    }
    public void DisplayButton()
    {
        // The first child holds the login buttons; this script only ever activates it and never
        // hides it again.
        transform.GetChild(0).gameObject.SetActive(true);
    }
    public void LoginCallBack()
    {
        // Set first, so a pending LoginCountdown does nothing whatever the flag turns out to be.
        isGetLoginCallBack = true;
        Hashtable tb = new Hashtable();
        Msdk.LoginRet ret = MsdkService.SharedMsdkService.GetLogret();
        Debug.Log("called");
        // The two success cases store credentials and continue to DownLoadText; every other case
        // ends with the buttons visible and the spinner hidden.
        switch (ret.flag)
        {
            case (int)eFlag.Succ:
                Debug.LogWarning("OID = " + ret.open_id);
                ServiceFactory.SharedFactory.GetUserService().SetUserOpenID(ret.open_id);
                // For a direct success the open key is the access token and the pay token is the
                // MSDK_WEB_OAUTH_GAMEPAY token.
                ServiceFactory.SharedFactory.GetUserService().SetUserOpenKey(ret.GetAccessToken());
                ServiceFactory.SharedFactory.GetUserService().SetUserPf(ret.pf);
                ServiceFactory.SharedFactory.GetUserService().SetUserPf_Key(ret.pf_key);
                ServiceFactory.SharedFactory.GetUserService().SetUserPayToken(ret.GetTokenByType((uint)eTokenType.MSDK_WEB_OAUTH_GAMEPAY));
                // This is the PreviewLabs PlayerPrefs class, not Unity's; its data is reloaded
                // from disk before the data download starts.
                PreviewLabs.PlayerPrefs.ReloadFromDisk();
                DownLoadText();
                break;
            case (int)eFlag.WX_REFRESH_TOKEN_SUCC:
                Debug.LogWarning("OID = " + ret.open_id);
                ServiceFactory.SharedFactory.GetUserService().SetUserOpenID(ret.open_id);
                // After a WeChat token refresh the open key comes from the
                // MSDK_WEB_OAUTH_ACCESSTOKEN token and the pay token from GetAccessToken.
                ServiceFactory.SharedFactory.GetUserService().SetUserOpenKey(ret.GetTokenByType((uint)eTokenType.MSDK_WEB_OAUTH_ACCESSTOKEN));
                ServiceFactory.SharedFactory.GetUserService().SetUserPf(ret.pf);
                ServiceFactory.SharedFactory.GetUserService().SetUserPf_Key(ret.pf_key);
                ServiceFactory.SharedFactory.GetUserService().SetUserPayToken(ret.GetAccessToken());
                Debug.Log("Outside   Token set");
                PreviewLabs.PlayerPrefs.ReloadFromDisk();
                DownLoadText();
                break;
            case (int)eFlag.Cancel:
                // The message goes into tb under GENERAL_MESSAGE_KEY and is passed with
                // UI_GENERAL_POP for the popup to show; tb is created fresh on each call, so Add
                // never meets a duplicate key.
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "取消登录");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.QQ_User_Cancel:
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "取消登录");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.WX_Auth_Denied:
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "授权失败，请重新授权");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.WX_NOT_INSTALL:
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "需安装微信才可登录");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.QQ_NOT_INSTALL:
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "需安装QQ才可登录");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.WX_NOT_SUPPORT_API:
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "微信版本过低，请更新");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.QQ_NOT_SUPPORT_API:
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "QQ版本过低，请更新");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.WX_USER_REFUSE:
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "对不起，您的账号被封停");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.QQ_PARAM_ERROR:
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "不存在异账号，游戏通过拉起账号快速登陆成功");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.QQ_WAKEUP_FAIL:
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "不存在异账号，MSDK已通过刷新接口将本地账号票据刷新");
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.LOGIN_CHECK_LOCAL_TICKET_FAIL:
                // This case posts UI_SDK_DIF_ACCOUNT instead of a text popup, so tb stays empty.
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SDK_DIF_ACCOUNT);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            case (int)eFlag.LOGIN_NONE_LOGIN:
                // The buttons appear silently, with no popup.
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;
            default:
                // Unlisted flags append the raw integer flag to the message, so an unknown code
                // can still be identified from the popup.
                tb.Add(ConmonPop.GENERAL_MESSAGE_KEY, "登录失败:" + ret.flag);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, tb);
                DisplayButton();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
                break;

        }
    }
    IEnumerator LoginCountdown()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 holds the timeout. The coroutine is
        // never stopped when the callback arrives; it simply finds the flag set. On expiry only
        // the spinner is hidden, and the buttons are not shown again.
        yield return new WaitForSeconds(30.0f);
        if (!isGetLoginCallBack)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
        }
    }
    void DownLoadText()
    {
        // Names of the data files fetched after login; each one becomes a .txt URL below.
        string[] toDownLoadFiles = new string[] { 
                                                    "TasklistEX",
                                                    "PetGameData",
                                                    "TailGameData",
                                                    "ToolDataList",
                                                    "MailData",
                                                    "version",
                                                    "MarketCoinData",
                                                    "MarketWaterData",
                                                    "cardProbabilityTable",
													"singleCardProbabilityTable",
													"cardProbabilityGroups"};
        Debug.Log(Time.realtimeSinceStartup);


        List<string> m_DownloadLrkPathList = new List<string>();

        for (int i =0 ; i < toDownLoadFiles.Length ;i++)
        {
            // Plain concatenation with no separator added: for "MailData" the URL is HTTP_IP, then
            // HTTP_Folder_Name, then "MailData.txt", so any slashes must already be part of those
            // two strings.
            m_DownloadLrkPathList.Add(GaltaLorService.HTTP_IP + GaltaLorService.HTTP_Folder_Name + toDownLoadFiles[i].Trim() + ".txt");
        }
        // The downloader is added to this object so DownLoadComPlete can find and remove it later.
        // The completion delegate is assigned before SartDown, so it is in place when the download
        // begins.
        DownAssetBundle script = gameObject.AddComponent<DownAssetBundle>();
        script.downloadLists = m_DownloadLrkPathList;
        script.downLoadAllAsseteCompeleteEvent = new DownAssetBundle.DownLoadAllAsseteCompelete(DownLoadComPlete);
        script.SartDown();
		
		// Calls SendAndriodNotification on the current Android activity through JNI. This runs
		// right after the download starts, without waiting for it to finish.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("SendAndriodNotification");
    }

    void DownLoadComPlete(bool isSuccessed)
    {
        // isSuccessed is not checked: the downloader is removed and the scene load starts in
        // either case.
        DownAssetBundle script = gameObject.GetComponent<DownAssetBundle>();
        if (script != null)
        {
            Destroy(script);
        }
        StartCoroutine(GotoLoadScene());
    }
    IEnumerator GotoLoadScene()
    {
        Debug.Log(Time.realtimeSinceStartup);
        Debug.Log("----------------------------准备进入-------------------------------");
        // Waits one frame before starting the async load. Yielding the AsyncOperation then keeps
        // the coroutine running until the scene has finished loading.
        yield return null;
        // The scene is named by a string, so renaming it in the build settings would break this
        // load.
        AsyncOperation async = Application.LoadLevelAsync("UI_0320_Final");
        yield return async;
    }

}
