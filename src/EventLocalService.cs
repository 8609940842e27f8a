/*
 * Keeps per-device state for timed events in PreviewLabs PlayerPrefs, mostly under a fixed key
 * prefix followed by the event id, and decides each event's status from UnbiasedTime. SetEventList
 * must run first: it stores the event list that lookups and reminder scans read. It also calls
 * BuildEventMilestoneTask, which keeps a JSON list of landmark milestone tasks under one key,
 * prunes closed events, adds new ones and reloads the list as the Task cache read by
 * GetAllMilestoneTask and GetAssignEventTask. Task ids are the event id times 10000 plus the
 * landmark index, and dividing by 10000 recovers the owning event. The remaining members are
 * read-with-default and set pairs for reminders, groups, ranks, rank prizes and a pending score
 * upload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Event local service.
/// </summary>
public class EventLocalService : IEventLocalService {

	/// <summary>
	/// BuildEventMilestoneTask divides stored task ids by this to find the owning event, e.g.
	/// 370002 / 10000 = 37.
	/// </summary>
	private const int EVENT_TASK_SCALE = 10000;

	/// <summary>
	/// Prefix of the per-event group id key; the open id passed to the group methods is not part of
	/// the key.
	/// </summary>
	private const string EVENT_USER_GROUP_KEY = "EVENT_USER_GROUP_KEY_";


	private static string EVENT_LIMIT_COUNT_KEY = "EVENT_LIMIT_COUNT_KEY";
	private static string EVENT_DATE_MONTH_RECORD_KEY = "EVENT_DATE_MONTH_RECORD_KEY";
	private static string EVENT_DATE_DAY_RECORD_KEY = "EVENT_DATE_DAY_RECORD_KEY";
	private static string EVENT_STATUS_KEY = "EVENT_STATUS_KEY";
	private static string EVENT_MILESTONE_TASKS_KEY = "EVENT_MILESTONE_TASKS_KEY";

	private static string EVENT_CAMPAIGN_REMINDER_KEY = "EVENT_CAMPAIGN_REMINDER_";

	public static string EVENT_LIMIT_DATE_CHANGE_PREFIX = "EVENT_LIMIT_";
	private static string EVENT_REMINDER_DATE_CHANGE_PREFIX = "EVENT_REMINDER_";

	private static string UNDERWAY_EVENT_ID = "UNDERWAY_EVENT_ID";

	private static string EVENT_RANK_PRIZE_IS_GET_REWARD_KEY = "EVENT_RANK_PRIZE_IS_GET_REWARD_KEY";

	public static string USER_RANK_IN_EVENT_KEY= "USER_RANK_IN_EVENT_KEY";

	public static string IS_RANK_PRIZE_KEY = "IS_RANK_PRIZE_KEY";

	public static string PRE_GIVE_RANK_PRIZE_KEY = "PRE_GIVE_RANK_PRIZE_KEY";

	public static string UPDATE_EVENT_RANK_DATA_SUCCESS_KEY = "UPDATE_EVENT_RANK_DATA_SUCCESS_KEY";

	public static string EVENT_UPDATE_SCORE_KEY = "EVENT_UPDATE_SCORE_KEY";

	public static string EVENT_UPDATE_SCORE_SUCCESS_KEY = "EVENT_UPDATE_SCORE_SUCCESS_KEY";


	/// <summary>
	/// 每天要推送的徽章event是否已推送记录
	/// </summary>
	public static string DAILY_EVENT_IS_PUSH = "DAILY_EVENT_IS_PUSH";

	/// <summary>
	/// Public backing flag for netStat, so writes made straight to it skip the log in the setter.
	/// </summary>
	public static  bool _netStat = true;

	public static bool netStat
	{

		get
		{

			return _netStat;

		}

		set
		{
			Debug.Log("set _netStat value from " + _netStat + " to " + value);

			_netStat = value;

		}
	}

	public static bool isNormalDetailPage = true;

	public static bool updateEventDatasuccess = true;




	/// <summary>
	/// 活动任务field名字的生成规则
	/// </summary>
	/// <returns>The event task field name by event identifier.</returns>
	/// <param name="eventId">Event identifier.</param>
	/// <param name="landmark">Landmark.</param>
	public int GetEventTaskIdByEventId(int eventId, int landmark) {

		// Packs event id and landmark index into one task id, e.g. event 37, landmark 2 gives
		// 370002. Ids only stay unique while landmark counts stay below 10000.
		return eventId * EVENT_TASK_SCALE + landmark;

	}

	/// <summary>
	/// Event list from the last SetEventList call; lookups and reminder scans iterate it directly,
	/// so they throw until it is set.
	/// </summary>
	IList<EventInfo> allEvents;

	/// <summary>
	/// Task cache rebuilt at the end of BuildEventMilestoneTask; it stays null until SetEventList
	/// has run.
	/// </summary>
	IList<Task> milestoneTaskSave;

	public IList<EventInfo> GetAllEvents() {
		return allEvents;
	}

	/// <summary>
	/// Replaces the event list and immediately syncs the stored milestone tasks with the new list.
	/// </summary>
	public void SetEventList(IList<EventInfo> events) {
		allEvents = events;
		BuildEventMilestoneTask(allEvents);
	}

	/// <summary>
	/// Seeds the stored count from eventInstance.limitCount on first use. On a date change it
	/// resets the count again unless limitType is 2, whose count carries over. E.g. limitCount 5
	/// with 2 stored: a date change with limitType 1 returns 5, and with limitType 2 it returns 2.
	/// </summary>
	public int GetEventLimitCount(EventInfo eventInstance, bool isDateChange) {
		string limitCountKey = EVENT_LIMIT_COUNT_KEY + eventInstance.eventId;
		if (!PlayerPrefs.HasKey(limitCountKey))
		{
			PlayerPrefs.SetInt(limitCountKey, eventInstance.limitCount, true);
		}


		int limitCount;
		if (isDateChange && (eventInstance.limitType != 2))
		{
			PlayerPrefs.SetInt(limitCountKey, eventInstance.limitCount, true);
			limitCount = PlayerPrefs.GetInt(limitCountKey);
		}
		else
		{
			limitCount = PlayerPrefs.GetInt(limitCountKey);

		}
		return limitCount;
	}

	/// <summary>
	/// Overwrites the remaining count that GetEventLimitCount returns until its next reset.
	/// </summary>
	public void SetEventLimitCount(EventInfo eventInstance, int limitCount) {
		string limitCountKey = EVENT_LIMIT_COUNT_KEY + eventInstance.eventId;
		PlayerPrefs.SetInt(limitCountKey, limitCount, true);
	}

	/// <summary>
	/// Uses UnbiasedTime instead of the device clock. For limitType 1 the daily window includes the
	/// start minute and excludes the end minute, and an end minute of 0 shuts the window at the
	/// start of that hour.
	/// </summary>
	public EventStatus GetEventStatus(EventInfo eventInstance)
	{
		// Checks run in order: before startDate, then after endDate, and only limitType 1 then
		// consults the daily window. E.g. a 9:30 to 18:15 window is open at 9:30 and 18:14 but not
		// at 9:29 or 18:15.
		DateTime serverTime = UnbiasedTime.Instance.Now();
		if (serverTime < eventInstance.startDate) {

			return EventStatus.PRE_OPEN;

		}
		if (serverTime > eventInstance.endDate) {

			return EventStatus.CLOSED;

		}
		if (eventInstance.limitType != 1)
		{
			return EventStatus.OPEN;
		}

		// Any minute of an hour strictly between the start and end hours is inside the window.
		if (serverTime.Hour > eventInstance.dailyStartTimeHhour && serverTime.Hour < eventInstance.dailyEndTimeHour)
		{
			return EventStatus.OPEN;
		}

		if (serverTime.Hour == eventInstance.dailyStartTimeHhour && serverTime.Minute >= eventInstance.dailyStartTimeMinute)
		{
			return EventStatus.OPEN;
		}

		if (serverTime.Hour == eventInstance.dailyEndTimeHour && serverTime.Minute < eventInstance.dailyEndTimeMinute && eventInstance.dailyEndTimeMinute != 0)
		{
			return EventStatus.OPEN;
		}

		return EventStatus.NOT_IN_WINDOW;

	}


	/// <summary>
	/// Linear search by id; it logs an error and returns null when the id is not in the list.
	/// </summary>
	public EventInfo GetAssignEventInfo(int eventId) {

		IList<EventInfo> events = allEvents;

		for (int i = 0; i < events.Count; i++) {
			if (events [i].eventId == eventId) {

				return events [i];
			}
		}

		Debug.LogError ("ID isn't exist");

		return null;

	}

	/// <summary>
	/// Stores a month and day per keyPrefix, so separate callers track date changes independently.
	/// It returns true on the first call and whenever today differs, and stores today in both
	/// cases. Only month and day are compared, not the year.
	/// </summary>
	public bool DateChange(string keyPrefix) {
		DateTime now = UnbiasedTime.Instance.Now();

		if (!PlayerPrefs.HasKey(keyPrefix + EVENT_DATE_MONTH_RECORD_KEY))
		{
			PlayerPrefs.SetInt(keyPrefix + EVENT_DATE_MONTH_RECORD_KEY, now.Month, true);
			PlayerPrefs.SetInt(keyPrefix + EVENT_DATE_DAY_RECORD_KEY, now.Day, true);
			return true;
		}
		if (PlayerPrefs.GetInt(keyPrefix + EVENT_DATE_MONTH_RECORD_KEY) == now.Month && PlayerPrefs.GetInt(keyPrefix + EVENT_DATE_DAY_RECORD_KEY) == now.Day)
		{
			return false;
		}
		PlayerPrefs.SetInt(keyPrefix + EVENT_DATE_MONTH_RECORD_KEY, now.Month, true);
		PlayerPrefs.SetInt(keyPrefix + EVENT_DATE_DAY_RECORD_KEY, now.Day, true);
		return true;
	}


	/// <summary>
	/// Parses the stored JSON into Task objects for the cache, filling the fields the JSON lacks
	/// with empty or false values.
	/// </summary>
	private IList<Task> ReadEventMilestoneTask() {
		IList<Task> milestoneTaskList = new List<Task>();
		string output = PlayerPrefs.GetString(EVENT_MILESTONE_TASKS_KEY);
		JsonData root = JsonMapper.ToObject(output);
		for (int i = 0; i < root.Count; ++i) {
			Task task = new Task();
			task.id = int.Parse(root[i]["id"].ToString());
			task.taskType = TaskType.EVENT_MILESTONE_TASK;
			task.targetMode = int.Parse(root[i]["tgM"].ToString());
			task.characters = new HashSet<int>();
			task.isDisposable = false;
			task.targetType = root[i]["tgT"].ToString();
			task.targetCount = int.Parse(root[i]["tgC"].ToString());
			task.disc = string.Empty;
			task.rewards = new List<Reward>();
			// Rewards are read in order, and the loop stops at the first entry whose reT is
			// missing or blank, so any entries after it are dropped.
			for (int j = 0; j < root[i]["re"].Count; ++j) {
				if (root[i]["re"][j]["reT"] == null || root[i]["re"][j]["reT"].ToString().Trim().Length == 0) {
					break;
				} else {
					Reward reward = new Reward();
					reward.rewardType = root[i]["re"][j]["reT"].ToString();
					reward.rewardCount = int.Parse (root[i]["re"][j]["reC"].ToString ());
					task.rewards.Add(reward);
				}
			}
			milestoneTaskList.Add(task);
		}
		return milestoneTaskList;
	}


	/// <summary>
	/// Same parse, but into EventTask, whose short field names match the JSON, so
	/// BuildEventMilestoneTask can edit the list and serialize it again.
	/// </summary>
	private IList<EventTask> ReadEventMilestoneEventTask() {
		IList<EventTask> milestoneTaskList = new List<EventTask>();
		string output = PlayerPrefs.GetString(EVENT_MILESTONE_TASKS_KEY);
		JsonData root = JsonMapper.ToObject(output);
		for (int i = 0; i < root.Count; ++i) {
			EventTask task = new EventTask();
			task.id = int.Parse(root[i]["id"].ToString());
			task.tsT = TaskType.EVENT_MILESTONE_TASK;
			task.tgM = int.Parse(root[i]["tgM"].ToString());
			task.tgT = root[i]["tgT"].ToString();
			task.tgC = int.Parse(root[i]["tgC"].ToString());
			task.re = new List<EventReward>();
			for (int j = 0; j < root[i]["re"].Count; ++j) {
				if (root[i]["re"][j]["reT"] == null || root[i]["re"][j]["reT"].ToString().Trim().Length == 0) {
					break;
				} else {
					EventReward reward = new EventReward();
					reward.reT = root[i]["re"][j]["reT"].ToString();
					reward.reC = int.Parse(root[i]["re"][j]["reC"].ToString());
					task.re.Add(reward);
				}
			}
			milestoneTaskList.Add(task);
		}
		return milestoneTaskList;
	}


	public IList<Task> GetAllMilestoneTask() {

		return milestoneTaskSave;

	}

	/// <summary>
	/// Linear search of the cache; it returns null when no task has this id.
	/// </summary>
	public Task GetAssignEventTask(int id) {

		IList<Task> dy = GetAllMilestoneTask ();

		for (int i = 0; i < dy.Count; i++) {
			if (dy [i].id == id) {
				return dy[i];
			}
		}
		return null;

	}



	public void BuildEventMilestoneTask(IList<EventInfo> events) {

		// First run only: seeds tasks for every event whose eventType is not 1, whatever its
		// status. The pass below then removes the tasks of closed events.
		if (!PlayerPrefs.HasKey(EVENT_MILESTONE_TASKS_KEY)) {
			IList<EventTask> milestoneTaskList = new List<EventTask>();
			for (int i = 0; i < events.Count; ++i)

			{

				if (events[i].eventType != 1) {

					ActualBuildEventMilestoneTask(events[i], milestoneTaskList);

				}



			}


			string initialSave = JsonMapper.ToJson(milestoneTaskList);
			PlayerPrefs.SetString(EVENT_MILESTONE_TASKS_KEY, initialSave, false);
		}



		// This local list shadows the field of the same name; the field is replaced only at the
		// end.
		IList<EventTask> milestoneTaskSave = ReadEventMilestoneEventTask();
		for (int i = 0; i < events.Count; ++i) {

			bool exist = false; //这个赛事里程碑任务存储里存不存在

			bool outOfdate = false; //赛事过期但什么都没拿的过期了

			// True when a group id is stored for the event and its rank prize is not yet taken,
			// meaning a rank reward may still be owed.
			bool isGetRankReward = ( ServiceFactory.SharedFactory.GetEventLocalService ().GetUserGroupId (events [i].eventId, ServiceFactory.SharedFactory.GetUserService ().GetUserOpenID ()) != -1 ) && !ServiceFactory.SharedFactory.GetEventLocalService ().GetEventRankPrizeIsGetReward (events [i].eventId);

			IList<EventTask> deleteList = new List<EventTask> ();

			// A closed event keeps its tasks only while a rank reward may be owed; otherwise all
			// of its tasks are dropped. E.g. closed event 37 with no stored group loses ids 370000
			// and up.
			if (GetEventStatus (events [i]) == EventStatus.CLOSED) {
				

				if (!isGetRankReward) {



					outOfdate = true;
				}


			}				






			for (int j = 0; j < milestoneTaskSave.Count; ++j) {

				// exist is set even for tasks being deleted, so an expired event's tasks are not
				// rebuilt.
				if (milestoneTaskSave [j].id / EVENT_TASK_SCALE == events [i].eventId) {

					exist = true;

					if (outOfdate) {

						deleteList.Add (milestoneTaskSave [j]);

					}

				}
			}

			// Removal waits until after the scan, so the list is not changed while it is being
			// indexed.
			for (int i1 = 0; i1 < deleteList.Count; i1++) {

				milestoneTaskSave.Remove (deleteList[i1]);

			}







			// Events that have no stored tasks yet and are not closed get tasks appended, which
			// leaves the entries of other events untouched.
			if (!exist  && GetEventStatus (events [i]) != EventStatus.CLOSED && events [i].eventType != 1) {
				ActualBuildEventMilestoneTask(events[i], milestoneTaskSave);
			}
		}



		// Saves the merged list, then rereads it as Task objects so the cache matches what was
		// saved.
		string save = JsonMapper.ToJson(milestoneTaskSave);
		PlayerPrefs.SetString(EVENT_MILESTONE_TASKS_KEY, save, true);
		this.milestoneTaskSave = ReadEventMilestoneTask();

	}

	/// <summary>
	/// Appends one task per landmark prize. The id comes from GetEventTaskIdByEventId with the
	/// landmark index, the target is the event's markType, and the target count is that landmark's
	/// markCount. Rewards copy each prize's type and count.
	/// </summary>
	private void ActualBuildEventMilestoneTask(EventInfo eventInstance, IList<EventTask> milestoneTaskList)
	{
		for (int i = 0; i < eventInstance.eventLandMarkPrize.Count; ++i)
		{
			EventTask task = new EventTask();
			task.id = GetEventTaskIdByEventId(eventInstance.eventId, i);
			task.tsT = TaskType.EVENT_MILESTONE_TASK;
			task.tgM = 8;//8 - 任务温度判定，表示任务为达成某个数目。
			task.tgT = eventInstance.markType;
			task.tgC = eventInstance.eventLandMarkPrize [i].markCount;

			task.re = new List<EventReward>();
			for (int j = 0; j < eventInstance.eventLandMarkPrize [i].markPrize.Count; ++j) {

				EventReward reward = new EventReward();
				reward.reT = eventInstance.eventLandMarkPrize[i].markPrize[j].type;
				reward.reC = eventInstance.eventLandMarkPrize[i].markPrize[j].count;
				task.re.Add(reward);
			}

			milestoneTaskList.Add(task);
		}
	}


	public void ReduceEventMilestoneTask() {

	}

	/// <summary>
	/// Returns the first OPEN event of eventType 0 in list order, or null if there is none; it
	/// reports the match through LogError.
	/// </summary>
	public EventInfo GetDailyReminderEvent()
	{

		IList<EventInfo> events = allEvents;
		foreach (EventInfo eventInfo in events)
		{
			if (eventInfo.eventType == 0 && GetEventStatus(eventInfo) == EventStatus.OPEN)
			{

				UnityEngine.Debug.LogError("daily event open!! "+eventInfo.name);
					return eventInfo;
			}
		}
		return null;
	}



	/// <summary>
	/// Stores false on the first read so the key exists; PushDailyEventComplete sets it to true.
	/// </summary>
	public bool GetDailyEventIsPush(int eventId)
	{
		if (!PlayerPrefs.HasKey(DAILY_EVENT_IS_PUSH + eventId))
		{
			PlayerPrefs.SetBool(DAILY_EVENT_IS_PUSH + eventId, false, true);
		}
		return PlayerPrefs.GetBool(DAILY_EVENT_IS_PUSH+eventId);
	}

	public void PushDailyEventComplete(int eventId)
	{
		PlayerPrefs.SetBool(DAILY_EVENT_IS_PUSH+eventId, true, true);
	}



	/// <summary>
	/// Each open event of eventType 2 is returned only once. Its reminder key is written as it is
	/// added, and any event that already has the key is skipped.
	/// </summary>
	public IList<EventInfo> GetCampaignReminderEvents() {
		IList<EventInfo> events = allEvents;
		IList<EventInfo> eventsToRemind = new List<EventInfo>();
		foreach (EventInfo eventInfo in events)
		{

			if (eventInfo.eventType == 2 && GetEventStatus(eventInfo) == EventStatus.OPEN
			    && !PlayerPrefs.HasKey(EVENT_CAMPAIGN_REMINDER_KEY+eventInfo.eventId))
			{
				PlayerPrefs.SetBool(EVENT_CAMPAIGN_REMINDER_KEY + eventInfo.eventId, true, true);
				eventsToRemind.Add(eventInfo);
			}
		}
		return eventsToRemind;
	}

	public void SaveUnderwayEventId(int eventId) {
		PlayerPrefs.SetInt(UNDERWAY_EVENT_ID, eventId, true);
	}

	public int ReadLastUnderwayEventId() {
		if (!PlayerPrefs.HasKey(UNDERWAY_EVENT_ID))
		{
		}
		return PlayerPrefs.GetInt (UNDERWAY_EVENT_ID);
	}

	/// <summary>
	/// Returns -1 when no group id is stored; BuildEventMilestoneTask reads -1 as no rank reward
	/// owed.
	/// </summary>
	public int GetUserGroupId(int eventId, string openId) {

		if (!PlayerPrefs.HasKey(EVENT_USER_GROUP_KEY + eventId))
		{
			return -1;
		}
		return PlayerPrefs.GetInt(EVENT_USER_GROUP_KEY + eventId);
	}

	public void SetUserGroupId(int eventId, string openId, int groupId) {

		PlayerPrefs.SetInt (EVENT_USER_GROUP_KEY + eventId, groupId, true);

	}

	/// <summary>
	/// Defaults to false and stores that value, until GiveEventRankPrize marks the prize as taken.
	/// </summary>
	public bool GetEventRankPrizeIsGetReward(int eventId)
	{
		if (!PlayerPrefs.HasKey(EVENT_RANK_PRIZE_IS_GET_REWARD_KEY + eventId))
		{
			PlayerPrefs.SetBool(EVENT_RANK_PRIZE_IS_GET_REWARD_KEY + eventId, false, true);
		}
		return PlayerPrefs.GetBool(EVENT_RANK_PRIZE_IS_GET_REWARD_KEY + eventId);
	}

	public void GiveEventRankPrize(int eventId) {

		PlayerPrefs.SetBool(EVENT_RANK_PRIZE_IS_GET_REWARD_KEY + eventId, true, true);

	}

	/// <summary>
	/// Returns -1 when no rank is stored for the event.
	/// </summary>
	public int GetUserRankInEvent(int eventId) {
		if (!PlayerPrefs.HasKey(USER_RANK_IN_EVENT_KEY + eventId))
		{
			return -1;
		}
		return PlayerPrefs.GetInt(USER_RANK_IN_EVENT_KEY + eventId);


	}

	public void SetUserRankInEvent(int eventId, int rank) {

		PlayerPrefs.SetInt (USER_RANK_IN_EVENT_KEY + eventId, rank, true);

	}

	private void ResetUpdateEventRankDataSuccess(int eventId)
	{
		PlayerPrefs.SetBool (UPDATE_EVENT_RANK_DATA_SUCCESS_KEY + eventId, false, true);
	}



	/// <summary>
	/// Sets the flag that SaveUpdateScoreParm clears for the same event.
	/// </summary>
	public void UpdateEventRankDataSuccess(int eventId) {


		PlayerPrefs.SetBool (UPDATE_EVENT_RANK_DATA_SUCCESS_KEY + eventId, true, true);    

	}

	public bool GetUpdateEventRankDataSuccess(int eventId) {

		if (!PlayerPrefs.HasKey (UPDATE_EVENT_RANK_DATA_SUCCESS_KEY + eventId)) {
			PlayerPrefs.SetBool (UPDATE_EVENT_RANK_DATA_SUCCESS_KEY + eventId, false, true);    


		}
		return PlayerPrefs.GetBool (UPDATE_EVENT_RANK_DATA_SUCCESS_KEY + eventId);    

	}

	/// <summary>
	/// Clears the event's rank-data success flag, then stores the param as a one-element JSON array
	/// under a single key, replacing any param saved before.
	/// </summary>
	public void SaveUpdateScoreParm(UpdateScoreParamJson param) {

		ResetUpdateEventRankDataSuccess (param.eventId);

		Debug.LogError ("存parm");

		UpdateScoreParamJson[] paramsList = { param };

		string saveString = JsonMapper.ToJson (paramsList);

		PlayerPrefs.SetString (EVENT_UPDATE_SCORE_KEY, saveString, true);
	}

	/// <summary>
	/// Reads the first element saved by SaveUpdateScoreParm. Each field is parsed by name, so the
	/// JSON must carry every one of them.
	/// </summary>
	public UpdateScoreParam ReadUPdateScoreParm() {

		string output = PlayerPrefs.GetString(EVENT_UPDATE_SCORE_KEY);
		JsonData root = JsonMapper.ToObject(output);
		string openId = root [0]["openId"].ToString ();
		int eventId = int.Parse (root [0] ["eventId"].ToString ());
		int score = int.Parse (root [0] ["score"].ToString ());
		int scoreMultiple = int.Parse (root [0] ["scoreMultiple"].ToString ());
		int member1 = int.Parse (root [0] ["member1"].ToString ());
		int member2 = int.Parse (root [0] ["member2"].ToString ());
		int member3 = int.Parse (root [0] ["member3"].ToString ());
		int member4 = int.Parse (root [0] ["member4"].ToString ());
		int petId = int.Parse (root [0] ["petId"].ToString ());
		int petLevel = int.Parse (root [0] ["petLevel"].ToString ());
		int tailId = int.Parse (root [0] ["tailId"].ToString ());
		int tailLevel = int.Parse (root [0] ["tailLevel"].ToString ());
		int badgeId = int.Parse (root [0] ["badgeId"].ToString ());
		Debug.LogError ("读取上传赛事数据 徽章等级" + badgeId);


		UpdateScoreParam upd = new UpdateScoreParam ();
		upd.openId = openId;
		upd.eventId = eventId;
		upd.score = score;
		// The stored integer is divided by 1000, e.g. 1500 becomes 1.5f.
		upd.scoreMultiple = scoreMultiple / (float)1000;
		upd.member1 = member1;
		upd.member2 = member2;
		upd.member3 = member3;
		upd.member4 = member4;
		upd.petId = petId;
		upd.petLevel = petLevel;
		upd.tailId = tailId;
		upd.tailLevel = tailLevel;
		upd.petLevel = petLevel;
		upd.badgeId = badgeId;

		return upd;
	}

	public void SetLastUpdateScoreParmSuccess(bool boolean) {

		PlayerPrefs.SetBool (EVENT_UPDATE_SCORE_SUCCESS_KEY, boolean, true);    

	}

	/// <summary>
	/// Defaults to true when absent, unlike the rank-data flag, which defaults to false.
	/// </summary>
	public bool GetLastUpdateScoreParmSuccess() {

		if (!PlayerPrefs.HasKey (EVENT_UPDATE_SCORE_SUCCESS_KEY)) {
			PlayerPrefs.SetBool (EVENT_UPDATE_SCORE_SUCCESS_KEY,true, true);    


		}
		return PlayerPrefs.GetBool (EVENT_UPDATE_SCORE_SUCCESS_KEY);    

	}

	/// <summary>
	/// 返回某个活动里程碑任务是否全部奖励都拿光了 
	/// </summary>
	/// <returns><c>true</c>, if milestone task reward is all get was evented, <c>false</c> otherwise.</returns>
	/// <param name="eventId">Event identifier.</param>
	public bool GetEventMilestoneTaskRewardIsAllGet(int eventId) {


		// Returns false as soon as one landmark task is complete with its reward unclaimed;
		// incomplete tasks do not count against the result. eventId must be in the loaded list,
		// because GetAssignEventInfo returns null otherwise and the loop dereferences it.
		bool isAllGet = true;

		EventInfo eventInfo = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(eventId);

		for (int i = 0; i < eventInfo.eventLandMarkPrize.Count; i++) {

			int eventTaskId = ServiceFactory.SharedFactory.GetEventLocalService ().GetEventTaskIdByEventId (eventInfo.eventId, i);
			Task eventTask = ServiceFactory.SharedFactory.GetEventLocalService ().GetAssignEventTask (eventTaskId);

			if (ServiceFactory.SharedFactory.GetTaskService ().GetTaskIsComplete(eventTaskId) && !ServiceFactory.SharedFactory.GetTaskService ().GetTaskIsGetReward(eventTaskId)) {
				isAllGet = false;
				break;
			} 
		}

		return isAllGet;

	}


}
