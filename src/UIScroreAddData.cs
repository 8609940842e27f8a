/// <summary>
/// A Skill together with the count and percent it adds to the score.
/// </summary>
public class UIScroreAddData
{
	public Skill skill;
	public float uiScroreAddCount;
	public float uiScroreAddPercent;
}
