// Stand-in for the Tencent MSDK/YSDK sign-in SDK (not here): its result flags, platforms and token types, outside any namespace as the game reads them.
public enum eFlag
{
	Succ = 0,
	Cancel,
	NotSupport,
	Login_Token_Expired,
	Login_Token_Invalid,
	LOGIN_NONE_LOGIN,
	LOGIN_CHECK_LOCAL_TICKET_FAIL,
	QQ_User_Cancel,
	QQ_NOT_INSTALL,
	QQ_NOT_SUPPORT_API,
	QQ_PARAM_ERROR,
	QQ_WAKEUP_FAIL,
	QQ_NotInstall_Error,
	QQZone_NotInstall_Error,
	Wechat_User_Cancel,
	WX_Auth_Denied,
	WX_NOT_INSTALL,
	WX_NOT_SUPPORT_API,
	WX_USER_REFUSE,
	WX_REFRESH_TOKEN_SUCC,
	WX_NotInstall_Error,
	WX_NotSupportApi_Error,
	MSDKShareBusinessBasicInfoError,
	Wakeup_YSDK_Logining,
	Wakeup_YSDK_Logining_Qzone,
	Wakeup_YSDK_Need_Relogin,
	Wakeup_YSDK_Token_Expired
}

public enum ePlatform
{
	WX = 1,
	QQ = 2,
	PLATFORM_GUEST = 3
}

public enum eTokenType
{
	MSDK_WEB_OAUTH_ACCESSTOKEN = 1,
	MSDK_WEB_OAUTH_GAMEPAY = 2
}

namespace Msdk
{
	public class YSDKMSDK
	{
		public enum UpdateResult { NeedUpdate }
		public enum UpdateMethod { NoUpate, ApkUpdate, BigPatchUpdate }
		public enum YSDKGameDownloaderRet { Success }
		public enum Status { Success, Installed }
	}
}
