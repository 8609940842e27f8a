/// <summary>
///  此类用于定义全局变量
/// </summary>
public class GlobalConstant 
{
	/// <summary>
	/// Item type codes compared elsewhere for coin, diamond and stamina.
	/// </summary>
	public static string COIN_TYPE	 = "d010"; //金币
	public static string DIAMOND_TYPE = "d011"; //钻石
	public static string STAMINA_TYPE = "d012"; //体力
}
