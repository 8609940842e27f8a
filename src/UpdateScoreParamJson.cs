/// <summary>
/// Score-update parameters: the player, the event, the score and its multiple, four member ids, and
/// the pet, tail and badge ids with their levels.
/// </summary>
public class UpdateScoreParamJson
{
	public string openId;
	public int eventId;
	public int score;
	public int scoreMultiple;
	public int member1;
	public int member2;
	public int member3;
	public int member4;
	public int petId;
	public int petLevel;
	public int tailId;
	public int tailLevel;
	public int badgeId;
}
