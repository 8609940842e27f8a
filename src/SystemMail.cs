/// <summary>
/// A mail: its texts, a notification flag, a gift type and count, and a target openId.
/// </summary>
public class SystemMail
{
	public int id;
	public string name;
	public string description;
	public bool isNotification;
	public string text;
	public string giftType;
	public int giftCount;
	public string targetOpenId;
}
