/*
 * Keeps the player's saved state (currencies, stamina, draw and pet counters, slot locks, scores
 * and tutorial flags) in PreviewLabs.PlayerPrefs under the string keys declared below. It also
 * runs a once-per-second coroutine that turns stored timestamps into cooldowns and refills. A
 * single component is created lazily by SharedUserInfoService on a GameObject that survives scene
 * loads. Its Awake seeds first-launch keys, loads a price table into static fields, registers
 * timers with the time service and starts PulseRecordLoop by name. Score multipliers are assembled
 * from other services on request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using PlayerPrefs = PreviewLabs.PlayerPrefs;


/// <summary>
/// Implements IUserInfoService as a MonoBehaviour so it can run coroutines; most getters read one
/// PlayerPrefs key, and several seed that key with a default when it is absent so later reads and
/// additive updates start from a stored value.
/// </summary>
public class UserInfoService : MonoBehaviour, IUserInfoService
{
	/// <summary>
	/// Each key constant names one PlayerPrefs entry; changing a string detaches the value already
	/// saved under the old one.
	/// </summary>
	public static string TOTAL_COIN_KEY = "TOTAL_COIN_KEY";//总共的金币
	public static string TOTAL_DIAMOND_KEY = "TOTAL_DIAMOND_KEY";//总共的钻石
	public static string TOTAL_DIAMOND_REAL_KEY = "TOTAL_DIAMOND_REAL_KEY";//真钻石
	public static string TOTAL_EVENT_COIN_KEY = "TOTAL_EVENT_COIN_KEY";//总共的活动货币

	/// <summary>
	/// Used as a prefix: the count for tool 2 is stored under TOTAL_TOOL_KEY2.
	/// </summary>
	public static string TOTAL_TOOL_KEY = "TOTAL_TOOL_KEY";

	#region 体力
	public static string TOTAL_STRENGTH_KEY = "TOTAL_STRENGTH_KEY";
	public static string CD_FREE_COIN_PET_KEY = "CD_FREE_COIN_PET_KEY";
	public static string CD_COST_COIN_PET_KEY = "CD_COST_COIN_PET_KEY";
	public static string CD_FREE_DIAMOND_PET_KEY = "CD_FREE_DIAMOND_PET_KEY";
	public static string CD_COST_DIAMOND_PET_KEY = "CD_COST_DIAMOND_PET_KEY";
	public static string TOTAL_FREE_COIN_PET_KEY = "TOTAL_FREE_COIN_PET_KEY";
	public static string TOTAL_FREE_DIAMOND_PET_KEY = "TOTAL_FREE_DIAMOND_PET_KEY";
	public static string TOTAL_COST_COIN_PET_KEY = "TOTAL_COST_COIN_PET_KEY";
	public static string TOTAL_COST_DIAMOND_PET_KEY = "TOTAL_COST_DIAMOND_PET_KEY";
	public static string TOTAL_FREE_COIN_CARD_KEY = "TOTAL_FREE_COIN_CARD_KEY";
	public static string TOTAL_FREE_DIAMOND_CARD_KEY = "TOTAL_FREE_DIAMOND_CARD_KEY";
	public static string CD_CHALLANGE_BALL_KEY = "CD_CHALLANGE_BALL_KEY";
	public static string TOTAL_CHALLANGE_BALL_KEY = "TOTAL_CHALLANGE_BALL_KEY";
	public static string RATE_CHALLANGE_BALL_KEY = "RATE_CHALLANGE_BALL_KEY";
	/// <summary>
	/// Holds the last strength timestamp written by PulseRecordLoop; the same name, joined with
	/// TimeService prefixes, also identifies the strength countdown registered in CheckFirstRun.
	/// </summary>
	public static string CD_STRENGTH_KEY = "CD_STRENGTH_KEY";		//CD缓存Key
	#endregion
	/// <summary>
	/// Used as a prefix with an event id, so each event keeps its own best score.
	/// </summary>
	public static string MAX_SCORE_KEY = "MAX_SCORE_KEY";//历史最佳成绩

	public static string LATEST_SCORE_KEY = "LATEST_SCORE_KEY";//最后结算成绩

	public static string LATEST_DIST_KEY = "LATEST_DIST_KEY";//最后结算距离

	public static string LATEST_SCORE_MULTIPLIER_KEY = "LATEST_SCORE_MULTIPLIER_KEY";//最后一次结算最终成绩加成倍数

	public static string LATEST_COIN_GAIN_KEY = "LATEST_COIN_GAIN_KEY";//最后结算金币获得

	public static string SLOT_KEY = "SOLTS_KEY";//上锁情况

	public static string TIME_KEY = "TIME_KEY";//记录关闭时间

	public static string LASK_SCORE_MULTIPLIER_KEY = "LASK_SCORE_MULTIPLIER_KEY";

	public static string COST_COIN_PET_COUNT_KEY = "COST_COIN_PET_COUNT_KEY";//金币宠物槽

	public static string COST_DIAMOND_PET_COUNT_KEY = "COST_DIAMOND_PET_COUNT_KEY";//钻石宠物槽
	public static string FIRST_COIN_BUY_FIVE_TIME_KEY = "FIRST_COIN_BUY_FIVE_TIME_KEY";//判断金币五连抽
	public static string FIRST_DIAMOND_BUY_FIVE_TIME_KEY = "FIRST_DIAMOND_BUY_FIVE_TIME_KEY";//判断钻石五连抽
	public static string FIRST_DIAMOND_BUY_ONCE_KEY = "FIRST_DIAMOND_BUY_ONCE_KEY";//判断钻石单抽
	public static string USER_INFO_INITIALIZE = "USER_INFO_INITIALIZE";//初始化KEY
	/// <summary>
	/// Used as a prefix with a task id; only the key's presence is checked, never its stored value.
	/// </summary>
	public static string MAIN_TAST_FINISH_PANLE = "MAIN_TAST_FINISH_PANLE"; //记录主线任务解锁是否播放过

	public static string XIANG_INTRO_LEFT = "XIANG_INTRO_LEFT";//新手引导给香肠说话的左边
		
	public static string XIANG_INTRO_RIGHT = "XIANG_INTRO_RIGHT";//新手引导给香肠说话的右边

	#region 免费宠物金币答题
	/// <summary>
	/// Remaining seconds of each cooldown; PulseRecordLoop recomputes them, and the Reduce methods
	/// set them to the full length when a count drops from 1 to 0.
	/// </summary>
	public int currentCDFreeCoinPetTime;//当前CD
	public int currentCDFreeDiamondPetTime;//当前CD
	public int currentCDFreeCoinCardTime;//当前CD
	public int currentCDFreeDiamondCardTime;
	public int currentCDChallangeBallTime;//当前CD
	public int currentCDStrengthTime;							//当前乌冬麦CD
	#endregion

	/// <summary>
	/// Lock state of three slots, index 0 to 2, loaded lazily by RefreshSlots and saved whole as a
	/// JSON array on every change.
	/// </summary>
	private bool[] slotsLocked;//槽位
	private static UserInfoService _sharedInstance;
	/// <summary>
	/// Builds the service on first access. AddComponent runs Awake at once, so prices are loaded
	/// and the pulse is started before the instance is returned; the latest score and coin gain are
	/// then reset to 0. The check uses Unity's object truthiness, so a destroyed instance is
	/// rebuilt.
	/// </summary>
	public static IUserInfoService SharedUserInfoService {
		get {
			if (!_sharedInstance) {
				userInfoServiceObject = new GameObject("Default UserInFoService");
				DontDestroyOnLoad (userInfoServiceObject);
				_sharedInstance = userInfoServiceObject.AddComponent<UserInfoService> ();
				_sharedInstance.SetLatestScore(0);
				_sharedInstance.SetLatestCoinGain(0);
			}
			return _sharedInstance;
		}
	}

	/// <summary>
	/// 代表抽一次卡的花费 从第一行开始读取
	/// </summary>
	private static int buyCardCoinOncePrice;
	/// <summary>
	/// Prices are static, filled by ReadCardAndPetMarketPrice in each Awake and shared by every
	/// instance.
	/// </summary>
	private static int buyCardDiamondOncePrice;
	/// <summary>
	/// 代表抽五次卡的花费 从第一行开始读取
	/// </summary>
	private static int buyCardCoinFivePrice;
	private static int buyCardDiamondFivePrice;

	private static int buyPetCoinPrice;
	private static int buyPetDiamondPrice;

	public static float userEventScore;

	/// <summary>
	/// Scratch values for each pulse tick: a stored timestamp, its ticks as a TimeSpan, and the
	/// absolute gap from now; each is assigned in a tick before it is read.
	/// </summary>
	DateTime NowDateTime;
	TimeSpan NowDateTimets;
	DateTime DTfreeCoinPetCD;
	TimeSpan freeCoinPetCDts;
	TimeSpan freeCoinPetTimeSpan;//普通宠物CD结束时间

	DateTime DTfreeDiamondPetCD;
	TimeSpan freeDiamondPetCDts;
	TimeSpan freeDiamondPetTimeSpan;//图书宠物CD结束时间

	DateTime DTcostCoinPetCD;
	TimeSpan costCoinPetCDts;
	TimeSpan costCoinPetTimeSpan;//(普通宠物)金币道具结束时间

	DateTime DTcostDiamondPetCD;
	TimeSpan costDiamondPetCDts;
	TimeSpan costDiamondPetTimeSpan;//图书宠物CD结束时间

	DateTime DTfreeCoinCardCD;
	TimeSpan freeCoinCardCDts;
	TimeSpan freeCoinCardTimeSpan;//金币卡CD

	DateTime DTfreeDiamondCardCD;
	TimeSpan freeDiamondCardCDts;
	TimeSpan freeDiamondCardTimeSpan;//钻石卡CD

	DateTime DTChallangeBallCD;
	TimeSpan challangeBalCDts;
	TimeSpan challangeBallTimeSpan;//（挑战球）计时结束时间

	DateTime DTStrengthCD;
	TimeSpan strengthCDts;
	TimeSpan strengthTimeSpan;
	
	/// <summary>
	/// Counts only the ticks that pass the Player check in PulseRecordLoop; every tenth one
	/// triggers a flush.
	/// </summary>
	int pulseCount;
	/// <summary>
	/// The GameObject hosting the shared instance; Stop destroys it.
	/// </summary>
	private static GameObject userInfoServiceObject;

	//初始化金币界面读取表格CVS文档  并保存在静态中  变不会改了  
	private void ReadCardAndPetMarketPrice()
	{
		// Loads the text asset cardAndPetMarketPriceData from a Resources folder; if the asset is
		// missing, jsonData is null and the next line throws.
		var jsonData = (TextAsset)Resources.Load("cardAndPetMarketPriceData");
		var text = jsonData.text.Split(new[] { '\n' });
		var cellConut = 0;
		// Decides how many lines to scan: up to and including the first empty line, or all lines
		// if none is empty. With a header, six price rows and an empty line at index 7, cellConut
		// becomes 8.
		for (var j = 0; j < text.Length; j++)
		{
			if (text[j].Length == 0)
			{
				cellConut = j + 1;
				break;
			}
			cellConut = text.Length;
		}
		IList<int> goldList = new List<int>();//金币组合（卡牌和宠物）
		// Starts at 1 to skip the header row and stops at the first blank or whitespace-only line;
		// each row is split on tabs or spaces and its second column parsed, so a row like "x 100"
		// yields 100 and a non-numeric column throws.
		for (var p = 1; p < cellConut; p++)
		{
			if (text[p].Trim().Length == 0)
			{
				break;
			}
			var singleLineData = text[p].Split(new[] { '\t', ' ' });
			var gold = int.Parse(singleLineData[1]);
			goldList.Add(gold);
		}
		// Prices map to rows by position, first row the single coin card draw through sixth row
		// the diamond pet; fewer than six rows makes this indexing throw.
		buyCardCoinOncePrice=goldList[0];
		buyCardDiamondOncePrice=goldList[1];
		buyCardCoinFivePrice=goldList[2];
		buyCardDiamondFivePrice=goldList[3];
		buyPetCoinPrice=goldList[4];
		buyPetDiamondPrice=goldList[5];
	}



	/// <summary>
	/// Halts the pulse, destroys the host object and clears the static reference, so the next
	/// SharedUserInfoService access builds a fresh instance and runs Awake again.
	/// </summary>
	public void Stop ()
	{
		StopCoroutine (PulseRecordLoop ());
		StopCoroutine ("PulseRecordLoop");
		GameObject.DestroyImmediate (userInfoServiceObject);
		_sharedInstance = null;
	}

	void Awake ()
	{
		// Order matters: first-launch seeding and CheckFirstRun run before the pulse starts, so
		// its first tick finds the pet and challenge ball stamps it parses.
		UserInfoInitialize ();
		ReadCardAndPetMarketPrice();//读取刚刚写好 包含金币和钻石的宠物和卡牌价格表

		CheckFirstRun ();

		StopCoroutine (PulseRecordLoop ());
		StopCoroutine (PulseRecordLoop ());
		StopCoroutine ("PulseRecordLoop");
		StopCoroutine (PulseRecordLoop ());
		StopCoroutine ("PulseRecordLoop");
		// The loop is started by name, so the string-based stops elsewhere halt it.
		StartCoroutine ("PulseRecordLoop");
		Debug.Log ("<color=red>StartCoroutine</color> ");
	}

	void OnLevelWasLoaded (int level)
	{
	}

	/// <summary>
	/// 第一次启动游戏，对时间服务做初始化
	/// </summary>
	void UserInfoInitialize ()
	{
		//初始化
		if (PlayerPrefs.HasKey (USER_INFO_INITIALIZE)) {
			// Runs once per save: the flag written at the end makes later launches return here.
			return;
		}
		// Free pet stamps start at now with one free draw each, so the first free draw is
		// available at once and its cooldown counts from when the count reaches 0.
		PlayerPrefs.SetString (CD_FREE_COIN_PET_KEY, UnbiasedTime.Instance.Now ().ToString (), true);
		PlayerPrefs.SetInt (TOTAL_FREE_COIN_PET_KEY, 1, false);

		PlayerPrefs.SetString (CD_FREE_DIAMOND_PET_KEY, UnbiasedTime.Instance.Now ().ToString (), true);
		PlayerPrefs.SetInt (TOTAL_FREE_DIAMOND_PET_KEY, 1, false);

		// Paid draw stamps get a fixed earlier time and a count of 3; the pulse measures a gap of
		// more than a day, so its first tick tops the counts up to 3 and restamps them.
		PlayerPrefs.SetString (CD_COST_COIN_PET_KEY, "4/10/2015 9:30:00 AM", true);
		PlayerPrefs.SetInt (TOTAL_COST_COIN_PET_KEY, 3, false);

		PlayerPrefs.SetString (CD_COST_DIAMOND_PET_KEY, "4/10/2015 9:30:00 AM", true);
		PlayerPrefs.SetInt (TOTAL_COST_DIAMOND_PET_KEY, 3, false);

		// The flag is set last and then flushed, so an interrupted first run repeats the whole
		// block.
		PlayerPrefs.SetBool (USER_INFO_INITIALIZE, true, false);
		PlayerPrefs.Flush ();
	}

	/// <summary>
	/// 检查是否是最初运行游戏，做一些始化
	/// </summary>
	void CheckFirstRun ()
	{
		// Everything in this block runs only while the prefixed strength countdown key is absent:
		// it sets defaults, registers daily and countdown timers with the time service, resets the
		// free card counters to 0 and arms the first-draw flags.
		if (!PlayerPrefs.HasKey (TimeService.countDownKey + CD_STRENGTH_KEY)) {
			// 设置音乐的开始状态 默认是开启
			if (!PlayerPrefs.HasKey ("AUDIOMUSIC")) {
				// 1 means on; GetMusicStutas and GetAudioStutas return the int as stored.
				SetMusicStutas (1);
			}

			// 设置音效的开始状态 默认是开启
			if (!PlayerPrefs.HasKey ("AUDIO")) {
				SetAudioStutas (1);
			}


			// 设置第一次播放 说话在右边
			if (!PlayerPrefs.HasKey (XIANG_INTRO_RIGHT)) {
				// The intro flags start false; UseXiangIntroLeft and UseXiangIntroRight set them
				// to true.
				PlayerPrefs.SetBool (XIANG_INTRO_RIGHT, false, false);
			}

			// 设置第一次播放 说话在左边
			if (!PlayerPrefs.HasKey (XIANG_INTRO_LEFT)) {
				PlayerPrefs.SetBool (XIANG_INTRO_LEFT, false, false);
			}

			// Starts the challenge ball timer at now, so the pulse's progress rate begins near 0.
			SetLastChallangeBallCoolDown(UnbiasedTime.Instance.Now().ToString());
			ServiceFactory.SharedFactory.GetTimeService().RegisterDailyAmount(EventService.DAILY_PUSH_KEY, 1);
			ServiceFactory.SharedFactory.GetTimeService().RegisterDailyAmount(SignInService.SIGN_IN_IS_COMPLETE_KEY, 1);
			// PulseRecordLoop reads this countdown back through
			// GetCountDownAmount(CD_STRENGTH_KEY) to grant strength.
			ServiceFactory.SharedFactory.GetTimeService().RegisterCountDown(CD_STRENGTH_KEY, 600, 0); //10分钟发送1体力          
			ServiceFactory.SharedFactory.GetTimeService().RegisterDailyAmountOffSet(MarketCardController.FREE_COIN_CARD_DAILY_SEND_KEY, 1, 8);//1天的8点
			ServiceFactory.SharedFactory.GetTimeService().RegisterCountDown(MarketCardController.FREE_DIAMOND_CARD_DAILY_SEND_KEY, 259200,0);//钻石重新变为免费时间：3天
			ServiceFactory.SharedFactory.GetTimeService().RegisterDailyAmountOffSet(MailService.WATER_DALIY_FREE_KEY, 1, 12);
			ServiceFactory.SharedFactory.GetTimeService().RegisterDailyAmountOffSet(MailService.DIAMOND_DALIY_FREE_KEY, 1, 12);
			ServiceFactory.SharedFactory.GetTimeService().RegisterDailyAmountOffSet(MailService.COIN_DALIY_FREE_KEY, 1, 12);


			ServiceFactory.SharedFactory.GetTimeService().RegisterDailyAmountOffSet(
				SignInService.SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY, 1, 2);//为7日签到押注的增加

			PlayerPrefs.SetInt(TOTAL_FREE_COIN_CARD_KEY,0,false);
			PlayerPrefs.SetInt(TOTAL_FREE_DIAMOND_CARD_KEY,0,false);

			// True marks each first-time draw offer as still available; the matching Use method
			// writes false.
			PlayerPrefs.SetBool (FIRST_COIN_BUY_FIVE_TIME_KEY, true, false);
			PlayerPrefs.SetBool (FIRST_DIAMOND_BUY_FIVE_TIME_KEY, true, false);
			PlayerPrefs.SetBool (FIRST_DIAMOND_BUY_ONCE_KEY, true, false);

			PlayerPrefs.SetString(CardService.ALREADY_HAVE_PLAYER,"1",true);


		}

		// These two daily counters are registered outside the first-run block, each behind its own
		// key check, so they are added even when the block above is skipped.
		if (!PlayerPrefs.HasKey (TimeService.dailyAmountOffSetKey + COST_COIN_PET_COUNT_KEY)) {
			ServiceFactory.SharedFactory.GetTimeService().RegisterDailyAmountOffSet(COST_COIN_PET_COUNT_KEY, 3, 9);
		}
		if (!PlayerPrefs.HasKey (TimeService.dailyAmountOffSetKey + COST_DIAMOND_PET_COUNT_KEY)) {
			ServiceFactory.SharedFactory.GetTimeService().RegisterDailyAmountOffSet(COST_DIAMOND_PET_COUNT_KEY, 3, 9);
		}
		PlayerPrefs.Flush ();
	}

	#region 判断金币五连抽
	/// <summary>
	/// 当第一次金币五连抽的时候 标记下  方便以后读取
	/// </summary>
	public void UseFirstCoinBuyFiveTime ()
	{
		// Marks the coin five-draw first-time offer as used; GetUseFirstCoinBuyFiveTime then
		// returns false.
		PlayerPrefs.SetBool (UserInfoService.FIRST_COIN_BUY_FIVE_TIME_KEY, false, true);
	}

	/// <summary>
	/// 是否使用钻石五连抽
	/// </summary>
	/// <returns><c>true</c> 第一次钻石五连抽<c>false</c> 不是第一次钻石.</returns>
	public bool GetUseFirstDiamondBuyFiveTime ()
	{
		// A missing key is seeded as false, so a save without it reads as the offer already used,
		// not available.
		if (!PlayerPrefs.HasKey (UserInfoService.FIRST_DIAMOND_BUY_FIVE_TIME_KEY)) {
			Debug.LogWarning ("钻石五连抽没KEY");
			PlayerPrefs.SetBool (UserInfoService.FIRST_DIAMOND_BUY_FIVE_TIME_KEY, false, true);
		}
		return PlayerPrefs.GetBool (UserInfoService.FIRST_DIAMOND_BUY_FIVE_TIME_KEY);
	}
	#endregion


	#region 判断钻石五连抽
	/// <summary>
	/// 当第一次钻石五连抽的时候 标记下  方便以后读取
	/// </summary>
	public void UseFirstDiamondBuyFiveTime ()
	{
		PlayerPrefs.SetBool (UserInfoService.FIRST_DIAMOND_BUY_FIVE_TIME_KEY, false, true);
	}

	/// <summary>
	/// 是否使用金币五连抽
	/// </summary>
	/// <returns><c>true</c> 第一次金币五连抽<c>false</c> 不是第一次金币.</returns>
	public bool GetUseFirstCoinBuyFiveTime ()
	{
		if (!PlayerPrefs.HasKey (UserInfoService.FIRST_COIN_BUY_FIVE_TIME_KEY)) {
			
			Debug.LogWarning ("金币五连抽没KEY");
			PlayerPrefs.SetBool (UserInfoService.FIRST_COIN_BUY_FIVE_TIME_KEY, false, true);
		}
		return PlayerPrefs.GetBool (UserInfoService.FIRST_COIN_BUY_FIVE_TIME_KEY);
	}
	#endregion

	#region 钻石单抽
	public void UseFirstDiamondOnce()
	{
		PlayerPrefs.SetBool (UserInfoService.FIRST_DIAMOND_BUY_ONCE_KEY, false, true);
	}
	public bool GetUseFirstDiamondOnce()
	{
		// Same pattern: a missing key makes the single diamond draw offer count as used.
		if (!PlayerPrefs.HasKey (UserInfoService.FIRST_DIAMOND_BUY_ONCE_KEY)) {
			
			Debug.LogWarning ("钻石单抽没KEY");
			PlayerPrefs.SetBool (UserInfoService.FIRST_DIAMOND_BUY_ONCE_KEY, false, true);
		}
		return PlayerPrefs.GetBool (UserInfoService.FIRST_DIAMOND_BUY_ONCE_KEY);
	}
	#endregion
	/// <summary>
	/// 保存音乐
	/// </summary>
	public void SetMusicStutas (int key)
	{
		PlayerPrefs.SetInt ("AUDIOMUSIC", key, false);
	}

	/// <summary>
	/// 保存音效
	/// </summary>
	public void SetAudioStutas (int key)
	{
		PlayerPrefs.SetInt ("AUDIO", key, false);
	}

	public int GetMusicStutas ()
	{
		return PlayerPrefs.GetInt ("AUDIOMUSIC");
	}

	public int GetAudioStutas ()
	{
		return PlayerPrefs.GetInt ("AUDIO");
	}

	/// <summary>
	/// 保存槽位状态到硬盘上
	/// </summary>
	void SaveSlotsData () {
		// LitJson writes an array such as [true,false,false], which RefreshSlots reads back by
		// index.
		string str = JsonMapper.ToJson (slotsLocked);
		PlayerPrefs.SetString(SLOT_KEY, str, true);
    }

	/// <summary>
	/// 从存档刷新槽位上锁情况
	/// </summary>
	public void RefreshSlots()
	{
		// A save without slot data gets slot 0 locked and slots 1 and 2 unlocked, written at once
		// so the parse below has data.
		if (!PlayerPrefs.HasKey (SLOT_KEY)) {
			slotsLocked = new [] { true, false, false };
			SaveSlotsData();
		}

		string jsonStr = PlayerPrefs.GetString (SLOT_KEY);
		JsonData jsonData = JsonMapper.ToObject (jsonStr);
		// Allocates only when nothing is loaded yet; exactly three entries are read, so the stored
		// JSON must hold at least three values.
		if (slotsLocked == null) {
			slotsLocked = new bool[3];
		}
		for (int i = 0; i < 3; i++) {
			bool locked = bool.Parse (jsonData [i].ToString ());
			slotsLocked [i] = locked;
		}
	}

	/// <summary>
	/// 是否第几个槽位上锁
	/// </summary>
	/// <returns><c>true</c>, if Slot was locked, <c>false</c> otherwise.</returns>
	/// <param name="slotId">Slot identifier.</param>
	public bool IsSlotLocked(int slotId)
	{
		// Loads lazily on first use; slotId must be 0 to 2.
		if (slotsLocked == null) {
			RefreshSlots ();
		}
		return slotsLocked [slotId];
	}

	/// <summary>
	/// 设置槽位
	/// </summary>
	/// <param name="slotId">Slot identifier.</param>
	/// <param name="locked">If set to <c>true</c> slot locked.</param>
	public void SetSlotLocked(int slotId, bool locked)
	{

		// Expects slotsLocked to be loaded already through IsSlotLocked or RefreshSlots; each
		// change rewrites the whole array to PlayerPrefs.
		slotsLocked [slotId] = locked;
		SaveSlotsData ();
	}


	/// <summary>
	/// 查看主线任务开启面板过
	/// </summary>
	public bool IsPlayMainTaskPanle (int taskId)
	{
		bool isPlay = false;

		// Presence alone decides: SetMainTaskPanle writes "ok" under the prefix plus the id, for
		// example MAIN_TAST_FINISH_PANLE3 for task 3.
		if (!PlayerPrefs.HasKey (MAIN_TAST_FINISH_PANLE + taskId)) {
			isPlay = false;
		} else {
			isPlay = true;
		}
		return isPlay;
	}

	/// <summary>
	/// 记录主线任务开启面板过
	/// </summary>
	public void SetMainTaskPanle (int taskId)
	{
		PlayerPrefs.SetString (MAIN_TAST_FINISH_PANLE + taskId, "ok", true);
	}


	/// <summary>
	/// 获得新手引导左边
	/// </summary>

	public bool GetXiangIntroLeft ()
	{
		return PlayerPrefs.GetBool (XIANG_INTRO_LEFT);
	}

	/// <summary>
	/// 获得新手引导右边
	/// </summary>

	public bool GetXiangIntroRight ()
	{
		return PlayerPrefs.GetBool (XIANG_INTRO_RIGHT);
	}


	/// <summary>
	/// 记录第一次新手引导左边写成了true
	/// </summary>
	public void UseXiangIntroLeft ()
	{
		PlayerPrefs.SetBool (UserInfoService.XIANG_INTRO_LEFT, true, true);
	}

	/// <summary>
	/// 记录第一次新手引导右边写成了true
	/// </summary>
	public void UseXiangIntroRight ()
	{
		PlayerPrefs.SetBool (UserInfoService.XIANG_INTRO_RIGHT, true, true);
	}



	public int GetCoinCount ()
	{
		// Seeds 0 on first read so later additions start from a stored value.
		if (!PlayerPrefs.HasKey (TOTAL_COIN_KEY)) {
			PlayerPrefs.SetInt(TOTAL_COIN_KEY, 0, true);
		}
		int totalCoin = PlayerPrefs.GetInt(TOTAL_COIN_KEY);
		return totalCoin;
	}

	/// <summary>
	/// 增加金币，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddCoinCount (int delta)
	{
		// The sum is written as is, so callers check the balance first: 40 with delta -50 stores
		// -10.
		Debug.LogError ("delta   "+delta);
		int totalCoin = PlayerPrefs.GetInt(TOTAL_COIN_KEY);
		PlayerPrefs.SetInt (TOTAL_COIN_KEY, totalCoin + delta, true);
	}


	public int GetDiamondCount ()
	{
		// The spendable total is the local count plus the real count; 30 local and 20 real give
		// 50.
		int totalDiamond = GetLocalDiamondCount () + GetRealDiamondCount ();
		return totalDiamond;
	}

	public int GetLocalDiamondCount ()
	{
		if (!PlayerPrefs.HasKey (TOTAL_DIAMOND_KEY)) {
			PlayerPrefs.SetInt(TOTAL_DIAMOND_KEY, 0, true);
		}
		int totalDiamond = PlayerPrefs.GetInt(TOTAL_DIAMOND_KEY);

		return totalDiamond;
	}

	public int GetRealDiamondCount ()
	{
		if (!PlayerPrefs.HasKey (TOTAL_DIAMOND_REAL_KEY)) {
			PlayerPrefs.SetInt(TOTAL_DIAMOND_REAL_KEY, 0, true);
		}
		int totalRealDiamond = PlayerPrefs.GetInt(TOTAL_DIAMOND_REAL_KEY);

		return totalRealDiamond;
	}


	/// <summary>
	/// 增加钻石，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddDiamondCount (int delta)
	{

		// Zero or negative deltas are spends handed to GaltaLorService.galtaLorService rather than
		// applied here; buttons are frozen and a loading panel is shown while that runs.
		if (delta <= 0) {
			MyButton.isFreeze = true;
			int refreshLocalDiamond = GetLocalDiamondCount ();
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_LOADING_JUHUA_PANEL_SHOW);
			// If local diamonds cover the cost, the negative delta is passed on whole; otherwise
			// all local diamonds are used and the rest comes from real ones. With 30 local and
			// delta -50, real 20 and local 30 are passed.
			if (refreshLocalDiamond >= Mathf.Abs (delta)) {
				//非整钻 不需要跑那个计算金额的方法
				Debug.LogError ("to spend local diamond");
				GaltaLorService.galtaLorService.GoToCheckAndSpeedUserMoney (delta);
			} else {
				//非整钻  需要计算 bilng
				Debug.LogError ("to spend real diamond");
				Debug.LogError ("需要减去真钻石===" + (Mathf.Abs (delta) - refreshLocalDiamond) + "      和需要减去假钻石==="+ refreshLocalDiamond);
				GaltaLorService.galtaLorService.GoToUpdateUserMoney (Mathf.Abs (delta) - refreshLocalDiamond, refreshLocalDiamond);
			}
		} else {

			// Positive deltas go to the local count only.
			AddLocalDiamondCount (delta);
		}
	}

	/// <summary>
	/// 设置真钻石
	/// </summary>
	/// <param name="realDiamondCount">Real diamond count.</param>
	public void SetRealDiamondCount (int realDiamondCount)
	{
		// Overwrites the real count with the given value instead of adding to it.
		PlayerPrefs.SetInt (TOTAL_DIAMOND_REAL_KEY, realDiamondCount, true);
	}

	/// <summary>
	/// 增加假钻石，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddLocalDiamondCount (int delta)
	{
		//增加减少钻石
		int totalCoin = GetLocalDiamondCount ();
		// Reads through GetLocalDiamondCount so a missing key is seeded before the addition.
		PlayerPrefs.SetInt (TOTAL_DIAMOND_KEY, totalCoin + delta, true);
	}

	/// <summary>
	/// 增加真钻石，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddRealDiamondCount (int delta)
	{
		//增加减少钻石
		int realDiamond = GetRealDiamondCount ();
		PlayerPrefs.SetInt (TOTAL_DIAMOND_REAL_KEY, realDiamond + delta, true);
	}

	public int GetEventCoinCount ()
	{
		if (!PlayerPrefs.HasKey (TOTAL_EVENT_COIN_KEY)) {
			PlayerPrefs.SetInt (TOTAL_EVENT_COIN_KEY, 0, true);
		}
		int totalEventCoin = PlayerPrefs.GetInt (TOTAL_EVENT_COIN_KEY);

		return totalEventCoin;
	}

	/// <summary>
	/// 增加活动货币，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddEventCoinCount (int delta)
	{
		//增加减少活动币
		int totalEventCoin = PlayerPrefs.GetInt (TOTAL_EVENT_COIN_KEY);
		// Stores the previous value plus delta; GetEventCoinCount seeds the key with 0 when it is
		// absent.
		PlayerPrefs.SetInt (TOTAL_EVENT_COIN_KEY, totalEventCoin + delta, true);
		Debug.Log("totalEventCoin="+TOTAL_EVENT_COIN_KEY);
	}




	/// <summary>
	/// 获取特定工具数量.
	/// </summary>
	/// <returns>The tool count.</returns>
	/// <param name="toolId">Tool identifier.</param>
	public int GetToolCount (int toolId)
	{
		int toolCount = PlayerPrefs.GetInt (TOTAL_TOOL_KEY + toolId);

		return toolCount;
	}


	/// <summary>
	/// Adds the tool count.
	/// </summary>
	/// <param name="toolId">Tool identifier.</param>
	/// <param name="delta">Delta.</param>
	public void AddToolCount (int toolId, int delta)
	{
		// Writes the sum as given, so a negative delta lowers the count with no floor.
		int toolCount = PlayerPrefs.GetInt(TOTAL_TOOL_KEY + toolId);
		PlayerPrefs.SetInt(TOTAL_TOOL_KEY+toolId, toolCount + delta,true);	
		Debug.Log("totalTool="+TOTAL_TOOL_KEY);

	}

	#region 体力
	/// <summary>
	///  获取体力总数 
	/// </summary>
	/// <returns>The strength count.</returns>
	public int GetStrengthCount ()
	{
		// Ensures the default exists before reading.
		CheckAndInitializeStrength ();
		int totalStrength = PlayerPrefs.GetInt (TOTAL_STRENGTH_KEY);
		return totalStrength;
	}

	/// <summary>
	/// 增加体力，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	/// <param name="type">If set to <c>true</c> type.</param>
	public void AddStrengthCount (int delta, bool type)
	{
		// Seeds the default first so the first change builds on 15; delta -1 then stores 14.
		CheckAndInitializeStrength ();
		//增加减少体力
		int totalStrength = PlayerPrefs.GetInt (TOTAL_STRENGTH_KEY);
		PlayerPrefs.SetInt (TOTAL_STRENGTH_KEY, totalStrength + delta, type);
	}

	/// <summary>
	/// 检测和初始化体力有没缓存
	/// </summary>
	private void CheckAndInitializeStrength ()
	{
		if (!PlayerPrefs.HasKey (TOTAL_STRENGTH_KEY)) {
			// A new save starts with 15 strength.
			PlayerPrefs.SetInt(TOTAL_STRENGTH_KEY, 15, true);
		}
	}

	/// <summary>
	/// 返回体力恢复时间，单位秒
	/// </summary>
	/// <returns>The strength recovery seconds.</returns>
	public int GetStrengthRecoverySeconds ()
	{
		// Seconds per strength point; PulseRecordLoop uses it to show the wait while strength is
		// below 5.
		return 300;
	}
		
	/// <summary>
	/// 获取体力cd
	/// </summary>
	/// <returns>The last strength cool down.</returns>
	public string GetLastStrengthCoolDown ()
	{
		string strengthTime = PlayerPrefs.GetString(CD_STRENGTH_KEY);;
		return strengthTime;
	}

	#endregion

	#region 免费宠物金币
	/// <summary>
	/// 增加免费普通宠物次数，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddFreeCoinPetCount (int delta, bool type)
	{
		// The type flag is forwarded to PlayerPrefs.SetInt unchanged.
		int totalFreeCoinPet = PlayerPrefs.GetInt (TOTAL_FREE_COIN_PET_KEY);
		PlayerPrefs.SetInt (TOTAL_FREE_COIN_PET_KEY, totalFreeCoinPet + delta, type);
	}
	/// <summary>
	/// 增加免费图书宠物次数，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddFreeDiamondPetCount (int delta, bool type)
	{
		int totalFreeDiamondPet = PlayerPrefs.GetInt (TOTAL_FREE_DIAMOND_PET_KEY);
		PlayerPrefs.SetInt (TOTAL_FREE_DIAMOND_PET_KEY, totalFreeDiamondPet + delta, type);
	}
	/// <summary>
	/// 增加普通宠物(金币道具)次数，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddCostCoinPetCount(int delta)
	{
		int totalCostCoinPet = PlayerPrefs.GetInt (TOTAL_COST_COIN_PET_KEY);
		PlayerPrefs.SetInt (TOTAL_COST_COIN_PET_KEY, totalCostCoinPet + delta, false);
	}
	/// <summary>
	/// 增加图书宠物(金币道具)次数，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddCostDiamondPetCount(int delta)
	{
		int totalCostDiamondPet = PlayerPrefs.GetInt (TOTAL_COST_DIAMOND_PET_KEY);
		PlayerPrefs.SetInt (TOTAL_COST_DIAMOND_PET_KEY, totalCostDiamondPet + delta, false);
	}


	/// <summary>
	/// 减少免费普通宠物次数
	/// </summary>
	public void ReduceFreeCoinPetCount ()
	{
		int totalFreeCoinPet = PlayerPrefs.GetInt (TOTAL_FREE_COIN_PET_KEY);

		// Does nothing at 0 or below. On the step from 1 to 0, the displayed cooldown jumps to the
		// full 86400 seconds so it is right before the next pulse recomputes it.
		if (totalFreeCoinPet < 1) {
			return;
		}

		if (totalFreeCoinPet == 1) {
			currentCDFreeCoinPetTime = GetFreeCoinPetTotalRecoverySeconds ();
		}

		Debug.Log(totalFreeCoinPet+"miaomiaomiaomiaomiaomiaomiao");
		AddFreeCoinPetCount (-1, true);
	}
	/// <summary>
	/// 减少免费图书宠物次数
	/// </summary>
	public void ReduceFreeDiamondPetCount ()
	{
		int totalFreeDiamondPet = PlayerPrefs.GetInt (TOTAL_FREE_DIAMOND_PET_KEY);

		if (totalFreeDiamondPet < 1) {
			return;
		}

		// On the step from 1 to 0, the diamond pet cooldown starts at the full 259200 seconds.
		if (totalFreeDiamondPet == 1) {
			currentCDFreeDiamondPetTime = GetFreeDiamondPetTotalRecoverySeconds ();
		}

		AddFreeDiamondPetCount (-1, true);
	}
	/// <summary>
	/// 减少普通宠物(金币道具)次数
	/// </summary>
	public void ReduceCostCoinPetCount ()
	{
		int totalCostCoinPet = PlayerPrefs.GetInt (TOTAL_COST_COIN_PET_KEY);

		// Stops at 0; the daily refill in PulseRecordLoop restores the count to 3.
		if (totalCostCoinPet < 1) {
			return;
		}
		AddCostCoinPetCount (-1);
	}
	/// <summary>
	/// 减少图书宠物(金币道具)次数
	/// </summary>
	public void ReduceCostDiamondPetCount ()
	{
		int totalCostDiamondPet = PlayerPrefs.GetInt (TOTAL_COST_DIAMOND_PET_KEY);

		if (totalCostDiamondPet < 1) {
			return;
		}
		AddCostDiamondPetCount (-1);
	}

	/// <summary>
	/// 获取免费普通宠物总数
	/// </summary>
	public int GetFreeCoinPetCount ()
	{
		int totalFreeCoinPet = PlayerPrefs.GetInt (TOTAL_FREE_COIN_PET_KEY);

		return totalFreeCoinPet;
	}
	/// <summary>
	/// 获取免费图书宠物总数
	/// </summary>
	public int GetFreeDiamondPetCount ()
	{
		int totalFreeDiamondPet = PlayerPrefs.GetInt (TOTAL_FREE_DIAMOND_PET_KEY);

		return totalFreeDiamondPet;
	}
	/// <summary>
	/// 获取普通宠物(金币道具)总数
	/// </summary>
	public int GetCostCoinPetCount ()
	{
		int totalCostCoinPet = PlayerPrefs.GetInt (TOTAL_COST_COIN_PET_KEY);

		return totalCostCoinPet;
	}
	/// <summary>
	/// 获取图书宠物(金币道具)总数
	/// </summary>
	public int GetCostDiamondPetCount ()
	{
		int totalCostDiamondPet = PlayerPrefs.GetInt (TOTAL_COST_DIAMOND_PET_KEY);

		return totalCostDiamondPet;
	}


	/// <summary>
	/// 获取普通宠物cd
	/// </summary>
	private string GetLastFreeCoinPetCoolDown ()
	{
		// Returns the stamp as text; PulseRecordLoop parses it with Convert.ToDateTime, which uses
		// the current culture like the ToString that wrote it.
		string freeCoinPetTime = PlayerPrefs.GetString (CD_FREE_COIN_PET_KEY);
		return freeCoinPetTime;

	}
	/// <summary>
	/// 获取图书宠物cd
	/// </summary>
	private string GetLastFreeDiamondPetCoolDown ()
	{
		string freeDiamondPetTime = PlayerPrefs.GetString (CD_FREE_DIAMOND_PET_KEY);

		return freeDiamondPetTime;
	}
	/// <summary>
	/// 获取普通宠物(金币道具)cd
	/// </summary>
	private string GetLastCostCoinPetCoolDown ()
	{
		string costCoinPetTime = PlayerPrefs.GetString (CD_COST_COIN_PET_KEY);

		return costCoinPetTime;
	}
	/// <summary>
	/// 获取图书宠物(金币道具)cd
	/// </summary>
	private string GetLastCostDiamondPetCoolDown ()
	{
		string costDiamondPetTime = PlayerPrefs.GetString (CD_COST_DIAMOND_PET_KEY);

		return costDiamondPetTime;
	}
	/// <summary>
	/// 返回免费普通宠物恢复时间，单位秒
	/// </summary>
	public int GetFreeCoinPetTotalRecoverySeconds ()
	{
		// One day in seconds; the pulse subtracts the time elapsed since the stamp from this.
		return 86400;
	}
	/// <summary>
	/// 返回免费图书宠物恢复时间，单位秒
	/// </summary>
	public int GetFreeDiamondPetTotalRecoverySeconds ()
	{
		// Three days in seconds.
		return 259200;
	}
		
	/// <summary>
	/// 返回购买宠物金币价格
	/// </summary>
	public int GetCostCoinPetPrice ()
	{
		// Filled from the fifth price row.
		return buyPetCoinPrice;
	}
	/// <summary>
	/// 返回购买宠物钻石价格
	/// </summary>
	public int GetCostDiamondPetPrice ()
	{
		// Filled from the sixth price row.
		return buyPetDiamondPrice;
	}

	/// <summary>
	/// 返回当前图书宠物CD
	/// </summary>
	public int GetCurrentFreeDiamondPetCooldown ()
	{
		return currentCDFreeDiamondPetTime;
	}
	/// <summary>
	/// 返回当前普通宠物CD
	/// </summary>
	public int GetCurrentFreeCoinPetCooldown ()
	{
		return currentCDFreeCoinPetTime;
	}

	/// <summary>
	/// 设置CD的时间点
	/// </summary>
	public void SetCooldown(string TimeType, string time)
	{
		// Stores any string under any key; the pulse writes UnbiasedTime.Instance.Now() as text so
		// Convert.ToDateTime can read it back.
		PlayerPrefs.SetString(TimeType, time, false);
	}
	//  === 卡牌   === //

	/// <summary>
	/// 增加免费金币卡牌次数，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddFreeCoinCardCount (int delta, bool type)
	{
		int totalFreeCoinCard = PlayerPrefs.GetInt (TOTAL_FREE_COIN_CARD_KEY);
		PlayerPrefs.SetInt (TOTAL_FREE_COIN_CARD_KEY, totalFreeCoinCard + delta, type);
	}
	/// <summary>
	/// 增加免费钻石卡牌次数，负数为减
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddFreeDiamondCardCount (int delta, bool type)
	{
		int totalFreeDiamondCard = PlayerPrefs.GetInt (TOTAL_FREE_DIAMOND_CARD_KEY);
		PlayerPrefs.SetInt (TOTAL_FREE_DIAMOND_CARD_KEY, totalFreeDiamondCard + delta, type);
	}

	/// <summary>
	/// 获取免费是否卡牌次数
	/// </summary>
	public int GetFreeCoinCardCount ()
	{
		int totalFreeCoinCard = PlayerPrefs.GetInt (TOTAL_FREE_COIN_CARD_KEY);

		return totalFreeCoinCard;
	}

	public int GetFreeDiamondCardCount ()
	{
		int totalFreeDiamondCard = PlayerPrefs.GetInt (TOTAL_FREE_DIAMOND_CARD_KEY);

		return totalFreeDiamondCard;
	}

	/// <summary>
	/// 获取金币单抽价格
	/// </summary>
    public int GetCostCoinCardPrice()
    {
        // Filled from the first price row.
        return buyCardCoinOncePrice;
    }

	/// <summary>
	/// 获取钻石单抽价格
	/// </summary>
    public int GetCostDiamondCardPrice()
    {
        // Filled from the second price row.
        return buyCardDiamondOncePrice;
    }

	/// <summary>
	/// 获取金币五连抽价格
	/// </summary>
    public int GetTenTimesCostCoinCardPrice()
    {
        // Returns the third price row, the coin five-draw price, whatever the method name says.
        return buyCardCoinFivePrice;
    }
	/// <summary>
	/// 获取钻石五连抽价格
	/// </summary>
    public int GetTenTimesCostDiamondCardPrice()
    {
        // Returns the fourth price row, the diamond five-draw price.
        return buyCardDiamondFivePrice;
    }

	/// <summary>
	/// 获取小球
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void AddChallengeBallCount (int delta)
	{
		// Adds with no cap or floor.
		int totalChallengeBall = PlayerPrefs.GetInt (TOTAL_CHALLANGE_BALL_KEY);
		PlayerPrefs.SetInt(TOTAL_CHALLANGE_BALL_KEY, totalChallengeBall + delta, true);
	}
	/// <summary>
	/// 减少小球
	/// </summary>
	public void ReduceChallengeBallCount()
	{
		int totalChallengeBall = PlayerPrefs.GetInt (TOTAL_CHALLANGE_BALL_KEY);
		// At 0 nothing happens; at 1 the displayed cooldown is set to the full 600 seconds before
		// the count drops to 0.
		if (totalChallengeBall < 1)
		{
			return;
		}
		if(totalChallengeBall == 1)
		{
			currentCDChallangeBallTime = GetChallangeBallRecoverySeconds();
		}

		AddChallengeBallCount(-1);
	}

	/// <summary>
	/// 使用道具之后 直接写入 不走累加
	/// </summary>
	/// <param name="count">Count.</param>
	public void SetChallangeBallCount(int count)
	{
		// Overwrites the count instead of adding to it.
		PlayerPrefs.SetInt(TOTAL_CHALLANGE_BALL_KEY,count,false);
	}

	/// <summary>
	/// 获取小球总数
	/// </summary>
	public int GetChallangeBallCount()
	{
		int totalChallengeBall = PlayerPrefs.GetInt (TOTAL_CHALLANGE_BALL_KEY);
		return totalChallengeBall;
	}
	/// <summary>
	/// 获取小球CD时间
	/// </summary>
	/// <returns>The last challange ball cool down.</returns>
	public string GetLastChallangeBallCoolDown()
	{
		string challangeBallTime = PlayerPrefs.GetString(CD_CHALLANGE_BALL_KEY);
		return challangeBallTime;
	}
	/// <summary>
	/// 设置小球CD时间
	/// </summary>
	public void SetLastChallangeBallCoolDown(string cd)
	{
		// Stamps are stored as text; CheckFirstRun sets this one to now on a fresh save.
		PlayerPrefs.SetString(CD_CHALLANGE_BALL_KEY, cd, false);
	}


	/// <summary>
	/// 获取小球恢复进度
	/// </summary>
	public float GetChallangeBallRate()
	{
		// Written on each pulse tick as the seconds since the stamp divided by 600.
		float challangeBallRate = PlayerPrefs.GetFloat(RATE_CHALLANGE_BALL_KEY);
		return challangeBallRate;
	}
	/// <summary>
	/// 设置小球恢复进度
	/// </summary>
	public void SetChallangeBallRate(float rateData)
	{
		PlayerPrefs.SetFloat(RATE_CHALLANGE_BALL_KEY, rateData, false);
	}
	/// <summary>
	/// 增加小球恢复进度
	/// </summary>
	public void AddChallangeBallRate(float delta)
	{
		float challangebBallRate = PlayerPrefs.GetFloat(RATE_CHALLANGE_BALL_KEY);
		// Adds to the stored progress; the pulse overwrites it with a recomputed value on its next
		// tick.
		PlayerPrefs.SetFloat(RATE_CHALLANGE_BALL_KEY, challangebBallRate + delta, true);
	}
	/// <summary>
	/// 返回小球恢复时间，单位秒
	/// </summary>
	public int GetChallangeBallRecoverySeconds()
	{
		// Ten minutes in seconds; also the divisor for the ball progress rate.
		return 600;
	}
	/// <summary>
	/// 返回当前小球CD
	/// </summary>
	public int GetCurrentChallangeBallCooldown()
	{
		return currentCDChallangeBallTime;
	}
	#endregion


	/// <summary>
	/// 载入时间 KEY
	/// </summary>
	/// <returns>The time.</returns>
	public string LoadTime ()
	{
		// The first call stores now, and every later call returns that same first string; nothing
		// in this class updates TIME_KEY afterwards.
		if (!PlayerPrefs.HasKey (TIME_KEY)) {
			PlayerPrefs.SetString(TIME_KEY, UnbiasedTime.Instance.Now().ToString(),true);
		}
		string nowDataTime =PlayerPrefs.GetString(TIME_KEY);

		return nowDataTime;
	}




	/// <summary>
	/// 停止脉冲
	/// </summary>
	public void StopPulse ()
	{
		Debug.Log ("stop pulse");
		StopCoroutine ("PulseRecordLoop");
		StopCoroutine (PulseRecordLoop ());
	}

	/// <summary>
	/// 每秒保存数据 并刷新CD时间
	/// </summary>
	/// <returns>The record loop.</returns>
	IEnumerator PulseRecordLoop ()
	{
		// Runs until stopped by name; each pass waits one second of scaled game time, so with
		// Time.timeScale at 0 it stops ticking.
		while (true) {
			yield return  new WaitForSeconds (1);
			// All bookkeeping below happens only when Player.sharedPlayer() returns null;
			// otherwise the whole tick is skipped, flush included.
			if (Player.sharedPlayer () == null) {
				pulseCount++;
				// Flushes on every tenth processed tick.
				if (pulseCount % 10 == 0) {
					PlayerPrefs.Flush ();
				}
				// While draws remain, the stamps are pushed to now on each tick, so once a count
				// falls to 0 the last stamp marks when its cooldown began.
				if(GetFreeCoinPetCount() > 0)
				{
					SetCooldown(CD_FREE_COIN_PET_KEY, UnbiasedTime.Instance.Now().ToString());
				}
				if(GetFreeDiamondPetCount() > 0)
				{
					SetCooldown(CD_FREE_DIAMOND_PET_KEY, UnbiasedTime.Instance.Now().ToString());
				}
				// Strength above 5 keeps refreshing its stamp; at exactly 5 the stamp is left
				// alone and no countdown is computed.
				if(GetStrengthCount() > 5)
				{
					SetCooldown(CD_STRENGTH_KEY, UnbiasedTime.Instance.Now().ToString());
				}

				// Each gap is taken with Duration(), so a stamp in the future counts the same as
				// one equally far in the past.
				NowDateTime = UnbiasedTime.Instance.Now ();
				NowDateTimets = new TimeSpan (NowDateTime.Ticks);

				DTfreeCoinPetCD = Convert.ToDateTime (GetLastFreeCoinPetCoolDown ());
				freeCoinPetCDts = new TimeSpan (DTfreeCoinPetCD.Ticks);
				freeCoinPetTimeSpan = freeCoinPetCDts.Subtract (NowDateTimets).Duration ();

				DTfreeDiamondPetCD = Convert.ToDateTime (GetLastFreeDiamondPetCoolDown ());
				freeDiamondPetCDts = new TimeSpan (DTfreeDiamondPetCD.Ticks);
				freeDiamondPetTimeSpan = freeDiamondPetCDts.Subtract (NowDateTimets).Duration ();

				DTcostCoinPetCD = Convert.ToDateTime (GetLastCostCoinPetCoolDown ());
				costCoinPetCDts = new TimeSpan (DTcostCoinPetCD.Ticks);
				costCoinPetTimeSpan = costCoinPetCDts.Subtract (NowDateTimets).Duration ();

				DTcostDiamondPetCD = Convert.ToDateTime (GetLastCostDiamondPetCoolDown ());
				costDiamondPetCDts = new TimeSpan (DTcostDiamondPetCD.Ticks);
				costDiamondPetTimeSpan = costDiamondPetCDts.Subtract (NowDateTimets).Duration ();

				DTChallangeBallCD = Convert.ToDateTime(GetLastChallangeBallCoolDown());
				challangeBalCDts = new TimeSpan(DTChallangeBallCD.Ticks);
				challangeBallTimeSpan = challangeBalCDts.Subtract(NowDateTimets).Duration();

				DTStrengthCD = Convert.ToDateTime(GetLastStrengthCoolDown());
				strengthCDts = new TimeSpan(DTStrengthCD.Ticks);
				strengthTimeSpan = strengthCDts.Subtract(NowDateTimets).Duration();

				// Remaining time is the full length minus the elapsed time, clamped at 0; a free
				// coin pet stamped 3600 seconds ago gives 86400 - 3600 = 82800.
				if (GetFreeCoinPetCount() < 1) {

					currentCDFreeCoinPetTime = GetFreeCoinPetTotalRecoverySeconds ();
					currentCDFreeCoinPetTime -= (int)freeCoinPetTimeSpan.TotalSeconds;

					if (currentCDFreeCoinPetTime < 0) {
						currentCDFreeCoinPetTime = 0;
					}
				}
				if (GetFreeDiamondPetCount() < 1) {

					currentCDFreeDiamondPetTime = GetFreeDiamondPetTotalRecoverySeconds ();
					currentCDFreeDiamondPetTime -= (int)freeDiamondPetTimeSpan.TotalSeconds;

					if (currentCDFreeDiamondPetTime < 0) {
						currentCDFreeDiamondPetTime = 0;
					}
				}
				// Below 5 strength, the wait is 300 minus the seconds since the stamp, clamped at
				// 0.
				if (GetStrengthCount() < 5) {
					currentCDStrengthTime = GetStrengthRecoverySeconds () - (int)strengthTimeSpan.TotalSeconds;
					if (currentCDStrengthTime < 0) {
						currentCDStrengthTime = 0;
					}
				}
					
					// Progress is the seconds since the ball stamp over 600 and is not capped: 300
					// seconds gives 0.5 and 900 gives 1.5.
					float rate = (float)challangeBallTimeSpan.TotalSeconds/GetChallangeBallRecoverySeconds();
					SetChallangeBallRate(rate);

					// Once the clamp reaches 0 with no draws left, one free draw is granted; the
					// next tick then stamps again because the count is positive.
					if (currentCDFreeCoinPetTime <= 0 && GetFreeCoinPetCount() <= 0) {
						AddFreeCoinPetCount (1, false);
					}
					if (currentCDFreeDiamondPetTime <= 0 && GetFreeDiamondPetCount() <= 0) {
						AddFreeDiamondPetCount (1, false);
					}

					// After a day has passed since the stamp, the paid draw count is topped back
					// up to 3 and the stamp is moved to 9:30 AM of the current date, in the current
					// culture's form, so the next refill waits for the next day past that time.
					if (costCoinPetTimeSpan.TotalDays >= 1) {
						AddCostCoinPetCount (3 - GetCostCoinPetCount ());
						SetCooldown (CD_COST_COIN_PET_KEY, UnbiasedTime.Instance.Now ().Date.AddHours (9).AddMinutes (30).ToString ());
					}
					if (costDiamondPetTimeSpan.TotalDays >= 1) {
						AddCostDiamondPetCount (3 - GetCostDiamondPetCount ());
						SetCooldown (CD_COST_DIAMOND_PET_KEY, UnbiasedTime.Instance.Now ().Date.AddHours (9).AddMinutes (30).ToString ());
					}

					// Strength from the time service countdown is capped so the total reaches at
					// most 5: with strength 3 and 4 pending, only 2 are added. The countdown is
					// then reset and the stamina display refreshed.
					int waterCount = ServiceFactory.SharedFactory.GetTimeService ().GetCountDownAmount (CD_STRENGTH_KEY);
					if (waterCount >= 1 && GetStrengthCount() < 5) {
						if(waterCount + GetStrengthCount() >= 5)
						{
							waterCount = 5 - GetStrengthCount();
						}
						AddStrengthCount (waterCount, false);
						ServiceFactory.SharedFactory.GetTimeService ().ResetCountDown (CD_STRENGTH_KEY);
						NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_STAMINA_COUNT,null);
					}
					// Sent on every processed tick so time displays can redraw.
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TIME);

				}
			}
	}

	void Update ()
	{

	}


	/// <summary>
	/// 得到最大的分
	/// </summary>
	/// <returns>The score.</returns>
	public int GetMaxScore (int eventId)
	{
		// Each event id has its own key, seeded to 0 on first read.
		if (!PlayerPrefs.HasKey (MAX_SCORE_KEY + eventId)) {
			PlayerPrefs.SetInt(MAX_SCORE_KEY + eventId, 0, true);
		}
		return PlayerPrefs.GetInt(MAX_SCORE_KEY + eventId);
	}

	/// <summary>
	/// 设置最大的分存
	/// </summary>
	public void SetMaxScore (int score, int eventId)
	{
		// Only higher scores are stored: with 120 saved, 100 is ignored and 150 replaces it.
		if (GetMaxScore (eventId) >= score) {
			return;
		}
		PlayerPrefs.SetInt (MAX_SCORE_KEY + eventId, score, true);
	}

	/// <summary>
	/// 得到最后的分数
	/// </summary>
	/// <returns>The latest score.</returns>
	public int GetLatestScore ()
	{
		return PlayerPrefs.GetInt (LATEST_SCORE_KEY);
	}

	/// <summary>
	/// 设置最后分数
	/// </summary>
	public void SetLatestScore (int score)
	{
		// SharedUserInfoService resets this to 0 when it builds the instance.
		PlayerPrefs.SetInt (LATEST_SCORE_KEY, score, false);
	}

	/// <summary>
	/// 最后分数存储金币获得
	/// </summary>
	/// <returns>The latest coin gain.</returns>
	public int GetLatestCoinGain ()
	{
		return PlayerPrefs.GetInt (LATEST_COIN_GAIN_KEY);
	}

	/// <summary>
	/// 设置最后金币获得
	/// </summary>
	public void SetLatestCoinGain (int coinGain)
	{
		PlayerPrefs.SetInt (LATEST_COIN_GAIN_KEY, coinGain, false);
	}


	/// <summary>
	/// 返回最后分数的距离
	/// </summary>
	/// <returns>The latest dist.</returns>
	public int GetLatestDist ()
	{
		return PlayerPrefs.GetInt (LATEST_DIST_KEY);
	}

	/// <summary>
	/// 设置最后分数的距离
	/// </summary>
	public void SetLatestDist (int dist)
	{
		PlayerPrefs.SetInt (LATEST_DIST_KEY, dist, true);
	}

	public float GetLatestInGameScoreMultiplier ()
	{
		return PlayerPrefs.GetFloat (LATEST_SCORE_MULTIPLIER_KEY);
	}

	public void SetLatestInGameScoreMultiplier (float scoreMultiplier)
	{
		PlayerPrefs.SetFloat (LATEST_SCORE_MULTIPLIER_KEY, scoreMultiplier, false);
	}

	/// <summary>
	/// 最后信息 golden
	/// </summary>
	/// <returns>The last game gain cion.</returns>
	public int GetLastGameGainCion ()
	{
		// Returns the same value as GetLatestCoinGain.
		int coingain = GetLatestCoinGain ();

		return coingain;
	}

	/// <summary>
	/// 获得基础加成
	/// </summary>
	/// <returns>The base score multiplier.</returns>
	public float GetBaseScoreMultiplier (bool isDetailPage = false)
	{
		// Gathers the equipped tail, the pet, the badge level, the team lineup and pre-game skill
		// bonuses from their services; the sum at the end combines them.
		Tail usedTail = ServiceFactory.SharedFactory.GetTailService ().GetUsedTail ();
		Pet usedPet = ServiceFactory.SharedFactory.GetPetDataService ().GetUsedPet ();
		int currentBadgeLevel = ServiceFactory.SharedFactory.GetBadgeService ().GetBadgeLevel ();
		bool isEventBonus = false;
		EventInfo eventInfo;
		float tailMultiplier = 0f;
		float petMultiplier = 0f;
		float badgeMultiplier = 0f;
		float deltaMultiplier = 0f;
		float skillMultiplier = 1f;
		// The badge bonus counts only from level 1 up.
		if (currentBadgeLevel > 0) {
			badgeMultiplier = ServiceFactory.SharedFactory.GetBadgeService ().GetBadgeScoreMultiple (currentBadgeLevel);
		}
		float teamUpMultiplier = ServiceFactory.SharedFactory.GetLineUpService().GetTeamScoreMultiplier(isDetailPage);
		// Event bonuses apply in event mode, or whenever the detail page asks, using the info of
		// the last running event.
		if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.EVENT_MODE || isDetailPage) {
			isEventBonus = true;
			int eventId = ServiceFactory.SharedFactory.GetEventLocalService ().ReadLastUnderwayEventId ();
			eventInfo = ServiceFactory.SharedFactory.GetEventLocalService ().GetAssignEventInfo (eventId);
		} else {
			eventInfo = null;
			isEventBonus = false;	
		}

		if (usedTail != null) {
			// A tail matching the event's first listed id gets that slot's factor, else the
			// second; any other tail keeps factor 1. With base 0.5 and factor 2, tailMultiplier
			// becomes 1.0.
			if (isEventBonus && eventInfo != null) {
				float tailEventMultiply = 1f;
				if (usedTail.id == eventInfo.scoreMutipleTailId1) {
					tailEventMultiply = eventInfo.tailScoreMutiple1;
				} else if (usedTail.id == eventInfo.scoreMutipleTailId2) {
					tailEventMultiply = eventInfo.tailScoreMutiple2;
				}
				tailMultiplier = ServiceFactory.SharedFactory.GetGameDataService ().GetTailScoreMultiplyValue (usedTail.topLevel, usedTail.level) * tailEventMultiply;
			} else {
				tailMultiplier = ServiceFactory.SharedFactory.GetGameDataService ().GetTailScoreMultiplyValue (usedTail.topLevel, usedTail.level);
			}
		}
		if (usedPet != null) {
			// Pets follow the same two-slot event rule as tails, with the first id checked first.
			if (isEventBonus && eventInfo != null) {
				float petEventMultiply = 1f;
				if (usedPet.id == eventInfo.scoreMutiplePetId1) {
					petEventMultiply = eventInfo.petScoreMutiple1;
				} else if (usedPet.id == eventInfo.scoreMutiplePetId2) {
					petEventMultiply = eventInfo.petScoreMutiple2;	
				}
				petMultiplier = ServiceFactory.SharedFactory.GetGameDataService ().GetPetScoreMultiplier (usedPet.quality, usedPet.level) * petEventMultiply;
			} else {
				petMultiplier = ServiceFactory.SharedFactory.GetGameDataService ().GetPetScoreMultiplier (usedPet.quality, usedPet.level);
			}
		}

		List<UIScroreAddData> scoreAddData = ServiceFactory.SharedFactory.GetSkillService().GetPreGameScoreMultiplierDelta();

		if(scoreAddData != null)
		{
			// Count entries add to the sum; percent entries add to a factor that starts at 1.
			foreach(UIScroreAddData scoreData in scoreAddData)
			{
				if(scoreData.uiScroreAddCount != 0)
				{
					deltaMultiplier += scoreData.uiScroreAddCount;
				}
				if(scoreData.uiScroreAddPercent != 0)
				{
					skillMultiplier += scoreData.uiScroreAddPercent;
				}
			}
		}
	
		// Example: team 1, tail 0.5, pet 0.3, badge 0.2, skill count 0 and one 0.1 percent give (1
		// + 0.5 + 0.3 + 0.2 + 0) * 1.1 = 2.2.
		float baseScoreMultiplier = (teamUpMultiplier+tailMultiplier + petMultiplier + badgeMultiplier+deltaMultiplier)*skillMultiplier;
		return baseScoreMultiplier;
	}




	/// <summary>
	/// 设置最后一次结算倍数
	/// </summary>
	public void SetLastScoreMultiplier (float lastScoreMultiplier)
	{
		// GetScoreMultiplierIsChange compares against the value stored here.
		PlayerPrefs.SetFloat (LASK_SCORE_MULTIPLIER_KEY, lastScoreMultiplier, true);
	}

	/// <summary>
	/// 倍数有加成
	/// </summary>
	public bool GetScoreMultiplierIsChange ()
	{
		float lastScoreMultiplier = PlayerPrefs.GetFloat (LASK_SCORE_MULTIPLIER_KEY);

		float baseScoreMultiplier = GetBaseScoreMultiplier (false);
		// Uses an exact float comparison, so any difference from the stored value, however small,
		// reports a change; passing false means event bonuses apply only in event mode.
		if (lastScoreMultiplier != baseScoreMultiplier) {
			return true;
		}
		return false;
	}
}
