/*
 * Tests the local event service using the event list the game server sends, read here from
 * EventInfoList.txt through Serializer. It covers event status from dates and daily windows, daily
 * entry limits, milestone tasks and their rewards, dropping closed events, rank prizes, the saved
 * score upload, the event market and challenge balls. Several tests replay by hand the calls a
 * page makes, so the order of those calls follows the screens. State lives in
 * PreviewLabs.PlayerPrefs, which one test reloads from disk to prove a value was written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class EventLocalTests : GameTest
{
	readonly IEventLocalService events;

	public EventLocalTests()
	{
		events = ServiceFactory.SharedFactory.GetEventLocalService();
	}

	// The event list as the game server sends it (the server stand-in serves this file).
	static List<EventInfo> ServerEvents()
	{
		// A new list is deserialised on each call, so a test that has edited EventInfo fields can
		// get the sent values back.
		return (List<EventInfo>)Serializer.BytesToObject(File.ReadAllBytes(System.IO.Path.Combine(AppContext.BaseDirectory, "EventInfoList.txt")), typeof(List<EventInfo>));
	}

	/// <summary>
	/// Only the four daily window fields change. The start and end dates stay as sent.
	/// </summary>
	static void Window(EventInfo e, int startHour, int startMinute, int endHour, int endMinute)
	{
		e.dailyStartTimeHhour = startHour;
		e.dailyStartTimeMinute = startMinute;
		e.dailyEndTimeHour = endHour;
		e.dailyEndTimeMinute = endMinute;
	}

	int TaskId(int eventId, int landmark)
	{
		return events.GetEventTaskIdByEventId(eventId, landmark);
	}

	[Fact]
	public void AnEventIsOpenBetweenItsDatesAndInsideItsDailyWindow()
	{
		events.SetEventList(ServerEvents());
		EventInfo daily = events.GetAssignEventInfo(100000);
		EventInfo timed = events.GetAssignEventInfo(100001);
		DateTime now = DateTime.Now;
		// Event 100000 is open with the sent data and is the event offered as the daily reminder.
		Assert.Equal(EventStatus.OPEN, events.GetEventStatus(daily));
		Assert.Same(daily, events.GetDailyReminderEvent());

		// A window an hour ahead leaves 100000 open, so its daily window is not applied. The same
		// window puts 100001 in NOT_IN_WINDOW.
		Window(daily, now.Hour + 1, 0, now.Hour + 2, 0);
		Assert.Equal(EventStatus.OPEN, events.GetEventStatus(daily));
		Window(timed, now.Hour + 1, 0, now.Hour + 2, 0);
		Assert.Equal(EventStatus.NOT_IN_WINDOW, events.GetEventStatus(timed));
		// Bounds for 100001: a window starting at the current minute counts as open, one ending
		// two minutes from now counts as open, and one that ended at the start of this hour does
		// not.
		Window(timed, now.Hour, now.Minute, now.Hour + 2, 0);
		Assert.Equal(EventStatus.OPEN, events.GetEventStatus(timed));
		Window(timed, now.Hour - 1, 0, now.Hour, now.Minute + 2);
		Assert.Equal(EventStatus.OPEN, events.GetEventStatus(timed));
		Window(timed, now.Hour - 1, 0, now.Hour, 0);
		Assert.Equal(EventStatus.NOT_IN_WINDOW, events.GetEventStatus(timed));

		// Dates win over the window. A start tomorrow gives PRE_OPEN, and an end a minute ago
		// gives CLOSED. A closed event is no longer offered as the daily reminder, and an unknown
		// id gives null.
		timed.startDate = now.AddDays(1);
		Assert.Equal(EventStatus.PRE_OPEN, events.GetEventStatus(timed));
		daily.endDate = now.AddMinutes(-1);
		Assert.Equal(EventStatus.CLOSED, events.GetEventStatus(daily));
		Assert.Null(events.GetDailyReminderEvent());
		Assert.Null(events.GetAssignEventInfo(4242));
	}

	[Fact]
	public void EntriesAreCountedDownAndRefilledOnANewDayExceptForLimitType2()
	{
		events.SetEventList(ServerEvents());
		EventInfo daily = events.GetAssignEventInfo(100000);
		EventInfo kept = events.GetAssignEventInfo(100002);
		// limitType 2 marks an event whose entry count is not refilled on a new day.
		kept.limitType = 2;
		string prefix = EventLocalService.EVENT_LIMIT_DATE_CHANGE_PREFIX;
		// The first DateChange for a prefix reports true and records today. Later calls on the
		// same day report false.
		Assert.True(events.DateChange(prefix));
		Assert.False(events.DateChange(prefix));

		// What the detail page does when a run starts.
		events.SetEventLimitCount(daily, events.GetEventLimitCount(daily, false) - 1);
		events.SetEventLimitCount(kept, events.GetEventLimitCount(kept, false) - 1);
		Assert.Equal(4, events.GetEventLimitCount(daily, events.DateChange(prefix)));

		// Writing yesterday's month and day under the prefix makes DateChange see a new day. The
		// daily event refills to 5, the limit-type-2 event keeps 4, and the next call is false
		// again.
		DateTime yesterday = DateTime.Now.AddDays(-1);
		PlayerPrefs.SetInt(prefix + "EVENT_DATE_MONTH_RECORD_KEY", yesterday.Month);
		PlayerPrefs.SetInt(prefix + "EVENT_DATE_DAY_RECORD_KEY", yesterday.Day);
		bool newDay = events.DateChange(prefix);
		Assert.True(newDay);
		Assert.Equal(5, events.GetEventLimitCount(daily, newDay));
		Assert.Equal(4, events.GetEventLimitCount(kept, newDay));
		Assert.False(events.DateChange(prefix));
	}

	[Fact]
	public void MilestoneTasksCountInEventRunsAndTheirRewardsAreTakenOnce()
	{
		events.SetEventList(ServerEvents());
		// The sent list yields 8 milestone tasks. Event 100001 has none, since its landmark 0 task
		// is null.
		Assert.Equal(8, events.GetAllMilestoneTask().Count);
		Assert.Null(events.GetAssignEventTask(TaskId(100001, 0)));
		Task second = events.GetAssignEventTask(TaskId(100000, 1));
		Assert.Equal(TaskType.EVENT_MILESTONE_TASK, second.taskType);
		Assert.Equal(TaskService.TARGET_TYPE_COLLECT_COIN, second.targetType);
		Assert.Equal(50, second.targetCount);
		Assert.Equal(new[] { ("t008", 200), ("t009", 20) }, second.rewards.Select(r => (r.rewardType, r.rewardCount)));

		// What the detail page does when a run of event 100000 starts.
		ITaskService tasks = ServiceFactory.SharedFactory.GetTaskService();
		// The running set is reset first, then the four landmarks of 100000 are added in order, as
		// the detail page does.
		tasks.ReduceEventMilestoneTask();
		for (int i = 0; i < 4; i++)
			tasks.AddEventMilestoneTask(events.GetAssignEventTask(TaskId(100000, i)));
		// In normal mode 60 coins complete nothing. In event mode the same 60 complete landmarks 0
		// and 1, including the 50-coin one, while landmarks 2 and 3 stay open.
		ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(GameModeService.NORMAL_MODE);
		tasks.OnKPIChanged(TaskService.TARGET_TYPE_COLLECT_COIN, 60);
		Assert.False(tasks.GetTaskIsComplete(TaskId(100000, 0)));
		ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(GameModeService.EVENT_MODE);
		tasks.OnKPIChanged(TaskService.TARGET_TYPE_COLLECT_COIN, 60);
		Assert.Equal(new[] { true, true, false, false }, Enumerable.Range(0, 4).Select(i => tasks.GetTaskIsComplete(TaskId(100000, i))));
		Assert.False(events.GetEventMilestoneTaskRewardIsAllGet(100000));

		// What the home page does for the last event played once it has closed.
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		int coins = user.GetCoinCount();
		// Only completed, unclaimed landmarks pay out, and each is marked claimed so a second pass
		// pays nothing. The two pay 300 coins in all. The all-collected check then turns true even
		// though landmarks 2 and 3 are still open.
		for (int i = 0; i < 4; i++)
		{
			int id = TaskId(100000, i);
			if (!tasks.GetTaskIsComplete(id) || tasks.GetTaskIsGetReward(id))
				continue;
			foreach (Reward reward in events.GetAssignEventTask(id).rewards)
				ServiceFactory.SharedFactory.GetRewardService().CollectReward(reward.rewardType, reward.rewardCount);
			tasks.SetTaskIsGetReward(id, true);
		}
		Assert.Equal(coins + 300, user.GetCoinCount());
		Assert.True(events.GetEventMilestoneTaskRewardIsAllGet(100000));
	}

	[Fact]
	public void AClosedEventDropsAllItsMilestoneTasksOnceNoRankPrizeIsOwed()
	{
		List<EventInfo> list = ServerEvents();
		events.SetEventList(list);
		// Joining 100002 in group 0 means a rank prize is owed for it. After every event has
		// ended, only its four milestone tasks survive SetEventList.
		events.SetUserGroupId(100002, ServiceFactory.SharedFactory.GetUserService().GetUserOpenID(), 0);
		foreach (EventInfo e in list)
			e.endDate = DateTime.Now.AddDays(-1);

		events.SetEventList(list);
		Assert.Equal(new[] { TaskId(100002, 0), TaskId(100002, 1), TaskId(100002, 2), TaskId(100002, 3) }, events.GetAllMilestoneTask().Select(t => t.id));

		// Once its rank prize is given, the next SetEventList drops those tasks too. A fresh open
		// list brings all 8 back.
		events.GiveEventRankPrize(100002);
		events.SetEventList(list);
		Assert.Empty(events.GetAllMilestoneTask());
		events.SetEventList(ServerEvents());
		Assert.Equal(8, events.GetAllMilestoneTask().Count);
	}

	[Fact]
	public void HomeSettlesAClosedEventsRankPrizeWhenItsBandHoldsTwoPrizes()
	{
		events.SetEventList(ServiceFactory.SharedFactory.GetEventService().GetAllEventInfo());
		events.SetUserGroupId(100000, ServiceFactory.SharedFactory.GetUserService().GetUserOpenID(), 0);
		events.SetUserRankInEvent(100000, 0);
		// SendMessage runs the home controller's check at once. Rank 0 in event 100000 settles the
		// prize, marks it collected and leaves tail 1 bought.
		new GameObject("Home").AddComponent<HomeControler>().gameObject.SendMessage("CheckGiveEventRankPrize");
		Assert.True(events.GetEventRankPrizeIsGetReward(100000));
		Assert.True(ServiceFactory.SharedFactory.GetTailService().GetTail(1).isBought);
	}

	[Fact]
	public void AScoreUploadIsKeptForARetryAndNoneIsPendingOnAFreshInstall()
	{
		// A fresh install has no pending upload, so the last-upload flag reads true.
		Assert.True(events.GetLastUpdateScoreParmSuccess());
		events.UpdateEventRankDataSuccess(100000);

		UpdateScoreParamJson param = new UpdateScoreParamJson();
		param.openId = "player";
		param.eventId = 100000;
		param.score = 1234;
		// The multiple is saved as thousandths, so 1250 reads back as 1.25f.
		param.scoreMultiple = 1250;
		param.member1 = 9;
		param.member2 = 3;
		param.member3 = -1;
		param.member4 = -1;
		param.petId = 2;
		param.petLevel = 4;
		param.tailId = -1;
		param.tailLevel = -1;
		param.badgeId = 1;
		events.SaveUpdateScoreParm(param);
		// After a new score is saved and marked failed, the event's earlier upload-success flag
		// reads false, so the upload is kept for a retry.
		events.SetLastUpdateScoreParmSuccess(false);
		Assert.False(events.GetUpdateEventRankDataSuccess(100000));

		// Reloading from disk proves the values were written out and not only held in memory.
		PlayerPrefs.ReloadFromDisk();
		Assert.False(events.GetLastUpdateScoreParmSuccess());
		UpdateScoreParam read = events.ReadUPdateScoreParm();
		Assert.Equal(("player", 100000, 1234, 1.25f), (read.openId, read.eventId, read.score, read.scoreMultiple));
		// -1 marks empty member slots and no tail, and every field must survive the round trip
		// unchanged.
		Assert.Equal(new[] { 9, 3, -1, -1, 2, 4, -1, -1, 1 },
			new[] { read.member1, read.member2, read.member3, read.member4, read.petId, read.petLevel, read.tailId, read.tailLevel, read.badgeId });
	}

	[Fact]
	public void TheEventMarketExchangesEventCoinsForItsGoods()
	{
		List<EventMarketGood> goods = ServiceFactory.SharedFactory.GetEventMarketService().GetExchangeItems();
		Assert.Equal(new[] { ("t001", 20), ("t002", 20), ("t003", 30), ("t010", 50), ("t013", 200), ("c009", 500) }, goods.Select(g => (g.type, g.price)));

		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		// 60 event coins minus the stamina good's price of 50 leave 10. Collecting its reward type
		// once adds one stamina.
		user.AddEventCoinCount(60);
		EventMarketGood stamina = goods[3];
		int strength = user.GetStrengthCount();
		user.AddEventCoinCount(-stamina.price);
		ServiceFactory.SharedFactory.GetRewardService().CollectReward(stamina.type, 1);
		Assert.Equal(10, user.GetEventCoinCount());
		Assert.Equal(strength + 1, user.GetStrengthCount());
	}

	[Fact]
	public void ChallengeBallsShowWholeBallsThenTheRechargingOne()
	{
		IChallangeBallService balls = ServiceFactory.SharedFactory.GetChallangeBallService();
		IUserInfoService user = UserInfoService.SharedUserInfoService;
		// Each whole ball shows 1, and the recharging ball shows the rate. Count 1 with rate 0.5
		// gives 1 and 0.5.
		user.SetChallangeBallCount(1);
		user.SetChallangeBallRate(0.5f);
		Assert.Equal(new[] { 1f, 0.5f }, balls.GetChallangeBalls(0, false).Select(b => b.percentage));

		user.SetChallangeBallCount(0);
		// A rate above 1 is carried into the count when the balls are read. Count 0 with 1.25
		// shows 1 and 0.25, and the stored values become 1 and 0.25.
		user.SetChallangeBallRate(1.25f);
		Assert.Equal(new[] { 1f, 0.25f }, balls.GetChallangeBalls(0, false).Select(b => b.percentage));
		Assert.Equal((1, 0.25f), (user.GetChallangeBallCount(), user.GetChallangeBallRate()));

		// Passing true completes the recharging ball, so the stored values become 2 and 0. A later
		// rate of 0.75 still shows only the two whole balls.
		Assert.Equal(new[] { 1f, 1f }, balls.GetChallangeBalls(0, true).Select(b => b.percentage));
		Assert.Equal((2, 0f), (user.GetChallangeBallCount(), user.GetChallangeBallRate()));
		user.SetChallangeBallRate(0.75f);
		Assert.Equal(new[] { 1f, 1f }, balls.GetChallangeBalls(0, false).Select(b => b.percentage));
	}
}
