/// <summary>
/// Pairs a SkillFiredType with the float skillFiredCount and holds no logic.
/// </summary>
public class FireDSkillsData
{
	public SkillFiredType skillFiredType;
	public float skillFiredCount;
}
