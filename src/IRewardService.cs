using UnityEngine;

/// <summary>
/// Reward type.
/// 奖励类型
/// </summary>
public interface IRewardService {
	
	/// <summary>
	/// Collects the reward.
	/// </summary>
	/// <returns>
	/// Diamond：钻石；COIN：金币；TOOL：道具；PET_REBIRTH：宠物召唤；CARD_REBIRTH：卡片召唤。
	/// </returns>
	int CollectReward(string rewardType,int rewardCount);
}
