using UnityEngine;

/// <summary>
/// Reward type codes: t001-t003 tools, t008 coins, t009 diamonds, t010 stamina, t011/t012 free coin
/// and diamond card draws, t013/t014 free coin and diamond pet summons; "c", "b" and "p" followed by
/// an id give that card character, tail or pet.
/// </summary>
public class RewardService : IRewardService {

	private static RewardService _sharedInstance;

	public static IRewardService SharedRewardService {
		get {
			if (_sharedInstance == null) {
				_sharedInstance = new RewardService ();
			}
			return _sharedInstance;
		}
	}

	/// <summary>
	/// Returns the id of the last card created for a "c" reward, otherwise 0.
	/// </summary>
	public int CollectReward (string rewardType, int rewardCount)
	{
		IUserInfoService userInfoService = ServiceFactory.SharedFactory.GetUserInfoService ();
		int id = int.Parse (rewardType.Remove (0, 1));
		int cardId = 0;
		switch (rewardType.Substring (0, 1)) {
		case "c":
			for (int i = 0; i < rewardCount; i++) {
				cardId = ServiceFactory.SharedFactory.GetCardService ().CreateTargetCard (id, 1, 1);
			}
			break;
		case "b":
			for (int i = 0; i < rewardCount; i++) {
				ServiceFactory.SharedFactory.GetTailService ().GiveTail (id);
			}
			break;
		case "p":
			for (int i = 0; i < rewardCount; i++) {
				ServiceFactory.SharedFactory.GetPetDataService ().BuyTargetPet (id);
			}
			break;
		default:
			switch (rewardType) {
			case "t001":
				ServiceFactory.SharedFactory.GetToolService ().AddToolCount (TOOL_TYPE.DIE_RUSH, rewardCount);
				break;
			case "t002":
				ServiceFactory.SharedFactory.GetToolService ().AddToolCount (TOOL_TYPE.SCORE_MULTIPLIER_UP, rewardCount);
				break;
			case "t003":
				ServiceFactory.SharedFactory.GetToolService ().AddToolCount (TOOL_TYPE.LIFE_RELAY, rewardCount);
				break;
			case "t008":
				userInfoService.AddCoinCount (rewardCount);
				break;
			case "t009":
				userInfoService.AddDiamondCount (rewardCount);
				break;
			case "t010":
				userInfoService.AddStrengthCount (rewardCount, true);
				break;
			case "t011":
				userInfoService.AddFreeCoinCardCount (rewardCount, true);
				break;
			case "t012":
				userInfoService.AddFreeDiamondCardCount (rewardCount, true);
				break;
			case "t013":
				userInfoService.AddFreeCoinPetCount (rewardCount, true);
				break;
			case "t014":
				userInfoService.AddFreeDiamondPetCount (rewardCount, true);
				break;
			}
			break;
		}
		return cardId;
	}

	/// <summary>
	/// For a "t" reward: [0] its name for labels, [1] its sprite name; isBig picks the large coin
	/// sprite.
	/// </summary>
	public static string[] GetRewardSprite (string rewardType, bool isBig)
	{
		IToolService toolService = ServiceFactory.SharedFactory.GetToolService ();
		switch (rewardType) {
		case "t001":
			return new string[] { "起跑冲刺", toolService.GetToolIcon (TOOL_TYPE.DIE_RUSH) };
		case "t002":
			return new string[] { "分数加成", toolService.GetToolIcon (TOOL_TYPE.SCORE_MULTIPLIER_UP) };
		case "t003":
			return new string[] { "生命借力", toolService.GetToolIcon (TOOL_TYPE.LIFE_RELAY) };
		case "t008":
			return new string[] { "金币", isBig ? "coinBIG" : "IconCoin" };
		case "t009":
			return new string[] { "钻石", "IconDiamond" };
		case "t010":
			return new string[] { "浓汤", "IconWater" };
		case "t011":
			return new string[] { "免费金币抽卡", "IconCoinCard" };
		case "t012":
			return new string[] { "免费钻石抽卡", "IconDiamondCard" };
		case "t013":
			return new string[] { "免费金币召唤宠物", "IconCoinPet" };
		case "t014":
			return new string[] { "免费钻石召唤宠物", "IconDiamondPet" };
		}
		return new string[] { rewardType, "None" };
	}

	/// <summary>
	/// A new card, tail or pet icon for a "c", "b" or "p" reward; null for other types.
	/// </summary>
	public static GameObject GetRewardGameObject (string rewardType)
	{
		string prefab;
		switch (rewardType.Substring (0, 1)) {
		case "c":
			prefab = "UI/Player/PlayerCardBook";
			break;
		case "b":
			prefab = "UI/Tail/TailContainer";
			break;
		case "p":
			prefab = "UI/Pet/PetCardBook";
			break;
		default:
			return null;
		}
		return (GameObject)Object.Instantiate (Resources.Load (prefab));
	}
}
