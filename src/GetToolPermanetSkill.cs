/// <summary>
/// Pairs a ToolPerManetSkillType with the float amount addCount and holds no logic.
/// </summary>
public class GetToolPermanetSkill
{
	public ToolPerManetSkillType permanetSkillUp;
	public float addCount;
}
