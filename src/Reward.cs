/// <summary>
/// One reward: a type code in RewardService's form and how many to give.
/// </summary>
public class Reward
{
	public string rewardType;
	public int rewardCount;
}
