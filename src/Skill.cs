/*
 * A skill's data: its type, target mode, refresh time, the pet it carries, its texts, and its list
 * of buffs.
 */
using System.Collections.Generic;

public class Skill
{
	public string skillNumber;
	public int targetMode;
	public SkillType skillType;
	public int refreshskillTime;
	public string carryPet;
	public int task;
	public string skillDescription;
	public string rewardDescription;
	public bool isClicleEffect;
	public List<SkillBuff> buffs;
}
