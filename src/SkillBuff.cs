/// <summary>
/// One buff of a skill: the buff's id and its duration.
/// </summary>
public class SkillBuff
{
	public int buffId;
	public int buffDuration;
}
