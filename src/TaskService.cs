/*
 * Loads the game's task table, keeps each task's progress, completion and reward flags in
 * PreviewLabs PlayerPrefs, and advances progress when gameplay reports events through
 * OnKPIChanged. LoadAllTasks parses the rows into allTasks and per-category lists.
 * BuildCurrentActiveTasks then groups the tasks that may progress right now by target type in
 * currentActiveTasks, which OnKPIChanged looks up for each reported target type. Daily tasks are
 * rolled once per day by GetTodayDailyTasks and partly rerolled by RefreshDailyTasks; main tasks
 * advance through a stored step index, and achievements through a stored index into four chains.
 * SharedTaskService creates the single host GameObject on first access, whose Awake loads and then
 * activates tasks; ResetTaskService tears it down so the next access rebuilds everything.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using PreviewLabs;
using LitJson;
using Holoville.HOTween;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class TaskService : MonoBehaviour , ITaskService {

	public static int TASK_GOTO_PLAY_GAME=0;
	public static int TASK_GOTO_TAIL_PAGE = 1;
	public static int TASK_GOTO_PLAYER_PAGE = 2;
	public static int TASK_GOTO_TOOL_PAGE = 3;
	public static int TASK_GOTO_BADGE_PAGE = 4;
	public static int TASK_GOTO_EVENT = 5;
	public static int TASK_GOTO_PET = 6;
	public static int TASK_GOTO_DAILY_TASK = 7; 
	public static int TASK_GOTO_STAMINA = 8;
	public static int TASK_GOTO_BUY_PLAYER = 9;
	public static int TASK_GOTO_BUY_COIN = 10;
	public static int TASK_GOTO_HOME=11;
	public int dailyTasksNumber=4;
	/// <summary>
	/// Target-type codes are strings compared with column 9 of each task row; the same strings are
	/// the keys of currentActiveTasks and the targetType argument of OnKPIChanged, so a task only
	/// progresses when a caller reports exactly its code.
	/// </summary>
	public static string TARGET_TYPE_COLLECT_COIN = "0"; //收集金币

	public static string TARGET_TYPR_BUY_CION = "1"; //购买金币

	public static string TARGET_TYPE_USE_CION = "2"; //使用金币

	public static string TARGET_TYPE_DIAMONDS_COLLECT = "3"; //收集钻石

	public static string TARGET_TYPE_DIAMONDS_BUY = "4"; //购买钻石

	public static string TARGET_TYPE_DIAMONDS_USE = "5"; //使用钻石

	public static string TARGET_TYPE_TIME = "6"; //时间(timeer)

	public static string TARGET_TYPE_SCORE = "7"; //分数

	public static string TARGET_TYPE_jUMP_OVER_OBSTACLES = "8"; //跳跃通过障碍物

	public static string TARGET_TYPE_SLIDE_OVER_OBSTACLES = "9"; //滑行通过障碍物

	public static string TARGET_TYPE_OBSTACLE_FLY_AWAY = "10"; //撞飞障碍物

	public static string TARGET_TYPE_JIELI = "11"; //借力

	public static string TARGET_TYPE_MAGNET_COLLECT = "12"; //吸铁石

	public static string TARGET_TYPE_SHIELD_COLLECT = "13"; //护盾

	public static string TARGET_TYPE_DOUBLECION_COLLECT = "14"; //钻石翻倍

	public static string TARGET_TYPE_GET_RANK = "15"; //获得排名

	public static string TARGET_TYPE_ENLARGE_COLLECT = "16"; //加速器

	public static string TARGET_TYPE_START_SPRINT_USE = "17"; //使用起跑冲刺

	public static string TARGET_TYPE_START_SPRINT_BUY = "18"; //购买起跑冲刺

	public static string TARGET_TYPE_LIFE_JIELI_USE = "19"; //使用生命借力

	public static string TARGET_TYPE_LIFE_JIELI_BUY = "20"; //购买生命借力

	public static string TARGET_TYPE_EVENT_PROGRSS_REWARD = "21"; //活动进程奖励

	public static string TARGET_TYPE_MYSTERIOUS_BUY = "22"; //神秘礼盒购买

	public static string TARGET_TYPE_REVIVE_USE = "23"; //复活购买

	public static string TARGET_TYPE_CARD_UPGREDE = "24"; //卡牌升级

	public static string TARGET_TYPE_TAIL_UPGRADE = "25"; //尾巴拖升级

	public static string TARGET_TYPE_PROP_UPGRADE = "26"; //道具升级

	public static string TARGET_TYPE_PET_UPGRADE = "27"; //宠物升级

	public static string TARGET_TYPE_CARD_EVOLUTION = "28"; //卡牌进化

	public static string TARGET_TYPE_STAR_GAME_CLASSIC = "29"; //闯关模式

	public static string TARGET_TYPE_STAR_FLIGHT_MODE = "30"; //飞行模式

	public static string TARGET_TYPE_EVENT_COIN_GET = "31"; //活动中获得金币

	public static string TARGET_TYPE_DEFEAT_BOSS = "32"; //击退boss

	public static string TARGET_TYPE_TAIL_BUY = "33"; //购买新尾巴

	public static string TARGET_TYPE_TAIL_EQUIPMENT = "34"; //装备旧尾巴

	public static string TARGET_TYPE_LOOK_PET_MAP = "35"; //看宠物图鉴

	public static string TARGET_TYPE_PET_EQUIPMENT = "36"; //装备n只新宠物

	public static string TARGET_TYPE_CARD_BUY = "37"; //购买卡牌-普通卡牌

	public static string TARGET_TYPE_SENIOR_CARD_BUY = "38"; //购买卡牌-高级卡牌

	public static string TARGET_TYPE_SHARED_GAME = "39"; //分享游戏

	public static string TARGET_TYPE_COMPLETE_TASK = "40"; //完成N个每日任务

	public static string TARGET_TYPE_LOOK_ROLE_MAP = "41"; //查看角色缘分图鉴

	public static string TARGET_TYPE_GAME_METERS = "42"; //飞行距离

	public static string TARGET_TYPE_SCORE_ADDITION = "43"; //分数加成

	public static string TARGET_TYPE_GET_BADGE = "44"; //徽章等级

	public static string TARGET_TYPE_LOOK_SCORE_ADDITION = "45"; //查看分数加成明细

	public static string TARGET_TYPE_CARD_5GET = "46"; //收集5个不同的普通卡牌

	public static string TARGET_TYPE_SENIOR_CARD_5GET = "47"; //收集5个不同的高级卡牌

	public static string TARGET_TYPE_CARD_UPGRADE = "48"; //将N张不同普通卡牌升至N级

	public static string TARGET_TYPE_PAST_HIGHEST_POINT = "49"; //超越历史最高分

	public static string TARGET_TYPE_WEEK_HIGHEST_POINT = "50"; //超越本周最高分

	public static string TARGET_TYPE_CARD_GET_RANDOM = "51"; //随机获得一张卡牌

	public static string TARGET_TYPE_MANGET_OVER = "52"; //磁铁结束时

	public static string TARGET_TYPE_SHIELD_OVER = "53"; //盾结束时

	public static string TARGET_TYPE_DOUBLECION_OVER = "54"; //钻石结束时

	public static string TARGET_TYPE_ENLARGE_OVER = "55"; //扩大化结束时

	public static string TARGET_TYPE_JUMP = "56"; //进行N次跳跃

	public static string TARGET_TYPE_COLLECTION_FLIGTH_ENERGY = "57"; //收集N个浓汤
	
	public static string TARGET_TYPE_MAGNET_EFFECTION = "58"; //磁铁效果
	
	public static string TARGET_TYPE_SHIELD_EFFECTION = "59"; //护盾效果
	
	public static string TARGET_TYPE_DOUBLECOIN_EFFECTION = "60"; //钻石翻倍
	
	public static string TARGET_TYPE_ENLARGE_EFFECTION = "61"; //扩大化效果
	
	public static string TARGET_TYPE_SCORE_UP_EFFECTION = "62"; //分数提升
	
	public static string TARGET_TYPE_SUPER_JUMP_EFFECTION = "63"; //超级跳跃
	
	public static string TARGET_TYPE_ACCELERATOR_EFFECTION = "64"; //加速器效果
	
	public static string TARGET_TYPE_EXTRACT_PET = "65"; //抽取宠物
	
	public static string TARGET_TYPE_END_GAME_UPGRADE = "66"; //游戏结束界面升级

	public static string TARGET_TYPE_FEED_A_CARD = "67"; //给卡牌喂食一次

	public static string TARGET_TYPE_PAOPAO_UPGRADE_ONE = "68"; //尾巴提升1级 对应 70000  优化用

	public static string TARGET_TYPE_MYSTERIOUS_USE = "69"; //使用神秘静静使用一次 对应 2000

	public static string TARGET_TYPE_WATER_BUY = "70"; //浓汤工厂购买浓汤

	public static string TARGET_TYPE_PET_UPGRADE_ONE = "71"; //宠物提升1级

	public static string TARGET_TYPE_PLAYER_EVOLUTION_ONE = "72"; //欧提升1星数如果玩家升级则重新计算 2012

	public static string TARGET_TYPE_GET_ANY_TOOL = "73"; //游戏时获得任意一个道具

	public static string TARGET_TYPE_UPGRADE_ANY_TOOL_one = "74"; //道具提升1级 道具1任意提升1级

	public static string TARGET_TYPE_CHANGE_WAYS = "75"; //碰人道具改变前进轨迹

	public static string TARGET_TYPE_CHANGE_TEAM_ONE = "76"; //切换展示棋子大于0次 2166

	public static string TARGET_TYPE_PUT_ON_PLAYER_TWO = "77"; //2173 上阵2张不同的卡牌

	public static string TARGET_TYPE_PUT_ON_PLAYER_THREE = "78"; //2187 上阵3张不同的卡牌

	public static string TARGET_TYPE_GET_CARD_ONE = "79"; //2199 获取1张不同的卡

	public static string TARGET_TYPE_GET_CARD_FIVE = "80"; //2205 获取5张不同的卡

	public static string TARGET_TYPE_GET_WATER_IN_GAME = "81"; //游戏中获得1次浓汤

	public static string TARGET_TYPE_GET_DIAMOND_IN_GAME = "82"; //游戏中获得1次钻石

	public static string TARGET_TYPE_INTO_ALLEY = "83"; //进入1次小道

	public static string TARGET_TYPE_JUMP_SHRIMP = "84"; //跳一次叮当

	public static string TARGET_TYPE_JUMP_SHARK = "85"; //跳一次鲨鱼

	public static string TARGET_TYPE_AGAINST_WALL = "86"; //撞墙

	public static string TARGET_TYPE_DODGE = "87"; //闪避捕鱼器

	public static string TARGET_TYPE_JUMP_CLIFF = "88"; //悬崖跳跃

	public static string TARGET_TYPE_USE_BOMB = "89"; //使用炸弹

	public static string TARGET_TYE_IN_BOSS_BATTLE = "90"; //bosss战

	public static string GET_REWARD_TASK_KEY = "GET_REWARD_TASK_KEY";

	public static string TASK_GET_REWARD_BADGELEVEL_KEY = "TASK_GET_REWARD_BADGELEVEL_KEY";

	/// <summary>
	/// PlayerPrefs key names; per-task keys append the decimal task id, so TASK_PROGRESS_KEY with
	/// task 2015 stores under "TASK_PROGRESS_KEY2015".
	/// </summary>
	static string DAILY_TASK_DATE_KEY = "DAILY_TASK_DATE_KEY";

	static string DAILY_TASK_LIST_KEY = "DAILY_TASK_LIST_KEY";

	static string MAIN_TASK_STEP_KEY = "MAIN_TASK_STEP_KEY";

	static string TASK_PROGRESS_KEY = "TASK_PROGRESS_KEY";

	static string TASK_ISCOMPLETE_KEY = "TASK_ISCOMPLETE_KEY";

	static string TASK_IS_GET_REWARD_KEY = "TASK_IS_GET_REWARD_KEY";

	static string DAILY_TASK_REFRESH_COUNT_KEY = "DAILY_TASK_REFRESH_COUNT_KEY";

	static string TASK_SERVICE_KEY = "TASK_SERVICE_KEY";

	static string ACHIEVEMENT_KEY = "ACHIEVEMENT_KEY";


	/// <summary>
	/// Badge tasks in file order; GetBadgeTasks picks them by fixed position, so row order in the
	/// data decides which tasks belong to each badge level.
	/// </summary>
	private IList<Task> badgeTasks;

	/// <summary>
	/// Pool of all daily tasks that InitializeDailyList and RefreshDailyTasks draw from at random.
	/// </summary>
	private IList<Task> dailyTasks;

	/// <summary>
	/// Main tasks in file order; the stored main-task step is an index into this list, so
	/// reordering rows changes which task a saved step points to.
	/// </summary>
	private IList<Task> mainTasks;

	/// <summary>
	/// Achievement chains filled from rows whose column 11 is 1 to 4; the stored achievement index
	/// for key 1 to 4 selects the current task in each chain.
	/// </summary>
	public static IList<Task> achievementTasks1;
	public static IList<Task> achievementTasks2;
	public static IList<Task> achievementTasks3;
	public static IList<Task> achievementTasks4;

	private TextAsset allTasksTextData;

	/// <summary>
	/// Every parsed task keyed by id, whatever its type; all id lookups go through this and throw
	/// KeyNotFoundException for ids not in the data.
	/// </summary>
	private IDictionary<int, Task> allTasks;

	// TaskTargetType,TaskList
	private IDictionary<string, IList<Task>> currentActiveTasks;

	/// <summary>
	/// Host object created by SharedTaskService, kept so ResetTaskService can destroy it.
	/// </summary>
	static GameObject taskServiceObject;

	/// <summary>
	/// Lazily built split of mainTasks used by GetPushMapNormalTaskStep: levelType other than 2
	/// goes here, levelType 2 goes to trialTaskList.
	/// </summary>
	List<Task> pushMapTaskList;

	List<Task> trialTaskList;


	/// <summary>
	/// Clears the singleton reference first and then destroys the host immediately, so the next
	/// SharedTaskService access builds a fresh instance and reloads all tasks.
	/// </summary>
	public static void ResetTaskService()
	{
		_sharedInstance=null;
		if(taskServiceObject)
		{
			DestroyImmediate(taskServiceObject);
		}
	}
		
	private static TaskService _sharedInstance = null;

	/// <summary>
	/// The null test uses UnityEngine.Object's bool conversion, so a destroyed component also
	/// counts as missing; AddComponent runs Awake before returning, so the returned service is
	/// already loaded and activated.
	/// </summary>
	public static  ITaskService SharedTaskService {
		get {
			if (!_sharedInstance) {
				taskServiceObject = new GameObject ("Default TaskService");
				GameObject.DontDestroyOnLoad (taskServiceObject);
				_sharedInstance = taskServiceObject.AddComponent<TaskService> ();
			}
			return _sharedInstance;
		}
	}

	/// <summary>
	/// Order matters: BuildCurrentActiveTasks reads allTasks, mainTasks, badgeTasks and the
	/// achievement chains, which only exist after LoadAllTasks.
	/// </summary>
	void Awake()
	{
		LoadAllTasks();
		Initailize();
		BuildCurrentActiveTasks();
	}

	public void Initailize()
	{

	} 

	public void LoadAllTasks()
	{
		allTasks = new Dictionary<int, Task>();
		mainTasks = new List<Task>();
		dailyTasks = new List<Task>();
		badgeTasks = new List<Task>();
		achievementTasks1=new List<Task>();
		achievementTasks2=new List<Task>();
		achievementTasks3=new List<Task>();
		achievementTasks4=new List<Task>();
		allTasksTextData=(TextAsset)Resources.Load("TaskListEX");
		// The rows come from the download server's "TasklistEX" data, split on '\n' only, so a
		// CRLF file leaves a trailing '\r' on each line.
		string[] lines=ServiceFactory.SharedFactory.GetDownLoadServer().Load("TasklistEX").Split('\n');
		int count=0;
		// Finds where to stop: at the first empty line i, count becomes i + 1 so the parse loop
		// still reaches that line and breaks on it; with no empty line every line is parsed.
		for(int i=0;i<lines.Length;i++)
		{
			if(lines[i].Length==0)
			{
				count=i+1;
				break;
			}else{
				count=lines.Length;
			}
		}
		IList<Reward> TaskList;
		// Starts at 1 to skip the header row.
		for(int i=1;i<count;i++)
		{
			TaskList=new List<Reward>();
			Task task=new Task();
			task.characters=new HashSet<int>();
			// Trim makes a line holding only '\r' or spaces count as blank, which ends parsing
			// there.
			if(0==lines[i].Trim().Length)
			{
				break;
			}
			Reward reward;

			// Columns are separated by tabs or spaces; lineCount below stops at the first empty
			// word left after DeleteBlank.
			string[] lineWords=lines[i].Split(new char[]{'\t',' '});
			lineWords=DeleteStringBlank.DeleteBlank(lineWords);
			int lineCount=0;
			for(int j=0;j<lineWords.Length;j++)
			{
				if(lineWords[j].Length==0)
				{
					lineCount=j;
					break;
				}else{
					lineCount=lineWords.Length;
				}
			}
			// int.Parse throws FormatException on a malformed numeric column, which aborts the
			// whole load.
			int taskId=int.Parse(lineWords[0].ToString());
			task.id = taskId;
			int targetMode=int.Parse(lineWords[2]);
			task.targetMode = targetMode;
			task.levelType = int.Parse(lineWords[7]);
			// Columns 3 to 6 hold required character ids, with -1 meaning no requirement; the
			// HashSet drops repeats, and an empty set lets OnKPIChanged accept any line-up.
			for(int j=3;j<7;j++)
			{
				int index=int.Parse(lineWords[j]);
				if(index!=-1)
				{
					task.characters.Add (index);
				}

			}
			// Column 8 is 1 for a disposable task, which ResetDisposableTasks resets; any other
			// value means not disposable.
			int isDispoable_stupid_string=int.Parse(lineWords[8]);
			if(isDispoable_stupid_string==1)
			{
				task.isDisposable=true;
			}else{
				task.isDisposable=false;
			}

			string targetType=lineWords[9];
			task.targetType = targetType;
			int targetCount=int.Parse(lineWords[10]);
			task.targetCount = targetCount;
			int dailyType=int.Parse(lineWords[11]);
			task.taskTypeForDaliy = dailyType;
			// Turns the two-character sequence backslash-n in the data into a real line break for
			// display.
			string description=lineWords[12].Replace("\\n","\n");
			task.disc = description;
			task.isRewardType=int.Parse(lineWords[13]);
			task.pushMapRewardExp=int.Parse(lineWords[14]);
			// Rewards are type/count pairs from column 15 on; with lineCount 19 there are (19 -
			// 15) / 2 = 2 rewards read from columns 15/16 and 17/18, and an unpaired trailing word
			// is ignored.
			int temp=(lineCount-15)/2;
			for(int c1=0;c1<temp;c1++)
			{
				reward=new Reward();
				string rewardType=lineWords[15+c1*2];
				reward.rewardType=rewardType;
				int rewardCount=int.Parse(lineWords[16+c1*2]);
				reward.rewardCount = rewardCount;
				TaskList.Add(reward);
			}
			task.rewards = TaskList;

			// Column 1 picks the category list; each task still reaches allTasks after the switch.
			string type = lineWords[1];
			switch (type)
			{
			case "MAIN_TASK":
					task.taskType = TaskType.MAIN_TASK;
					mainTasks.Add (task);
				break;
			case "DAILY_TASK":
					task.taskType = TaskType.DAILY_TASK;
					dailyTasks.Add (task);
				break;
			case "BADGE_TASK":
					task.taskType = TaskType.BADGE_TASK;
					badgeTasks.Add (task);
				break;
			// Skill tasks are kept only in allTasks and are activated later by id through
			// AddSkillActiveTask.
			case "SKILL_TASK":
					task.taskType = TaskType.SKILL_TASK;
				break;
			// Column 11 routes an achievement into chain 1 to 4; any other value leaves it only in
			// allTasks.
			case "ACHIEVEMENT_TASK":
				task.taskType=TaskType.ACHIEVEMENT_TASK;
				if(task.taskTypeForDaliy==1)
				{
					achievementTasks1.Add(task);
				}else if(task.taskTypeForDaliy==2)
				{
					achievementTasks2.Add(task);
				}else if(task.taskTypeForDaliy==3)
				{
					achievementTasks3.Add(task);

				}else if(task.taskTypeForDaliy==4)
				{
					achievementTasks4.Add(task);
				}
				break;
			// Unknown types are logged and still added to allTasks.
			default:
					Debug.Log ("Type Not Contain");
				break;
			}

			// add to all tasks
			allTasks.Add (task.id, task);
		}

	}

	/// <summary>
	/// Direct dictionary lookup; an unknown id throws KeyNotFoundException.
	/// </summary>
	public Task GetTaskWithTaskId(int taskId)
	{
		return allTasks[taskId];
	}



	/// <summary>
	/// Missing keys mean no progress yet and read as 0 without creating an entry.
	/// </summary>
	public int GetTaskProgressCurrentCount(int id) //获得一个任务当前进度
	{
		string key = TASK_PROGRESS_KEY + id;
		if (!PlayerPrefs.HasKey (key)) {
			return 0;
		}
		int count=PlayerPrefs.GetInt (key);
		return count;
	}

	public IList<Task> GetMainTask()
	{
		return mainTasks;
	}
	
	/// <summary>
	/// Overwrites the stored count; callers pass absolute values, not deltas.
	/// </summary>
	public void SetTaskProgressCurrentCount(int id, int count)
	{			
		string key = TASK_PROGRESS_KEY + id;
		PlayerPrefs.SetInt (key, count, false);
	}

	/// <summary>
	/// A missing flag reads as false.
	/// </summary>
	public bool GetTaskIsComplete(int id)
	{
		string key = TASK_ISCOMPLETE_KEY + id;
		if (!PlayerPrefs.HasKey (key)) {
			return false;
		}
		return PlayerPrefs.GetBool (key);
	}
	public void SetTaskIsComplete(int id,bool boolnumber)
	{
		if (id == 2000) {
			Debug.LogError(boolnumber + "   boolnuber");	
		}
		string key = TASK_ISCOMPLETE_KEY + id;
		PlayerPrefs.SetBool (key, boolnumber, false);
	}

	/// <summary>
	/// Removes the flag so GetTaskIsComplete falls back to false for this id.
	/// </summary>
	public void DeleteTaskIsComplete(int id)
	{
		string key = TASK_ISCOMPLETE_KEY + id;
		if (PlayerPrefs.HasKey (key)) {
			PlayerPrefs.DeleteKey (key);		
		}
	}

	/// <summary>
	/// A missing reward flag reads as false, meaning the reward is still unclaimed.
	/// </summary>
	public bool GetTaskIsGetReward(int id)
	{
		string key = TASK_IS_GET_REWARD_KEY + id;
		if (!PlayerPrefs.HasKey (key)) {
			return false;
		}
		return PlayerPrefs.GetBool (key);
	}

	public void SetTaskIsGetReward(int id,bool boolnumber)
	{
		string key = TASK_IS_GET_REWARD_KEY + id;
		PlayerPrefs.SetBool (key, boolnumber, false);
	}
	public void DeleteTaskIsGetReward(int id)
	{
		string key = TASK_IS_GET_REWARD_KEY + id;
		if (PlayerPrefs.HasKey (key)) {
			PlayerPrefs.DeleteKey (key);		
		}
	}

	/// <summary>
	/// Same lookup as GetTaskWithTaskId and the same KeyNotFoundException for unknown ids.
	/// </summary>
	public Task GetAssignTask(int id)
	{
		Task task=allTasks[id];
		return task;
	}

	//获得每日任务随机组建列表
	IList<Task> InitializeDailyList()
	{
		IList<Task> todayTasks = new List<Task> ();
		// Clearing every daily task first means the GetTaskIsComplete checks below pass for any
		// daily task, and yesterday's progress cannot leak into today's list.
		for(int i=0;i<dailyTasks.Count;i++)
		{
			SetTaskProgressCurrentCount (dailyTasks[i].id, 0);
			DeleteTaskIsComplete (dailyTasks[i].id);
			DeleteTaskIsGetReward (dailyTasks[i].id);
		}

		int randomIndex = -1;

		// dailyTasksNumberLengthlist holds the id per slot, dailyTasksNumberLengthTypelist the
		// column-11 types already taken, and idList the picks in the order they were made.
		IList<int> dailyTasksNumberLengthlist = new List<int>();
		IList<int> dailyTasksNumberLengthTypelist = new List<int>();
		IList<int> idList = new List<int>();
		// Four -1 placeholders, one per slot, so picked ids can be written by slot index.
		for(int i=0;i<4;i++)
		{
			dailyTasksNumberLengthlist.Add(-1);
		}

		// 普通任务			
		for(int i=0;i<4;i++){		
			// summonCount 1 means the slot still needs a task; a successful pick drops it to 0 and
			// ends that slot's loop.
			int summonCount = 1;
			if (i == 0)
			{
				int count=0;
				// At most 100 random draws per slot; Random.Range excludes its upper bound, so
				// every index is valid, but an empty daily pool makes dailyTasks[0] throw.
				while(summonCount == 1&&count<100)
				{
					count++;
					randomIndex=UnityEngine.Random.Range(0,dailyTasks.Count);
					// Slot 0 takes a task whose first reward type is "t008"; rewards[0] requires
					// every daily task to have at least one reward.
					if(!dailyTasksNumberLengthlist.Contains(dailyTasks[randomIndex].id)&&dailyTasks[randomIndex].rewards[0].rewardType=="t008"&&!GetTaskIsComplete(dailyTasks[randomIndex].id))
					{
						bool isContain = false;
						// Rejects a candidate whose column-11 type is already used by an earlier
						// slot, keeping the four types distinct.
						for (int k = 0; k < dailyTasksNumberLengthTypelist.Count; k++) {
							if (dailyTasks[randomIndex].taskTypeForDaliy == dailyTasksNumberLengthTypelist[k]){
								isContain = true;
							}
						}
						// A rejected candidate still uses up one of the 100 draws.
						if (isContain){
							continue;
						}
						dailyTasksNumberLengthlist[0]=dailyTasks[randomIndex].id;
						idList.Add (dailyTasks [randomIndex].id);
						dailyTasksNumberLengthTypelist.Add (dailyTasks [randomIndex].taskTypeForDaliy);
						summonCount--;
					}
				}	
				if(count>=100){
					Debug.LogError("Loop >=  100 !!!!!");
				}
			}
	        // This is a separate if rather than else-if, so for i == 0 the else branch below also
	        // runs; it does nothing when slot 0 was filled, but if slot 0 failed it fills slot 0
	        // with a 10-count "t009" task.
	        if (i == 1 ) {
				int count=0;
				while (summonCount == 1&&count<100) {
					count++;
					randomIndex = UnityEngine.Random.Range(0, dailyTasks.Count);
					// Slot 1 requires a first reward of type "t009" with count 20.
					if(!dailyTasksNumberLengthlist.Contains(dailyTasks[randomIndex].id) && dailyTasks[randomIndex].rewards[0].rewardType == "t009" &&
								  dailyTasks[randomIndex].rewards[0].rewardCount == 20 && !GetTaskIsComplete (dailyTasks [randomIndex].id)) {
						bool isContain = false;
						for (int k = 0; k < dailyTasksNumberLengthTypelist.Count; k++) {
							if (dailyTasks[randomIndex].taskTypeForDaliy == dailyTasksNumberLengthTypelist[k]){
								isContain = true;
							}
						}
						if (isContain){
							continue;
						}
						dailyTasksNumberLengthlist[i] = dailyTasks [randomIndex].id;
						idList.Add (dailyTasks [randomIndex].id);
						dailyTasksNumberLengthTypelist.Add (dailyTasks [randomIndex].taskTypeForDaliy);
						summonCount--;
					}
				}
				if(count>=100){
					Debug.LogError("Loop >=  100 !!!!!");
				}
			} else {
				// Slots 2 and 3 require a first reward of type "t009" with count 10; after 100
				// failed draws the slot stays empty, so the list can have fewer than four tasks.
				int count=0;
				while (summonCount == 1&&count<100) {
					count++;
					randomIndex = UnityEngine.Random.Range(0, dailyTasks.Count);
					if(!dailyTasksNumberLengthlist.Contains(dailyTasks[randomIndex].id) && dailyTasks[randomIndex].rewards[0].rewardType == "t009" &&
								  dailyTasks[randomIndex].rewards[0].rewardCount == 10 && !GetTaskIsComplete (dailyTasks [randomIndex].id)) {
						bool isContain = false;
						for (int k = 0; k < dailyTasksNumberLengthTypelist.Count; k++) {
							if (dailyTasks[randomIndex].taskTypeForDaliy == dailyTasksNumberLengthTypelist[k]){
								isContain = true;
							}
						}
						if (isContain){
							continue;
						}
						dailyTasksNumberLengthlist[i] = dailyTasks [randomIndex].id;
						idList.Add (dailyTasks [randomIndex].id);
						dailyTasksNumberLengthTypelist.Add (dailyTasks [randomIndex].taskTypeForDaliy);

						summonCount--;
					}
				}
				if(count>=100){
					Debug.LogError("Loop >=  100 !!!!!");
				}
					
			}
		}
		// Results follow pick order, so an unfilled slot shifts later tasks down one position.
		for (int i = 0; i < idList.Count; i++) {
			todayTasks.Add(allTasks[idList[i]]);
		}
		
		return todayTasks;
	    
	}
		
	/// <summary>
	/// Returns today's daily tasks, regenerating them when the stored day is a day or more away
	/// from the device-independent clock; every call writes the id list and flushes PlayerPrefs.
	/// </summary>
	public IList<Task> GetTodayDailyTasks()
	{
		DateTime time1 = UnbiasedTime.Instance.Now();                       //不受手机信息传感器修改的内置时钟
	    TimeSpan ts1 = new TimeSpan(time1.Ticks); 
		string time= GetDailyTaskDate();

		// The stored value is midnight of the day the list was made, so the list survives until
		// the next midnight; with no stored date DateTime.MinValue makes the gap huge and forces
		// generation.
		DateTime time2 = System.Convert.ToDateTime(time);
		TimeSpan ts2 = new TimeSpan(time2.Ticks);
		TimeSpan ts3 = ts2.Subtract(ts1).Duration();
		IList<Task> dailyTasksList= new List<Task>();
		// Duration makes the gap absolute, so a clock set back by a day or more also regenerates
		// the list.
		if (ts3.TotalDays < 1) {
			IList<int> dailyTasksIdList=GetDailyTaskIDList();
			for(int i=0;i<dailyTasksIdList.Count;i++){
				dailyTasksList.Add(allTasks[dailyTasksIdList[i]]);
			}
			// An empty stored id list within the same day is treated as missing and rebuilt.
			if(dailyTasksIdList.Count<=0){
				dailyTasksList=InitializeDailyList();
			}
			// Rewrites the ids even when unchanged, so the stored list always matches what is
			// returned.
			SetDailyTaskIDList(dailyTasksList);
		} else {
			// New day: fresh tasks, the refresh counter back to 0, then the ids and today's date
			// are stored; this branch runs on first launch, so the id list is written before
			// GetDailyTaskIDList ever reads it.
			dailyTasksList=InitializeDailyList();
			SetDailyTaskRefreshCount(0);
			SetDailyTaskIDList(dailyTasksList);
			SetDailyTaskDate();

		}
		// One flush covers the writes made with the false flag above.
		PlayerPrefs.Flush ();
		return dailyTasksList;
	}


	/// <summary>
	/// True only when every task in today's list has its reward claimed; an empty list gives true.
	/// </summary>
	public bool CheckDailyTasksAreGetReward()
	{
		IList<Task> dailyTasksList=GetTodayDailyTasks();
		for (int i = 0; i < dailyTasksList.Count; i++) {
			if (!GetTaskIsGetReward(dailyTasksList[i].id))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Rerolls only the unfinished daily tasks, keeping completed ones in their positions, then
	/// swaps the replaced tasks out of currentActiveTasks and saves the new id list.
	/// </summary>
	public void RefreshDailyTasks()
	{
		Debug.LogError (1);

		// With every daily task complete there is nothing to reroll, and the refresh counter is
		// left untouched.
		if (!GetCanRefreshDailyTasks ()) {
			return;		
		}
			IList<int> onlyId = new List<int> ();
			IList<int> newDailyTasksList = new List<int> ();
			IList<Task> dailyTasksList = GetTodayDailyTasks ();
			bool isComplete;
			IList<Task> defeatDailyTasksList = new List<Task> ();
			IList<int> dailyTasksNumberLengthlist = new List<int> ();
			IList<int> dailyTasksNumberLengthTypelist = new List<int> ();
			// Unfinished tasks record their list position and id for replacement; completed tasks
			// record their type so replacements cannot repeat it.
			for (int i = 0; i < dailyTasksList.Count; i++) {
					isComplete = GetTaskIsComplete (dailyTasksList [i].id);
					if (!isComplete) {
							dailyTasksNumberLengthlist.Add (i);
							defeatDailyTasksList.Add (dailyTasksList [i]);
							onlyId.Add (dailyTasksList [i].id);
					} else {
							dailyTasksNumberLengthTypelist.Add (dailyTasksList [i].taskTypeForDaliy);
					}
				
			}
			// Clears progress of the tasks being replaced, so picking them again later starts from
			// zero.
			for (int i = 0; i < defeatDailyTasksList.Count; i++) {
					SetTaskProgressCurrentCount (defeatDailyTasksList [i].id, 0);
			}

			// Starts from the current ids; because the replaced task's id is still in this list
			// during its draw, a slot never rerolls to the same task.
			IList<int> newDallyTasksList = new List<int> ();
			for (int i = 0; i < dailyTasksList.Count; i++) {
					newDallyTasksList.Add (dailyTasksList [i].id);
			}
			// Each successful call adds one to the stored refresh count, which GetTodayDailyTasks
			// resets to 0 on a new day.
			int count = GetDailyTaskRefreshCount ();
			SetDailyTaskRefreshCount (count + 1);
			// 普通任务			
			int randomIndex;
			// The reward rule is chosen by the task's position in today's list, using the same
			// rules as InitializeDailyList: position 0 "t008", position 1 "t009" with count 20,
			// and others "t009" with count 10.
			for(int i=0;i<dailyTasksNumberLengthlist.Count;i++)
			{
				int summonCount=1;
				if(dailyTasksNumberLengthlist[i]==0)
				{
					int countb = 0;
				while (summonCount == 1&&countb<100) {
						countb++;
						randomIndex = UnityEngine.Random.Range (0, dailyTasks.Count);
						// Unlike InitializeDailyList, completion is not checked here, only the id
						// and type rules.
						if(!newDallyTasksList.Contains (dailyTasks [randomIndex].id) && dailyTasks [randomIndex].rewards [0].rewardType == "t008") {
							bool isContain = false;
							for (int k = 0; k < dailyTasksNumberLengthTypelist.Count; k++) {
								if (dailyTasks[randomIndex].taskTypeForDaliy == dailyTasksNumberLengthTypelist[k]){
									isContain = true;
								}
							}
							if (isContain){
								continue;
							}
							newDallyTasksList [dailyTasksNumberLengthlist [i]] = dailyTasks [randomIndex].id;
							newDailyTasksList.Add (dailyTasks [randomIndex].id);
							dailyTasksNumberLengthTypelist.Add (dailyTasks [randomIndex].taskTypeForDaliy);
							summonCount--;
						}
					}		
					if (countb >= 100) {
						Debug.LogError ("Loop >=  100 !!!!!");
					}

				}
					// As in InitializeDailyList this is a separate if, so position 0 also enters
					// the else branch; it runs only when the "t008" search did not fill the slot.
					if (dailyTasksNumberLengthlist [i] == 1) {
							int count1 = 0;
						while (summonCount == 1&&count1<100) {
									count1++;
									randomIndex = UnityEngine.Random.Range (0, dailyTasks.Count);
				               		if (!newDallyTasksList.Contains (dailyTasks [randomIndex].id) && dailyTasks [randomIndex].rewards [0].rewardType == "t009" &&
											 dailyTasks [randomIndex].rewards [0].rewardCount == 20) {
					               			bool isContain = false;
					               			for (int k = 0; k < dailyTasksNumberLengthTypelist.Count; k++) {
						              			 if (dailyTasks[randomIndex].taskTypeForDaliy == dailyTasksNumberLengthTypelist[k]) {
							              			 	isContain = true;
						              			 }
					             			}
					              			 if (isContain) {
						              		 	continue;
					               			 }
									newDallyTasksList [dailyTasksNumberLengthlist [i]] = dailyTasks [randomIndex].id;
									newDailyTasksList.Add (dailyTasks [randomIndex].id);
					               			 dailyTasksNumberLengthTypelist.Add (dailyTasks [randomIndex].taskTypeForDaliy);
					               			 summonCount--;
									}
						}		
							if (count1 >= 100) {
									Debug.LogError ("Loop >=  100 !!!!!");
							}
					} else {
							// After 100 failed draws the position keeps its old id.
							int count2 = 0;
								while (summonCount == 1&&count2<100) {
									count2++;
					                		randomIndex = UnityEngine.Random.Range (0, dailyTasks.Count);
					                if (!newDallyTasksList.Contains (dailyTasks [randomIndex].id) && dailyTasks [randomIndex].rewards [0].rewardType == "t009" &&
												dailyTasks [randomIndex].rewards [0].rewardCount == 10) {
							                		bool isContain = false;
								            for (int k = 0; k < dailyTasksNumberLengthTypelist.Count; k++) {
									                	if (dailyTasks[randomIndex].taskTypeForDaliy == dailyTasksNumberLengthTypelist[k]) {
										                 		isContain = true;
									                 		}
								                 		}
									if (isContain) {
										                	continue;
									                }
								newDallyTasksList [dailyTasksNumberLengthlist [i]] = dailyTasks [randomIndex].id;
								                	newDailyTasksList.Add (dailyTasks [randomIndex].id);
									dailyTasksNumberLengthTypelist.Add (dailyTasks [randomIndex].taskTypeForDaliy);

									summonCount--;
							} 
								}
							if (count2 >= 100) {
									Debug.LogError ("Loop >=  100 !!!!!");
							}
						}
								
					
			}

			// Removes the old unfinished tasks from currentActiveTasks and activates the new
			// picks, so OnKPIChanged counts toward the replacements immediately.
			ReduceUnactiveTask (onlyId);
			AddActiveTask (newDailyTasksList);
			// Serialises the position-ordered id list as a JSON array of ints, the format
			// GetDailyTaskIDList reads.
			string value = LitJson.JsonMapper.ToJson (newDallyTasksList);   
			PlayerPrefs.SetString (DAILY_TASK_LIST_KEY, value, true);

		}

		/// <summary>
		/// True when at least one of today's tasks is not complete; this also triggers
		/// GetTodayDailyTasks' daily regeneration.
		/// </summary>
		public bool GetCanRefreshDailyTasks()
		{
			IList<Task> dailyTasksList=new List<Task>();
			dailyTasksList=GetTodayDailyTasks();
			bool isComplete;
			for(int i=0;i<dailyTasksList.Count;i++)
			{
				isComplete=GetTaskIsComplete (dailyTasksList[i].id);
				if(!isComplete)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// With no stored date, DateTime.MinValue as a string, which parses back to a date far in
		/// the past.
		/// </summary>
		string GetDailyTaskDate()
		{
			string strDateTime = PlayerPrefs.GetString (DAILY_TASK_DATE_KEY, DateTime.MinValue.ToString ());
			return strDateTime;
		}

		/// <summary>
		/// Stores only the date part, midnight of today, which GetTodayDailyTasks measures the
		/// one-day window from.
		/// </summary>
		void SetDailyTaskDate()
		{
			PlayerPrefs.SetString (DAILY_TASK_DATE_KEY, UnbiasedTime.Instance.Now().Date.ToString(),false);
		}

		/// <summary>
		/// Parses the stored JSON array into task ids, converting each element through its string
		/// form.
		/// </summary>
		IList<int> GetDailyTaskIDList()
		{
			string value = PlayerPrefs.GetString (DAILY_TASK_LIST_KEY);
			JsonData jsonData = LitJson.JsonMapper.ToObject (value);
			IList<int> dailyTasksList = new List<int> ();
			for (int i = 0; i < jsonData.Count; i++) {
					dailyTasksList.Add (int.Parse (jsonData [i].ToString ()));
			}

			return dailyTasksList;
		}

		/// <summary>
		/// Stores ids rather than tasks so the list can be rebuilt from allTasks after a restart.
		/// </summary>
		void SetDailyTaskIDList(IList<Task> tasks)
		{
			IList<int> ids = new List<int> ();
			for (int i = 0; i < tasks.Count; i++) {
					ids.Add (tasks [i].id);
			}
			string value = LitJson.JsonMapper.ToJson (ids);   
			PlayerPrefs.SetString (DAILY_TASK_LIST_KEY, value,false);
		}

		/// <summary>
		/// Creates the counter at 0 on first read so later reads always find a key.
		/// </summary>
		public int GetDailyTaskRefreshCount()
		{
			if (!PlayerPrefs.HasKey (DAILY_TASK_REFRESH_COUNT_KEY)) {
					PlayerPrefs.SetInt (DAILY_TASK_REFRESH_COUNT_KEY, 0,false);
			}
			int refreshCount = PlayerPrefs.GetInt (DAILY_TASK_REFRESH_COUNT_KEY);
			return refreshCount;
		}

		public void SetDailyTaskRefreshCount(int detal)
		{
			PlayerPrefs.SetInt (DAILY_TASK_REFRESH_COUNT_KEY, detal,false);
		}

		/// <summary>
		/// Stores the position in achievement chain key (1 to 4) that is currently active.
		/// </summary>
		public void SetAchievement(int key,int index)
		{
				PlayerPrefs.SetInt (ACHIEVEMENT_KEY+key, index, true);
		}

		/// <summary>
		/// A missing index is stored as 0, so each chain starts at its first task.
		/// </summary>
		public int GetAchievement(int key)
		{
				if (!PlayerPrefs.HasKey (ACHIEVEMENT_KEY + key)) {
						SetAchievement(key,0);
				}
				int index = PlayerPrefs.GetInt (ACHIEVEMENT_KEY + key);
				return index;
		}

		/// <summary>
		/// Returns the current task of each of the four chains in chain order; an index at or past
		/// a chain's length throws ArgumentOutOfRangeException.
		/// </summary>
		public IList<Task> GetAchievementTaskList()
		{
				IList<Task> taskList=new List<Task>();
				Task task1=achievementTasks1[GetAchievement(1)];
				Task task2=achievementTasks2[GetAchievement(2)];
				Task task3=achievementTasks3[GetAchievement(3)];
				Task task4=achievementTasks4[GetAchievement(4)];
				taskList.Add(task1);
				taskList.Add(task2);
				taskList.Add(task3);
				taskList.Add(task4);
				return taskList;
		}

		/// <summary>
		/// Reports where the current main task sits: 1-based position among non-trial main tasks,
		/// -1 - i for trial task i (trial 0 gives -1, trial 2 gives -3), or 0 when there is no
		/// current main task or it is in neither list.
		/// </summary>
		public int GetPushMapNormalTaskStep()
		{
		// Built once per instance; later changes to mainTasks do not reach the cached split.
		if (pushMapTaskList == null) {
			IList<Task> mainTasks = GetMainTask ();
			pushMapTaskList = new List<Task> ();
			trialTaskList=new List<Task>();
			for (int i = 0; i < mainTasks.Count; i++) {
					if (mainTasks[i].levelType!=2){
							pushMapTaskList.Add (mainTasks [i]);
					} else {

						trialTaskList.Add(mainTasks[i]);
					}
			}
		}
		// Null when the stored step has reached the end of mainTasks, which falls through to 0.
		Task taskStep=GetMainTasks ();
		for (int i = 0; i < pushMapTaskList.Count; i++) {
				if (taskStep  != null && taskStep .id == pushMapTaskList [i].id) {
						return i + 1;
				}
		}
		for(int i=0;i<trialTaskList.Count;i++)
		{
			if (taskStep != null && taskStep.id == trialTaskList [i].id) {
				return -1-i;
			}
		}
				// Zero is reached when every main task is done or the current id is in neither
				// list.
				return 0;
		}

		/// <summary>
		/// True when any of today's tasks is complete but its reward is unclaimed; drives a
		/// notification hint.
		/// </summary>
		public bool GetDailyTaskTipMessage()
		{
				bool isTaskIsCompleteButNotGetReward = false;
				IList<Task> dailyTasksList = GetTodayDailyTasks ();
				for (int i = 0; i < dailyTasksList.Count; i++) {
						if (!this.GetTaskIsGetReward (dailyTasksList [i].id) && GetTaskIsComplete (dailyTasksList [i].id)) {
								isTaskIsCompleteButNotGetReward = true;		
						}
				}
				return isTaskIsCompleteButNotGetReward;
		}

		/// <summary>
		/// Same check over the current task of each achievement chain.
		/// </summary>
		public bool GetAchievmentTaskTipMessage()
		{
			bool isTaskIsCompleteButNotGetReward = false;
			IList<Task> taskList=GetAchievementTaskList();
			for (int i = 0; i < taskList.Count; i++) {
				if (!this.GetTaskIsGetReward(taskList [i].id) && GetTaskIsComplete(taskList [i].id)) {
					isTaskIsCompleteButNotGetReward = true;		
				}
			}
			return isTaskIsCompleteButNotGetReward;
		}

	/// <summary>
	/// Maps a badge level to fixed positions in badgeTasks: levels 0 and 1 use [0], level 2 uses
	/// [1] and [2], level 3 uses [3] to [5], level 4 uses [6] to [8]; other levels log and return
	/// an empty list, and level 4 needs at least nine badge rows.
	/// </summary>
	public IList<Task> GetBadgeTasks(int badgeLevel)
	{
		
		IList<Task> tasks = new List<Task>();
		if (badgeLevel == 0) {
			tasks.Add (allTasks [badgeTasks [0].id]);
		} else if (badgeLevel == 1) {
			tasks.Add (allTasks [badgeTasks [0].id]);
		} else if (badgeLevel == 2) {
			tasks.Add (allTasks [badgeTasks [1].id]);
			tasks.Add (allTasks [badgeTasks [2].id]);
		} else if (badgeLevel == 3) {
			tasks.Add (allTasks [badgeTasks [3].id]);
			tasks.Add (allTasks [badgeTasks [4].id]);
			tasks.Add (allTasks [badgeTasks [5].id]);
		} else if (badgeLevel == 4) {
			tasks.Add (allTasks [badgeTasks [6].id]);
			tasks.Add (allTasks [badgeTasks [7].id]);
			tasks.Add (allTasks [badgeTasks [8].id]);
		} else {
			Debug.LogError ("Level out of range");
		}
		return tasks;
	}

	/// <summary>
	/// The step is an index into mainTasks; step == Count means all main tasks are done and yields
	/// null, while a larger stored step throws.
	/// </summary>
	public Task GetMainTasks()
	{
		int step = GetMainTasksStep ();
		if (step == mainTasks.Count)
		{
			return null;
		}
		Task task = mainTasks [step];
		return  task;
	}

	/// <summary>
	/// No bounds check; step must be a valid index into mainTasks.
	/// </summary>
	public Task GetMainTaskWithStepId(int step)
	{
		Task task = mainTasks [step];
		return task;
	}

	/// <summary>
	/// Seeds step 0 on first read, so a new player starts at the first main task.
	/// </summary>
	public int GetMainTasksStep()
	{
		if (!PlayerPrefs.HasKey (MAIN_TASK_STEP_KEY)) {
			PlayerPrefs.SetInt (MAIN_TASK_STEP_KEY,0,false);
		}
		int step = PlayerPrefs.GetInt (MAIN_TASK_STEP_KEY);
		return step;

	}

	/// <summary>
	/// Only stores the step; the new main task is not activated until BuildCurrentActiveTasks runs
	/// again.
	/// </summary>
	public void SetMainTasksStep(int detal)
	{
		PlayerPrefs.SetInt (MAIN_TASK_STEP_KEY,detal,true);
	}

	/// <summary>
	/// Linear search for a main task's step; -1 when the id is not a main task.
	/// </summary>
	public int GetTargetMainTaskStepById(int taskId)
	{
		int  index = -1;
		for(int i=0;i<mainTasks.Count;i++)
		{
			if(mainTasks[i].id==taskId)
			{
				index = i;
				break;
			}
		}
		return index;
	}

		//建立当前可享用的任务列表
		public void BuildCurrentActiveTasks()
		{

				// Replaces the whole active set, dropping every task added earlier, including
				// event-milestone and skill tasks added through other methods.
				currentActiveTasks = new Dictionary<string, IList<Task>> ();
				// Only the first incomplete task for the current badge level is activated, so
				// badge tasks progress one at a time in badgeTasks order.
				int badgeLevel = ServiceFactory.SharedFactory.GetBadgeService ().GetBadgeLevel();
				IList<Task> badegetasks=GetBadgeTasks (badgeLevel);
				int availableBadgeTaskID=-1;
				for(int i=0;i<badegetasks.Count;i++)
				{
						if(!GetTaskIsComplete(badegetasks[i].id))
						{
								availableBadgeTaskID=badegetasks[i].id;
								break;
						}
				}
				if(availableBadgeTaskID!=-1)
				{
						ActualAddActiveTask(allTasks[availableBadgeTaskID]);
		
				}
				
				int[] li=ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
				// The main task at the stored step, if any remain.
				Task currentMainTask=GetMainTasks();
				if(currentMainTask!=null)
				{
					ActualAddActiveTask(currentMainTask);
				}
				// This may regenerate today's list as a side effect; completed daily tasks are
				// left out so they stop counting.
				IList<Task> dailyTasks=GetTodayDailyTasks();
				for(int i=0;i<dailyTasks.Count;i++)
				{
					if(!GetTaskIsComplete(dailyTasks[i].id)){
						ActualAddActiveTask(allTasks[dailyTasks[i].id]);
					}
				}


				// Main tasks 6007 and 6003 are activated whatever the current step is.
				for (int i = 0; i < mainTasks.Count; i++ ) {
					if (mainTasks [i].id == 6007||mainTasks[i].id==6003) {
							ActualAddActiveTask(mainTasks[i]);
					}
				}

			// Adds the current task of each achievement chain, which needs every chain to be
			// non-empty.
			AddAchievementTask();
		}


	/// <summary>
	/// Event-milestone tasks enter the active set only through this call and leave through
	/// ReduceEventMilestoneTask.
	/// </summary>
	public void AddEventMilestoneTask(Task addTask){
	
		ActualAddActiveTask (addTask);
	}

	public void AddNextAchievementTask(Task task)
	{
		ActualAddActiveTask (task);
	}

	public void RemoveLastAchievmentTask(Task task)
	{
		ActualReduceUnactiveTask (task);
	}

		/// <summary>
		/// Activates the task at each chain's stored index; callers advancing a chain pair
		/// RemoveLastAchievmentTask with AddNextAchievementTask.
		/// </summary>
		public void AddAchievementTask(){
		ActualAddActiveTask(achievementTasks1[GetAchievement(1)]);
		ActualAddActiveTask(achievementTasks2[GetAchievement(2)]);
		ActualAddActiveTask(achievementTasks3[GetAchievement(3)]);
		ActualAddActiveTask(achievementTasks4[GetAchievement(4)]);

		}

		/// <summary>
		/// Collects the milestone tasks first and removes them afterwards, because removing from a
		/// list while a foreach walks it throws InvalidOperationException.
		/// </summary>
		public void ReduceEventMilestoneTask(){
		foreach (string key in currentActiveTasks.Keys) {
			List<Task> taskList = new List<Task>();
			foreach(Task task in currentActiveTasks[key]) {
				
				if (task.taskType == TaskType.EVENT_MILESTONE_TASK) {
					taskList.Add (task);
				}
			
			}

			foreach(Task task in taskList) {
				
				currentActiveTasks[key].Remove(task);
			}

		}
		}


	/// <summary>
	/// True for target types whose progress is read from current game state when the task is
	/// activated, instead of being built up from reported events.
	/// </summary>
	bool IsOwningTask(Task task)
	{
		return (task.targetType == TARGET_TYPE_CARD_UPGREDE ||
			task.targetType == TARGET_TYPE_COMPLETE_TASK ||
			task.targetType == TARGET_TYPE_GET_BADGE ||
			task.targetType == TARGET_TYPE_CARD_EVOLUTION ||
			task.targetType == TARGET_TYPE_PROP_UPGRADE ||
			task.targetType == TARGET_TYPE_TAIL_UPGRADE ||
			task.targetType == TARGET_TYPE_PET_UPGRADE
			);
	}

	/// <summary>
	/// Adds a task to its target-type bucket in currentActiveTasks; for state-based types it first
	/// computes progress from the owning services and can mark the task complete on the spot.
	/// Duplicates are not checked, so adding the same task twice leaves it in the bucket twice.
	/// </summary>
	void ActualAddActiveTask(Task task)
	{
				if(IsOwningTask(task))
				{
			UnityEngine.Debug.LogError(11111);
			int currentCount=0;
						// Tasks with required characters read the level through argument 1, the
						// others through -1, matching the two cases in the card service.
						if(task.targetType == TARGET_TYPE_CARD_UPGREDE)
						{
							if(task.characters.Count > 0)
							{
								currentCount=ServiceFactory.SharedFactory.GetCardService().GetLargestCharacterLevel(1);  //取到角色上阵到最高级卡牌的级别
								SetTaskProgressCurrentCount(task.id,currentCount);
							}else {
								currentCount=ServiceFactory.SharedFactory.GetCardService().GetLargestCharacterLevel(-1);  //取到角色非上阵的最高级卡牌的级别
								SetTaskProgressCurrentCount(task.id,currentCount);
							}

						}else if(task.targetType ==TARGET_TYPE_CARD_EVOLUTION){
				currentCount = ServiceFactory.SharedFactory.GetCardService().GetLargestCardStar();    //获得最大卡牌星级
							SetTaskProgressCurrentCount(task.id,currentCount);
						
						}else if(task.targetType == TARGET_TYPE_PROP_UPGRADE){
				// Progress is the highest tool level plus one; with tool levels 0, 2 and 1 the
				// count becomes 3.
				IList<ToolInGame> lists=ServiceFactory.SharedFactory.GetToolService().GetAllToolsData();    //获得当前数据中所有道具
							foreach(ToolInGame toolInGame in lists){	//遍历每一个道具
						//计算出最大等级
				if(ServiceFactory.SharedFactory.GetToolService().GetToolLevel(toolInGame.toolType)+1 >currentCount){
					currentCount=ServiceFactory.SharedFactory.GetToolService().GetToolLevel(toolInGame.toolType)+1;
								}
								
							}
							SetTaskProgressCurrentCount(task.id,currentCount);
				
						}else if(task.targetType == TARGET_TYPE_UPGRADE_ANY_TOOL_one){
							
				// When every tool's level is at least its data count minus two, the stored
				// progress is read and written back unchanged.
				IList<ToolInGame> lists=ServiceFactory.SharedFactory.GetToolService().GetAllToolsData();		//获得当前数据中所有道具
							bool checkResult=true;
							foreach(ToolInGame toolInGame in lists){
								int toolLevel=ServiceFactory.SharedFactory.GetToolService().GetToolLevel(toolInGame.toolType);
								if(toolLevel < toolInGame.toolData.Count-2)
								{
									checkResult = false;
								}
							}
							if(checkResult)
							{
								int processbuffer=this.GetTaskProgressCurrentCount(task.id);
								this.SetTaskProgressCurrentCount(task.id,processbuffer);
							}
						
						}else if(task.targetType == TARGET_TYPE_PET_UPGRADE_ONE){
							
				// When every pet is at its quality's top level, the stored progress is written
				// back unchanged.
				IList<Pet> pets = ServiceFactory.SharedFactory.GetPetDataService().GetAllPets();		     //获得当前数据中所有宠物
							bool petsResult = true;
							foreach(Pet pet in pets)
							{
								int topLevel=ServiceFactory.SharedFactory.GetGameDataService().GetPetTopLevelForQuality(pet.quality);      //获得最大宠物等级
								if(pet.level < topLevel)
								{
									petsResult = false;
								}
							}
							if(petsResult)
							{
								int currentProcessbuffer=this.GetTaskProgressCurrentCount(task.id);
								this.SetTaskProgressCurrentCount(task.id,currentProcessbuffer);
							}
				
						}else if(task.targetType == TARGET_TYPE_PAOPAO_UPGRADE_ONE){
				// When every tail is at its top level, the stored progress is written back
				// unchanged.
				IList<Tail> tails = ServiceFactory.SharedFactory.GetTailService().GetAllTails();			//获得当前数据中所有尾巴
							bool tailResult = true;
							foreach(Tail tail in tails)
							{
								if(tail.level <tail.topLevel)
								{
									tailResult = false;
								}
							}
							if(tailResult)
							{
						
								int currentProcessbuffer=this.GetTaskProgressCurrentCount(task.id);

								this.SetTaskProgressCurrentCount(task.id,currentProcessbuffer);
							}
				
						}else if (task.targetType == TARGET_TYPE_COMPLETE_TASK){
				// Only tasks 2015, 2163 and 2132 are computed: the count becomes 1 when each of
				// today's tasks has reached its target and had its reward claimed; other ids stay
				// at 0, and nothing is written unless the completion check below passes.
				if(task.id==2015||task.id==2163||task.id==2132)
				{
					bool taskresult= true;
					IList<Task> tasks=this.GetTodayDailyTasks();
					foreach(Task task1 in tasks)
					{
						if(task1.targetCount > this.GetTaskProgressCurrentCount(task1.id))
						{
							taskresult= false;
						}
						if(!this.GetTaskIsGetReward(task1.id))
						{
							taskresult= false;
						}
						
					}
					if(taskresult)
					{
						currentCount =1;
					}
				}
				}
						else if(TARGET_TYPE_PET_EQUIPMENT == task.targetType){
							// Progress is 1 or 0 from the pet service's equipment check, and is
							// always stored.
							if(ServiceFactory.SharedFactory.GetPetDataService ().GetIsHvaeOnyOnePetEquipMent ()) {
				currentCount = 1;
							} else {
				currentCount = 0;
							}
							SetTaskProgressCurrentCount(task.id, currentCount);
							
						}else if(task.targetType == TARGET_TYPE_TAIL_UPGRADE){
				// Progress is the highest tail level, starting from 0, so with no tails it stays
				// 0.
				IList<Tail> tails = ServiceFactory.SharedFactory.GetTailService().GetAllTails();     // 拿到所有的尾巴
							foreach(Tail tail in tails)
							{
								if(ServiceFactory.SharedFactory.GetTailService().GetTail(tail.id).level > currentCount) //从等级最高的尾巴开始 currentCount是大于0 的所以有等级的要拿最高
								{
									currentCount = ServiceFactory.SharedFactory.GetTailService().GetTail(tail.id).level;
								}
							}
							SetTaskProgressCurrentCount(task.id, currentCount);
							
						}else if(task.targetType==TARGET_TYPE_PET_UPGRADE){
				// Progress is the highest pet level, starting from 0.
				IList<Pet> pets = ServiceFactory.SharedFactory.GetPetDataService().GetAllPets();       // 拿到所有宠物
							foreach(Pet pet in pets)
							{
								if(ServiceFactory.SharedFactory.GetPetDataService().GetPet(pet.id).level > currentCount)
								{
									currentCount = ServiceFactory.SharedFactory.GetPetDataService().GetPet(pet.id).level;      //拿到最高的等级
								}
							}
							SetTaskProgressCurrentCount(task.id, currentCount);
							
						}else if(TARGET_TYPE_GET_BADGE == task.targetType){
				// Each of these four ids needs a minimum badge level (6002 at 2, 6005 at 3, 2184
				// at 4, 2035 at 5) to count as 1; any other id stays 0.
				int badgeLevel = ServiceFactory.SharedFactory.GetBadgeService ().GetBadgeLevel();
				Debug.LogError("level"+badgeLevel);
							if(task.id == 6002 && badgeLevel >= 2)
							{
								currentCount = 1;
							} else if(task.id == 6005 && badgeLevel >= 3)
							{
								currentCount = 1;
							} else if (task.id == 2184 && badgeLevel >= 4){
								currentCount = 1;
							} else if (task.id == 2035 && badgeLevel >= 5){
								currentCount = 1;
							}
						}

		// Achievements keep the full computed count, other tasks are capped at their target; for
		// example a count of 7 against a target of 5 stores 7 for an achievement and 5 for
		// anything else.
		if(currentCount >= task.targetCount)
				{
				if(task.taskType == TaskType.ACHIEVEMENT_TASK){
				
					SetTaskProgressCurrentCount(task.id, currentCount);
				}else{
					
					SetTaskProgressCurrentCount(task.id, task.targetCount);
				}
							
							SetTaskIsComplete(task.id, true);
							
						}
						
					
				}else{ // is not owing task
					// Event-counted tasks get a stored 0 only when no progress exists yet, so
					// saved progress survives reactivation.
					string key = TASK_PROGRESS_KEY + task.id;
					if (!PlayerPrefs.HasKey (key)) {
						SetTaskProgressCurrentCount (task.id, 0);
					}
					
				}
				// Buckets are created on demand, keyed by the task's target-type string.
				if (!currentActiveTasks.ContainsKey (task.targetType)) {
					
					currentActiveTasks.Add (task.targetType, new List<Task> ());
				}
				currentActiveTasks [task.targetType].Add (task);
		
	}

	/// <summary>
	/// Removes the first matching entry from the task's bucket; a target type with no bucket throws
	/// KeyNotFoundException.
	/// </summary>
	void ActualReduceUnactiveTask(Task reduceTask)
	{
		
		
		currentActiveTasks [reduceTask.targetType].Remove (reduceTask);
	}

		/// <summary>
		/// Looks each id up in allTasks, where an unknown id throws, and activates it through the
		/// same path as every other task.
		/// </summary>
		public void AddActiveTask(IList<int> AddTasksIdList)
		{
				for(int i=0;i<AddTasksIdList.Count;i++)
				{
					Debug.Log("i"+i+"AddTasksIdListCount="+AddTasksIdList.Count+"  --  "+ AddTasksIdList[i]+"????????-");
						Task task=allTasks[AddTasksIdList[i]];
						ActualAddActiveTask(task);
				}
		}

		/// <summary>
		/// Replaces the active skill set: every SKILL_TASK entry in every bucket is removed first,
		/// then the given ids are activated.
		/// </summary>
		public void AddSkillActiveTask(List<int> skilltasksid){
			Debug.Log(skilltasksid.Count+"----------------------");
			foreach(String key in currentActiveTasks.Keys)
			{
				// Walks backwards so removing entry i does not shift an entry that has not been
				// checked yet.
				for(int i = currentActiveTasks[key].Count-1; i >=0; i--)
				{
					if(currentActiveTasks[key][i].taskType==TaskType.SKILL_TASK)
					{
						ActualReduceUnactiveTask(currentActiveTasks[key][i]);
					}
				}
			}
			AddActiveTask(skilltasksid);
		}

		/// <summary>
		/// Removes the first active entry with this id from whichever bucket holds it, whatever its
		/// task type, and stops there.
		/// </summary>
		public void RemoveSkillTaskWithId(int taskid) {
			foreach(String key in currentActiveTasks.Keys) {
				for (int i = currentActiveTasks[key].Count-1; i >=0; i--) { 
					if(currentActiveTasks[key][i].id == taskid) {
						ActualReduceUnactiveTask(currentActiveTasks[key][i]);
						return;
					}				
				}
				
			}
		}


		/// <summary>
		/// Removes one active entry per id, found through that task's target-type bucket; a missing
		/// bucket is logged and the id skipped.
		/// </summary>
		public void ReduceUnactiveTask(IList<int> ReduceTasksIdList)
		{
				for(int i=0;i<ReduceTasksIdList.Count;i++)
				{
					Debug.Log ("noterror"+allTasks[ReduceTasksIdList[i]].targetType+" "+ReduceTasksIdList[i]);
						IList<Task> tasklist=null;
						// TryGetValue leaves tasklist null when no task of that target type is
						// active.
						currentActiveTasks.TryGetValue(allTasks[ReduceTasksIdList[i]].targetType,out tasklist);
						
						if(tasklist==null)
						{
								Debug.LogError("<color=green>Current ACTIVE TASK doesn't have reduced task!!!!!!!!:</color>");
						}
						else
						{
								for(int j=0;j<tasklist.Count;j++)
								{
										if(tasklist[j].id==ReduceTasksIdList[i])
										{
												ActualReduceUnactiveTask(tasklist[j]);
												break;
										}
								}
						}
			
				
				}
		}

		/// <summary>
		/// Zeroes progress of active disposable tasks that are not yet complete; completed ones
		/// keep their count.
		/// </summary>
		public void ResetDisposableTasks()
		{
				foreach(KeyValuePair<string, IList<Task>> k in currentActiveTasks)
				{
					foreach(Task task in k.Value)
					{
						if(task.isDisposable && !GetTaskIsComplete(task.id))
						{
							SetTaskProgressCurrentCount(task.id, 0);
						}
					}
				}
		}

		/// <summary>
		/// Zeroes progress of tasks 1008, 1009 and 1012 when active; OnKPIChanged counts these only
		/// while the player is in flight.
		/// </summary>
		public void ResetOneTimeConditionTask()
		{
			foreach(KeyValuePair<string, IList<Task>> k in currentActiveTasks)
			{
				foreach(Task task in k.Value)
				{
					if(task.id == 1008 || task.id == 1009 || task.id == 1012)
					{
						SetTaskProgressCurrentCount(task.id, 0);
					}
				}
			}
		}

		/// <summary>
		/// Applies a reported amount to every active task with this target type, after checking
		/// completion state, line-up characters, game mode and per-task conditions; completion
		/// triggers the notifications and side effects for the task's type.
		/// </summary>
		public void OnKPIChanged(string targetType, int amount)   //amount上下文传递过来的值
		{
		if (!currentActiveTasks.ContainsKey (targetType)) {
			return;
		}
		// The mode is tested as a bit mask against each task's targetMode further down.
		int mode=ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
		int[] lineUp=ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();      //上阵的角色情况

		IList<Task> targetTaskList = this.currentActiveTasks [targetType];
		for (int i = 0; i < targetTaskList.Count; i++) {
				// Skill and achievement tasks stay eligible after completion, skill tasks because
				// completion resets them and achievements because they keep counting past the
				// target.
				if (!this.GetTaskIsComplete (targetTaskList [i].id)||targetTaskList[i].taskType==TaskType.SKILL_TASK || targetTaskList[i].taskType==TaskType.ACHIEVEMENT_TASK) {
						bool isCharacterAvailable = true;
						IList<Card> cards = new List<Card> ();
						// -1 marks an empty line-up slot; the other entries are card ids resolved
						// through the card service.
						for (int k = 0; k < lineUp.Length; k++) {
								if (lineUp [k] != -1) {
									Card card = ServiceFactory.SharedFactory.GetCardService ().GetCard (lineUp [k]);
										cards.Add (card);
								}
						}

						// Every required character must be on a card in the line-up; one missing
						// character makes the task unavailable for this event.
						foreach (int character in targetTaskList[i].characters) {
							bool hasCharacter = false;
							for (int j = 0; j < cards.Count; j++) {
									if (cards [j].characterId == character) {
											hasCharacter = true;
											break;
									}
							}
							// For card upgrade and evolution, the default card's character also
							// satisfies a requirement.
							if (targetType == TARGET_TYPE_CARD_UPGREDE
								|| targetType == TARGET_TYPE_CARD_EVOLUTION) {
								if (ServiceFactory.SharedFactory.GetCardService ().GetDefaultCard ().characterId == character) {
										hasCharacter = true;
								}
							}

							if (!hasCharacter) {

									isCharacterAvailable = false;
									Debug.Log (isCharacterAvailable);
									break;
							}
						}

						// The task counts only when the current mode shares a bit with its
						// targetMode; targetMode 3 accepts mode 1 or 2 but not 4.
						if (isCharacterAvailable && (mode & targetTaskList[i].targetMode) > 0) {
								int currentCount = GetTaskProgressCurrentCount (targetTaskList[i].id);
								// A task already at or past its target, other than a skill task,
								// just accumulates the amount with no completion handling.
								if (currentCount >= targetTaskList[i].targetCount
								    && targetTaskList[i].taskType != TaskType.SKILL_TASK) {      
										this.SetTaskProgressCurrentCount (targetTaskList[i].id, amount + currentCount);
								} else {
									if (targetTaskList[i].id==370003) {
											Debug.LogError("currentCount ================="+currentCount);
										}
									// Default rule: complete when the stored count plus this
									// amount reaches the target.
									bool compelete = (amount + currentCount >= targetTaskList[i].targetCount);
									// These ids count only while the player's DoubleCoinManager
									// reports a duration of 0 or more; continue skips the task
									// with no progress recorded.
									if( targetTaskList[i].id == 2129 || targetTaskList[i].id == 3019 ||
									    targetTaskList[i].id == 3020 || targetTaskList[i].id == 3065 ||
									    targetTaskList[i].id == 3109 || targetTaskList[i].id == 3064 ||
									    targetTaskList[i].id == 3065 || targetTaskList[i].id == 3107 || 
									    targetTaskList[i].id == 3108){
										if (Player.sharedPlayer() == null || Player.sharedPlayer().GetComponent<DoubleCoinManager>().GetDuration() < 0) {
										continue;
									}
									} else if (targetTaskList[i].targetType == TARGET_TYPE_CARD_UPGREDE
									    || targetTaskList[i].targetType == TARGET_TYPE_CARD_EVOLUTION
									    || targetTaskList[i].targetType == TARGET_TYPE_PROP_UPGRADE
									    || targetTaskList[i].targetType == TARGET_TYPE_TAIL_UPGRADE
									    || TARGET_TYPE_SCORE_ADDITION == targetTaskList[i].targetType
									    || TARGET_TYPE_PET_UPGRADE == targetTaskList[i].targetType
									    || TARGET_TYPE_GET_BADGE == targetTaskList[i].targetType){

										Debug.LogError("hhhhhhhhhh");  //获得狗牌任务的
										// For state-based types amount is an absolute value:
										// completion compares it to the target directly, and
										// subtracting currentCount makes the later amount +
										// currentCount equal it. With current 3, amount 5 and
										// target 5 the task completes and stores 5.
										compelete=(amount >= targetTaskList[i].targetCount);
										amount-=currentCount;
									} else if (targetTaskList[i].targetType == TARGET_TYPE_GET_RANK) {
										// Rank tasks complete when the reported rank is at or
										// below the target number.
										compelete = (amount <= targetTaskList[i].targetCount);
									} else if (targetTaskList[i].id == 1008 || targetTaskList[i].id == 1009 || 
									           targetTaskList[i].id == 1012 || targetTaskList[i].id == 2035||
									           targetTaskList[i].id == 3010||targetTaskList[i].id == 3009||
									           targetTaskList[i].id == 3011||targetTaskList[i].id == 3012 ||
									           targetTaskList[i].id == 3056||targetTaskList[i].id == 3057||
									           targetTaskList[i].id == 3058||targetTaskList[i].id == 3059||
									           targetTaskList[i].id == 3099||targetTaskList[i].id == 3100||
									           targetTaskList[i].id == 3101||targetTaskList[i].id == 3102){
										// These ids count only while a player exists and isFlight
										// is set.
										if (Player.sharedPlayer() == null || !Player.sharedPlayer().isFlight) {
											continue;
										}
									} else if (targetTaskList[i].id == 1013 || targetTaskList[i].id == 3027 ||
									           targetTaskList[i].id == 3028 || targetTaskList[i].id == 3071|| 
									           targetTaskList[i].id == 3072||targetTaskList[i].id == 3114||
									           targetTaskList[i].id == 3113||targetTaskList[i].id == 3070||
									           targetTaskList[i].id == 3071){
										// These ids count only while the player's MagnetManager
										// duration is 0 or more.
										if (Player.sharedPlayer() == null || Player.sharedPlayer().GetComponent<MagnetManager>().GetDuration() < 0) {
											continue;
										}
									} else if (targetTaskList[i].id == 3037||targetTaskList[i].id == 3080||
									           targetTaskList[i].id == 3121) {
										// These ids count only when a pet is in use.
										if (ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet() == null) {
											continue;
										}
									} else if (targetTaskList[i].id == 3023 || targetTaskList[i].id == 3024 ||
									           targetTaskList[i].id == 3067 || targetTaskList[i].id == 3068 ||
									           targetTaskList[i].id == 3110 || targetTaskList[i].id == 3111){
										// These ids count only while the player's Shield duration
										// is 0 or more.
										if (Player.sharedPlayer() == null || Player.sharedPlayer().GetComponent<Shield>().GetDuration() < 0) {
											continue;
										}
									} else if (targetTaskList[i].id == 1011) {
										if (Player.sharedPlayer() == null || !Player.sharedPlayer().isFlight) {
											continue;
										}
									} else if (targetTaskList[i].targetType == TARGET_TYPE_STAR_GAME_CLASSIC) {
										// Classic-mode tasks have extra gates by id: 2007 needs
										// team number 2, 2021 and 2124 need the last underway
										// event to be type 0, 2026 and 2160 need a pet in use, and
										// 2031 needs event type 1.
										if (targetTaskList[i].id == 2007) {
											if(ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber()!=2){
									               continue;
							                	}
								        }else if(targetTaskList[i].id == 2021 || 
								                 targetTaskList[i].id == 2124) {
				                             		if (ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(ServiceFactory.SharedFactory.GetEventLocalService()
					                               	.ReadLastUnderwayEventId()).eventType!=0) {
					                             		continue;
					                             }
				                                } else if (targetTaskList[i].id == 2026
								                 || targetTaskList[i].id == 2160) {
									              if( ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet() == null) {
									             		continue;
									              }
								                }else if (targetTaskList[i].id == 2031) {
									            if ( ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(ServiceFactory.SharedFactory.GetEventLocalService()
									                                                                .ReadLastUnderwayEventId()).eventType!=1) {
										             continue;
									             }
								               } else if (targetTaskList[i].id == 2029) {
									            // Task 2029 accepts event types 0, 1 and 2 and skips
									            // any other type.
									            switch (ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(ServiceFactory.SharedFactory.GetEventLocalService()
					                                           	.ReadLastUnderwayEventId()).eventType) {
									           	 case 0:
										            break;
									             case 1:
										            break;
									             case 2:
										            break;
									             default:
										           continue;
								                }
							                }

									}


										// On completion achievements store the full total and
										// other tasks the target, then the completion flag is set
										// before the type-specific handling below.
										if (compelete) {

									 	if (targetTaskList[i].taskType == TaskType.ACHIEVEMENT_TASK) {
												this.SetTaskProgressCurrentCount (targetTaskList[i].id, amount + currentCount);
										} else {
									
												this.SetTaskProgressCurrentCount (targetTaskList[i].id, targetTaskList[i].targetCount);
										}
										this.SetTaskIsComplete (targetTaskList[i].id, true);
										// Skill tasks fire their skill and then reset progress and
										// completion, so the same skill can trigger again later in
										// the run.
										if (targetTaskList[i].taskType == TaskType.SKILL_TASK) {
												Debug.LogError ("skill task is compelete```");
												// fire skill
												ServiceFactory.SharedFactory.GetSkillService ().FireSkillWithTaskID (targetTaskList[i].id);
												// The borrow-power flag is set when this skill
												// task's type is TARGET_TYPE_JIELI and cleared for
												// any other skill.
												if (targetTaskList [i].targetType == TARGET_TYPE_JIELI) { //借力
                                                    SkillFireEffectmanager.GetFireSkillsInstance().SetIsJieliFired(true);
												} else {
                                                    SkillFireEffectmanager.GetFireSkillsInstance().SetIsJieliFired(false);
												}
												//reset task
												this.SetTaskProgressCurrentCount (targetTaskList[i].id, 0);
												this.SetTaskIsComplete (targetTaskList[i].id, false);
										}
										// Badge completion tweens the player's clockScale to 0
										// over 5 seconds, switches to success mode without
										// control, makes the player invincible for 5 seconds, then
										// shows the challenge page and fires the task's skill.
										if (targetTaskList[i].taskType == TaskType.BADGE_TASK) {

												HOTween.To (Player.sharedPlayer (), 5f, new TweenParms ().Prop ("clockScale", 0));
						
												Player.sharedPlayer ().isSuccessMode = true;
												Player.sharedPlayer ().isControl = false;
												Player.sharedPlayer ().InvincibleStart (5f, false);
												NotificationCenter.DefaultCenter.PostNotification (this, 
				                                                          NotificationConstant.INGAME_CHALLENGE_PAGE_SHOW);
												NotificationCenter.DefaultCenter.PostNotification (this, 
				                                                          NotificationConstant.REFRESH_IN_GAME_CHALLENGE_COUNT);
												ServiceFactory.SharedFactory.GetBadgeService ().SetCompleteBadgeTask (true);
												ServiceFactory.SharedFactory.GetSkillService ().FireSkillWithTaskID (targetTaskList[i].id);

												// When the guide is at index 10 or 11 it is moved to
												// index 10, step 9.
												if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 10 
					                              || ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 11) {
												
													ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(10);
													ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(9);
												}

										}
										// Completing a levelType 2 task in a mode with bit 1 set,
										// while the current main task is complete, shows the
										// finish panel unless the push-map page is open;
										// GetMainTasks must return a task here, since its id is
										// read.
										if (targetTaskList[i].levelType == 2 && (mode&1) > 0 
					                       && GetTaskIsComplete(GetMainTasks().id)) {
											// The push-map controller is found by a fixed child
											// path under the UI audio controller, so changing that
											// hierarchy breaks this lookup.
											bool mapBoolean=UIAudioController.sharedUIAudio().transform.GetChild(0)
												.GetChild(0).GetChild(14).GetComponent<PushMapController>().GetIsInPushMapPage();
											
												if (!mapBoolean) {
														Hashtable hash = new Hashtable ();
														hash.Add(NotificationConstant.IS_MOVE_OUT_3_SECONDE,false);
														NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.TASKFINISHPANELSHOW,hash);
												}
										}
										// Main-task completion refreshes the in-game main-task
										// tip.
										if (targetTaskList[i].taskType == TaskType.MAIN_TASK) {
												NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.REFRESH_IN_GAME_MAIN_TASK_TIP_NORMAL_MODE_COUNT);
										}
										// Milestone completion posts the finish page with the task
										// id under
										// EventMileStoneFinishPageController.EVENT_ID_KEY.
										if (targetTaskList[i].taskType == TaskType.EVENT_MILESTONE_TASK) {

												Hashtable hashtableEveventMilestone = new Hashtable();
												hashtableEveventMilestone.Add(EventMileStoneFinishPageController.EVENT_ID_KEY, targetTaskList[i].id);
												//Add tip message
												NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_EVENT_MILESTONE_FINISH_PAGE_SHOW, 
				                                                          hashtableEveventMilestone);
										}

								} else if (targetTaskList [i].targetType == TARGET_TYPE_GET_RANK) {
												// A rank that misses the target clears progress
												// rather than accumulating it.
												SetTaskProgressCurrentCount (targetTaskList[i].id, 0);
								} else {
										if (targetTaskList[i].id==370003) {
											Debug.LogError("targetTaskList[i].id==="+targetTaskList[i].id);
											Debug.LogError("amount=="+amount);
											Debug.LogError("currentCount=="+currentCount);
										}
										// Partial progress adds the amount; for state-based types
										// amount was already reduced, so the stored value equals
										// the reported absolute value.
										this.SetTaskProgressCurrentCount (targetTaskList[i].id, amount + currentCount);
				                        // Mode 4 refreshes the challenge counter, and modes 2 and
				                        // 16 refresh the main-task tip for main tasks only.
				                        if(mode == 4) {
					                            NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.REFRESH_IN_GAME_CHALLENGE_COUNT);
				                        } else if( mode == 2 || mode == 16) {
											if (targetTaskList[i].taskType == TaskType.MAIN_TASK) {
												NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.REFRESH_IN_GAME_MAIN_TASK_TIP_NORMAL_MODE_COUNT);
											}
										}
							}
						}
					}

				}
			}
		}
	}
