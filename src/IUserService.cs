using UnityEngine;

/// <summary>
/// 登陆用户的个人信息
/// </summary>
public interface IUserService {
	
	/// <summary>
	/// Reloads the user data that the getters below return.
	/// </summary>
	void RefreshUserData();
	/// <summary>
	///  获取用户昵称
	/// </summary>
	string GetUserNikeName();
 
	/// <summary>
	/// 设置用户昵称
	/// </summary>
	void SetUserNikeName(string str);

	/// <summary>
	/// 获取用户Openid
	/// </summary>
	string GetUserOpenID();
	
	
	/// <summary>
	/// 设置用户Openid
	/// </summary>
	void SetUserOpenID(string str);

	
	/// <summary>
	/// 获取用户Openkey
	/// </summary>
	string GetUserOpenKey();
	
	/// <summary>
	/// 设置用户Openkey
	/// </summary>
	void SetUserOpenKey(string str);

	
	/// <summary>
	/// 获取用户登录pay token
	/// </summary>
	string GetUserPayToken();
	
	/// <summary>
	/// 设置用户登录pay token
	/// </summary>
	void SetUserPayToken(string str);

	
	/// <summary>
	/// 获取用户pf
	/// </summary>
	string GetUserPf();
	
	/// <summary>
	/// 设置用户pf
	/// </summary>
	void SetUserPf(string str);

	/// <summary>
	/// 获取用户pf_key
	/// </summary>
	string GetUserPf_Key ();
	
	/// <summary>
	/// 设置用户pf_key
	/// </summary>
	void SetUserPf_Key(string str);

	/// <summary>
	///  获取用户头像Url。自行获取头像。
	/// </summary>
	string GetUserPortarit();
	
	/// <summary>
	///  设置用户头像Url。自行设置头像get。
	/// </summary>
	void SetUserPortarit( string url);

	/// <summary>
	/// 区服Id
	/// </summary>
	string GetUserZoneId();
	
	/// <summary>
	/// GetUserIconName and the two session getters below are read-only here.
	/// </summary>
	string GetUserIconName();
	
	string GetSession_Id();
	
	string GetSession_Type();


}
