using System;

/// <summary>
/// A player as an event rank shows it.
/// </summary>
[Serializable]
public class User : Serializable
{
	public string openId;
	public string userName;
	public string userIcon;
	public Stats stats;
}
