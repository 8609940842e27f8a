/*
 * Stores and returns the logged-in user's profile and login values in Unity PlayerPrefs;
 * RefreshUserData fills them from the Msdk login and relation results. Each getter returns the
 * stored string if its key is present. Otherwise the nickname getter returns a fixed placeholder,
 * and the others log an error banner and return null. Setters ignore blank input, so an empty
 * value never replaces a stored one. Session id and type are not stored but chosen from the
 * current login platform. SetUserOpenID can also wipe saved data once per app version.
 */
using Msdk;
using UnityEngine;

public class UserService : IUserService {

    //用户昵称
    private const string USER_NIKE_NAME = "MY_NIKE_NAME";
    /**
     *  用户openID
     * */
    private const string USER_OPEN_ID = "MY_OPEN_ID";
    /**
     * 用户微信token
     * */
    private const string USER_OPEN_KEY = "OPEN_KEY";

    /**
     * 用户支付token
     * */
    private const string USER_PAY_TOKEN = "OPEN_KEY";
    /**
     * 用户PF
     * */
    private const string USER_PF = "PF";
    
    /**
     * 用户PF_KEY
     * */
    private const string USER_PF_KEY = "PF_KEY";
    
    /**
     * 用户区服ID
     * */
    private const string USER_ZONE_ID = "ZONE_ID";

    /**
     * 用户会话ID
     * */
    private const string USER_SESSION_ID = "USER_SESSION_ID";

    /**
     * 用户会话类型
     * */
    private const string USER_SESSION_TYPE = "USER_SESSION_TYPE";

    /**
     * 用户头像URL
     * */
    private const string USER_PORTRAIT = "USER_PORTRAIT";

    /// <summary>
    /// Prefix of a per-version marker key (prefix + version + USER_OPEN_ID) that records that the
    /// wipe in SetUserOpenID has already run for that version.
    /// </summary>
    private const string INITIALIZE_DATA = "INITIALIZE_DATA";

    public UserService() {

    }

    public string GetUserNikeName() {
        //数据的空校验
        if (PlayerPrefs.HasKey(USER_NIKE_NAME)) {
            return PlayerPrefs.GetString(USER_NIKE_NAME);
        }
        // Fallback display text when no nickname is saved, so unlike the other getters this one
        // never returns null.
        string userName = "尚未登录";
        return userName;
    }


    public string GetUserOpenID() {
        //数据的空校验
        if (PlayerPrefs.HasKey(USER_OPEN_ID)) {
            return PlayerPrefs.GetString(USER_OPEN_ID);
        }

        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        Debug.LogError("!!!!!!                      OPEN ID  ERROR                            !!!!!");
        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        // Null here means the key was never set, so callers receive null rather than an empty
        // string.
        return null;
    }


    public string GetUserOpenKey() {
        //数据的空校验
        if (PlayerPrefs.HasKey(USER_OPEN_KEY)) {
            return PlayerPrefs.GetString(USER_OPEN_KEY);
        }

        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        Debug.LogError("!!!!!!                      USER_OPEN_KEY  ERROR                      !!!!!");
        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        return null;
    }

    public string GetUserPayToken() {
        //数据的空校验
        if (PlayerPrefs.HasKey(USER_PAY_TOKEN)) {
            Debug.Log("Token==******");
            // When a token is stored and the login platform is ePlatform_WX, an empty string is
            // returned in its place; null comes back only when nothing is stored.
            if (MsdkService.SharedMsdkService.GetLogret().platform == (int)CallbackRet.ePlatform.ePlatform_WX) {
                return string.Empty;
            }
            return PlayerPrefs.GetString(USER_PAY_TOKEN);
        }
        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        Debug.LogError("!!!!!!                      USER_PAY_TOKEN  ERROR                     !!!!!");
        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        return null;
    }

    public string GetUserPf() {
        //数据的空校验
        if (PlayerPrefs.HasKey(USER_PF)) {
            return PlayerPrefs.GetString(USER_PF);
        }

        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        Debug.LogError("!!!!!!                      USER_PF  ERROR                            !!!!!");
        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        return null;
    }

    public string GetUserPf_Key() {
        //数据的空校验
        if (PlayerPrefs.HasKey(USER_PF_KEY)) {
            return PlayerPrefs.GetString(USER_PF_KEY);
        }

        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        Debug.LogError("!!!!!!                      USER_PF_KEY  ERROR                        !!!!!");
        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        return null;
    }

    public string GetSession_Id() {
        // Not stored: it is worked out from the current login's platform on every call, so it
        // always follows the platform logged in now.
        if (MsdkService.SharedMsdkService.GetLogret().platform == (int)CallbackRet.ePlatform.ePlatform_WX) {
            return "hy_gameid";
        }
        return "openid";
    }

    public string GetSession_Type() {
        if (MsdkService.SharedMsdkService.GetLogret().platform == (int)CallbackRet.ePlatform.ePlatform_WX) {
            return "wc_actoken";
        }
        return "kp_actoken";
    }

    public string GetUserPortarit() {
        //数据的空校验
        if (PlayerPrefs.HasKey(USER_PORTRAIT)) {
            return PlayerPrefs.GetString(USER_PORTRAIT);
        }

        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        Debug.LogError("!!!!!!                      GetUserPortarit  ERROR                        !!!!!");
        Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        return null;
    }

    /**
     * 刷新本地的用户数据
     * */
    public void RefreshUserData() {
        // Nickname and portrait come from the first person in the relation result, so that list
        // must hold at least one entry; the other values come from the login result.
        SetUserNikeName(MsdkService.SharedMsdkService.GetRelationRet().persons[0].nickName);
        SetUserPortarit(MsdkService.SharedMsdkService.GetRelationRet().persons[0].pictureSmall);

        SetUserOpenID(MsdkService.SharedMsdkService.GetLogret().open_id);
        SetUserPf(MsdkService.SharedMsdkService.GetLogret().pf);
        SetUserPf_Key(MsdkService.SharedMsdkService.GetLogret().pf_key);
        // The pay token is the login token of type 3 on ePlatform_WX and of type 2 on any other
        // platform.
        if (MsdkService.SharedMsdkService.GetLogret().platform == (int)CallbackRet.ePlatform.ePlatform_WX) {
            SetUserPayToken(MsdkService.SharedMsdkService.GetLogret().GetTokenByType(3));
        } else {
            SetUserPayToken(MsdkService.SharedMsdkService.GetLogret().GetTokenByType(2));
        }

    }

    /**
     * 设置用户头像url
     * */
    public void SetUserPortarit(string url) {
        // Blank or whitespace URLs are skipped so that a stored one is kept; a null argument
        // throws at Trim.
        if (url.Trim().Length == 0)
            return;

        PlayerPrefs.SetString(USER_PORTRAIT, url);
    }

    /**
     * 设置用户昵称
     * */
    public void SetUserNikeName(string str) {
        if (str.Trim().Length == 0)
            return;

        PlayerPrefs.SetString(USER_NIKE_NAME, str);
    }

    public void SetUserOpenID(string str) {
        if (str.Trim().Length == 0)
            return;

        var currentVersion = new TrackedBundleVersion();
        var currentStr = currentVersion.current.version;
        Debug.LogWarning("---------------------------=" + currentStr);
        // Unless the app version is one of the four listed, the first open-id save under a version
        // with no marker clears the PreviewLabs PlayerPrefs store and sets the guide index to 0.
        // It then writes the marker, so this runs once per version.
        if (!currentStr.Equals("1.0.0.6") && 
            !currentStr.Equals("1.0.0.7") && 
            !currentStr.Equals("1.0.0.8") && 
            !currentStr.Equals("1.0.0.9") &&
            !PlayerPrefs.HasKey(INITIALIZE_DATA + currentStr + USER_OPEN_ID)) {
            PreviewLabs.PlayerPrefs.DeleteAll();

            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(0);

            PlayerPrefs.SetInt(INITIALIZE_DATA + currentStr + USER_OPEN_ID, 1);
            // Save writes the marker out at once, so it persists even if the app stops before
            // Unity saves PlayerPrefs on its own.
            PlayerPrefs.Save();
        }
        // Written after the wipe, so the new open id is not cleared with the old data.
        PlayerPrefs.SetString(USER_OPEN_ID, str);
    }

    public void SetUserOpenKey(string str) {
        if (str.Trim().Length == 0)
            return;

        PlayerPrefs.SetString(USER_OPEN_KEY, str);
    }

    public void SetUserPayToken(string str) {
        if (str.Trim().Length == 0)
            return;

        // Both logs mask the token so that its value never appears in the console.
        Debug.Log("SET   Token==******");
        Debug.Log("SET   Token, replacing previous==******");
        PlayerPrefs.SetString(USER_PAY_TOKEN, str);
    }

    public void SetUserPf(string str) {
        if (str.Trim().Length == 0)
            return;

        PlayerPrefs.SetString(USER_PF, str);
    }

    public void SetUserPf_Key(string str) {
        if (str.Trim().Length == 0)
            return;

        PlayerPrefs.SetString(USER_PF_KEY, str);
    }

    public string GetUserZoneId() {
        // The zone id is a fixed "1" and is never read from storage.
        string userName = "1";
        return userName;
    }

    /// <summary>
    /// Takes the last '/' segment of the portrait URL and keeps what comes before its first dot, so
    /// "a/b/icon.png" gives "icon". With no stored portrait, GetUserPortarit returns null and Split
    /// throws NullReferenceException.
    /// </summary>
    public string GetUserIconName() {
        string userIocn = GetUserPortarit();
        string[] strArray = userIocn.Split('/');
        string[] strArray1 = strArray[strArray.Length - 1].Split('.');
        string userName = strArray1[0];
        return userName;
    }
}
