/*
 * A task's settings: its type and target mode, the allowed character ids as a set, its target type
 * and count, and its list of Rewards.
 */
using System.Collections.Generic;

public class Task
{
	public int id;
	public TaskType taskType;
	public int targetMode;
	public HashSet<int> characters;
	public int levelType;
	public bool isDisposable;
	public string targetType;
	public int targetCount;
	public int taskTypeForDaliy;
	public string disc;
	public int isRewardType;
	public int pushMapRewardExp;
	public IList<Reward> rewards;
}
