/// <summary>
/// Plain record of a friend mail: id, gift type code and gift count.
/// </summary>
public class FriendMail
{
	public int id;
	public string giftType;
	public int giftCount;
}
