// Stand-in for the Tencent MSDK/YSDK sign-in SDK (not here): the results it hands the game as JSON, and their parsing.
using System.Collections.Generic;
using LitJson;

namespace Msdk
{
	public class CallbackRet
	{
		public enum ePlatform { ePlatform_WX = global::ePlatform.WX }

		public int flag;
		public string desc;
		public int platform;

		protected static T Parse<T>(string json)
		{
			try
			{
				return JsonMapper.ToObject<T>(json);
			}
			catch (JsonException)
			{
				return default(T);
			}
		}
	}

	public class TokenRet
	{
		public int type;
		public string value;
	}

	public class LoginRet : CallbackRet
	{
		public string open_id;
		public string pf;
		public string pf_key;
		public List<TokenRet> token = new List<TokenRet>();

		public static LoginRet ParseJson(string json)
		{
			return Parse<LoginRet>(json);
		}

		public string GetTokenByType(uint type)
		{
			TokenRet found = token.Find(t => t.type == type);
			return found == null ? string.Empty : found.value;
		}

		public string GetAccessToken()
		{
			return GetTokenByType((uint)eTokenType.MSDK_WEB_OAUTH_ACCESSTOKEN);
		}
	}

	public class PersonInfo
	{
		public string nickName;
		public string pictureSmall;
	}

	public class RelationRet : CallbackRet
	{
		public List<PersonInfo> persons = new List<PersonInfo>();

		public static RelationRet ParseJson(string json)
		{
			return Parse<RelationRet>(json);
		}
	}

	public class ShareRet : CallbackRet
	{
		public static ShareRet ParseJson(string json)
		{
			return Parse<ShareRet>(json);
		}
	}

	public class WakeupRet : CallbackRet
	{
		public static WakeupRet ParseJson(string json)
		{
			return Parse<WakeupRet>(json);
		}
	}

	public class LocationRet : CallbackRet
	{
		public static LocationRet ParseJson(string json)
		{
			return Parse<LocationRet>(json);
		}
	}

	public class ADRet : CallbackRet
	{
		public string scene;

		public static ADRet ParseJson(string json)
		{
			return Parse<ADRet>(json);
		}
	}
}
