/// <summary>
/// An ID, a description and a typeFrom value for one score-detail line.
/// </summary>
public class UIScoreDetailLeftSkill
{
	public int ID;
	public string description;
	public int typeFrom;
}
