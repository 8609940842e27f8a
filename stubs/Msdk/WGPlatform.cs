// Stand-in for the Tencent MSDK/YSDK sign-in SDK (not here): signs in locally and answers through the "Msdk" object's On...Notify methods, as the SDK does.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Msdk
{
	public class WGPlatform
	{
		public static WGPlatform Instance { get; } = new WGPlatform();

		// The signed-in account, "qq:openid", "wx:openid" or "guest:openid"; null when none is.
		public static string Account = Environment.GetEnvironmentVariable("MSDK_ACCOUNT");

		private static readonly Dictionary<string, ePlatform> platforms = new Dictionary<string, ePlatform>
		{
			{ "qq", ePlatform.QQ }, { "wx", ePlatform.WX }, { "guest", ePlatform.PLATFORM_GUEST }
		};

		public void WGLoginWithLocalInfo()
		{
			if (string.IsNullOrEmpty(Account))
			{
				LoginRet ret = new LoginRet();
				ret.flag = (int)eFlag.LOGIN_NONE_LOGIN;
				ret.desc = "no local login";
				Notify("OnLoginNotify", ret);
				return;
			}
			string[] parts = Account.Split(':');
			Login(parts[0], parts[1]);
		}

		public void WGLoginQQ()
		{
			Login("qq", null);
		}

		public void WGLoginWX()
		{
			Login("wx", null);
		}

		public void WGLogout()
		{
			Account = null;
		}

		public bool WGSwitchUser(bool switchToLaunchUser)
		{
			return false;
		}

		public void WGQueryMyQQInfo()
		{
			QueryMyInfo();
		}

		public void WGQueryMyWXInfo()
		{
			QueryMyInfo();
		}

		public void WGSendToWeixinWithPhoto_Moment(string mediaTag, byte[] imgData, int imgDataLen, string messageExt, string messageAction)
		{
			Shared();
		}

		public void WGSendToQQWithPhoto_Qzone(string imagePath)
		{
			Shared();
		}

		/// <summary>
		/// When no openid is passed, this stub reuses the one stored for the same platform or makes
		/// up a new GUID. It also makes the pf_key and both tokens fresh GUIDs on each call. The
		/// real SDK instead receives all of these from the platform's sign-in.
		/// </summary>
		private void Login(string platformName, string openId)
		{
			if (openId == null)
				openId = Account != null && Account.StartsWith(platformName + ":") ? Account.Substring(platformName.Length + 1) : Guid.NewGuid().ToString("N");
			Account = platformName + ":" + openId;
			LoginRet ret = new LoginRet();
			ret.flag = (int)eFlag.Succ;
			ret.desc = string.Empty;
			ret.platform = (int)platforms[platformName];
			ret.open_id = openId;
			ret.pf = platformName;
			ret.pf_key = Guid.NewGuid().ToString("N");
			ret.token.Add(new TokenRet { type = (int)eTokenType.MSDK_WEB_OAUTH_ACCESSTOKEN, value = Guid.NewGuid().ToString("N") });
			ret.token.Add(new TokenRet { type = (int)eTokenType.MSDK_WEB_OAUTH_GAMEPAY, value = Guid.NewGuid().ToString("N") });
			Notify("OnLoginNotify", ret);
		}

		private void QueryMyInfo()
		{
			string openId = Account.Substring(Account.IndexOf(':') + 1);
			RelationRet ret = new RelationRet();
			ret.desc = string.Empty;
			ret.persons.Add(new PersonInfo { nickName = openId, pictureSmall = "http://" + (Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1") + "/" + openId + ".png" });
			Notify("OnRelationNotify", ret);
		}

		private void Shared()
		{
			ShareRet ret = new ShareRet();
			ret.desc = "shared";
			Notify("OnShareNotify", ret);
		}

		private void Notify(string method, CallbackRet ret)
		{
			GameObject.Find("Msdk").SendMessage(method, JsonMapper.ToJson(ret));
		}
	}
}
