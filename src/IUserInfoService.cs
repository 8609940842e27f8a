using UnityEngine;


/// <summary>
/// Contract for the player's wallet, stamina, scores, summon counts and prices, challenge-ball
/// state and sound settings.
/// </summary>
public interface IUserInfoService {
	
	/// <summary>
	/// StopPulse and Stop are separate calls on this service.
	/// </summary>
	void StopPulse ();
	void Stop ();
#region Variable
	//获得金币数量
	int GetCoinCount ();
	//获得钻石数量
	int GetDiamondCount ();
	//本地钻石数量
	int GetLocalDiamondCount ();
	//真的钻石数量
	int GetRealDiamondCount ();
	//获得旋转金币数量
	int GetEventCoinCount ();
	// 获取道具数量，（单个道具仓库）
	int GetToolCount (int toolId);
	////获得引导面板单独的使用次数
	bool GetXiangIntroLeft ();
	/// <summary>
	/// Each guide panel has its own use flag, read by the Get method and spent by the Use method.
	/// </summary>
	bool GetXiangIntroRight ();
	void UseXiangIntroLeft ();
	void UseXiangIntroRight (); 
	//New:判断是否是第一次打开任务新面板，自增长
	bool IsPlayMainTaskPanle (int taskId);
	//New:设置当前打开主线任务的ID，用于本地存储
	void SetMainTaskPanle (int taskId);
	//增加金币数量　--delta：值
	void AddCoinCount (int delta);
	//增加钻石数量　--delta：值
	void AddDiamondCount (int delta);
	//增加真的钻石数量　--delta：值
	void AddRealDiamondCount (int delta);
	//增加假钻石数量　--delta：值
	void AddLocalDiamondCount (int delta);
	//设置真钻石数量
	void SetRealDiamondCount (int realDiamondCount);
	//增加旋转金币数量　--delta：值
	void AddEventCoinCount (int delta);
	// 增加道具数量　--delta：值
	void AddToolCount (int toolId, int delta);
	// 返回某个Slot的状态　--slotId：位置
	bool IsSlotLocked (int slotId);
	
	// 设置某个Slot的状态　--slotId：位置  --locked：true为锁上
	void SetSlotLocked (int slotId, bool locked);
	//获取当前体力值
	int GetStrengthCount ();
	// 增加体力 -- 只用来计算，不会更改时间：-1,添加数量, null表切换场景re-entry
	void AddStrengthCount (int delta, bool type);
	// 获取体力回复剩余时间
	int GetStrengthRecoverySeconds ();
	
	// 获取历史最高分数
	int GetMaxScore (int eventId);
	// 设置历史最高分数
	void SetMaxScore (int score, int eventId);
	
	// 获取最近游戏得分
	int GetLatestScore ();
	// 设置最近游戏得分
	void SetLatestScore (int score);

	// 获取最近游戏捡金币数量
	int GetLatestCoinGain ();
	// 设置最近游戏捡金币数量
	void SetLatestCoinGain (int coinGain);
	// 获取G旋转累计距离
	int GetLatestDist ();
	//设置G旋转累计距离
	void SetLatestDist (int dist);
	// 获取最近游戏中的得分倍率
	float GetLatestInGameScoreMultiplier ();
	// 设置最近游戏中的得分倍率
	void SetLatestInGameScoreMultiplier (float scoreMultiplier);
	// 获取基础得分倍率
	float GetBaseScoreMultiplier (bool isDetailPage = false);
	//UI倍率同意倍率是否有变化用于适配金闪闪字符显示
	bool GetScoreMultiplierIsChange ();

	//最近游戏基础倍率
	void SetLastScoreMultiplier (float lastScoreMultiplier);
	//游戏最后获得的金币数量
	int GetLastGameGainCion ();
	//获取免费金币召唤次数
	int GetFreeCoinPetCount ();
	//获取免费的钻石召唤次数
	int GetFreeDiamondPetCount ();
	//获取金币召唤次数
	int GetCostCoinPetCount ();
	//获取钻石召唤次数
	int GetCostDiamondPetCount ();
	//增加免费召唤金币宠物次数
	void AddFreeCoinPetCount (int delta, bool type);
	//增加免费召唤钻石宠物次种
	void AddFreeDiamondPetCount(int delta, bool type);
	//减少免费金币召唤次数
	void ReduceFreeCoinPetCount ();
	//减少免费钻石召唤次数
	void ReduceFreeDiamondPetCount ();
	//减少金币召唤次数
	void ReduceCostCoinPetCount ();
	//减少钻石召唤次数
	void ReduceCostDiamondPetCount ();
	//查看当前的钻石cd
	int GetCurrentFreeDiamondPetCooldown ();
	//查看当前的金币cd
	int GetCurrentFreeCoinPetCooldown ();
	//获取金币召唤宠物的价格
	int GetCostCoinPetPrice ();
	//获取钻石召唤宠物的价格
	int GetCostDiamondPetPrice ();
	//召唤卡片免费金币次数
	int GetFreeCoinCardCount ();
	//召唤卡片免费钻石次数
	int GetFreeDiamondCardCount ();
	//增加召唤卡片免费金币次数
	void AddFreeCoinCardCount (int delta, bool type = true);
	//增加召唤卡片免费钻石次数
	void AddFreeDiamondCardCount (int delta, bool type = true);
	//召唤卡片金币的价格
	int GetCostCoinCardPrice ();
	//召唤卡片钻石的价格
	int GetCostDiamondCardPrice ();
	//获取10次金币召唤的价格
	int GetTenTimesCostCoinCardPrice ();
	//获取10次钻石召唤的价格
	int GetTenTimesCostDiamondCardPrice ();
	//天幕次数
	int GetChallangeBallCount ();
	//设置当前天幕使用次数
	void SetChallangeBallCount (int count);
	
	//计算附加天幕次数
	void AddChallengeBallCount (int delta);
	//减少附加天幕次数
	void ReduceChallengeBallCount ();
	//查看天幕的cd
	int GetCurrentChallangeBallCooldown ();
	//得到当前天幕倍率
	float GetChallangeBallRate ();
	//设置天幕倍率
	void SetChallangeBallRate (float rate);
	//添加天幕倍率
	void AddChallangeBallRate (float delta);
	//上次天幕用完的cd
	string GetLastChallangeBallCoolDown ();
	/// <summary>
	/// The cooldown is stored as a string.
	/// </summary>
	void SetLastChallangeBallCoolDown (string cd);
	
	/// <summary>
	/// Music and sound settings are stored as int values.
	/// </summary>
	void SetMusicStutas (int key);
	void SetAudioStutas (int key);
	int GetMusicStutas ();
	int GetAudioStutas ();
	
	/// <summary>
	/// Each first-purchase offer is a separate flag, set by the Use method and read by the matching
	/// Get method.
	/// </summary>
	void UseFirstCoinBuyFiveTime ();
	void UseFirstDiamondBuyFiveTime ();
	void UseFirstDiamondOnce ();
	bool GetUseFirstCoinBuyFiveTime ();
	bool GetUseFirstDiamondBuyFiveTime ();
	bool GetUseFirstDiamondOnce ();
	
	
#endregion
}
