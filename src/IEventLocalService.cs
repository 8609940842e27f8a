/*
 * Contract for locally kept event state: the event list and status, per-event limit counts,
 * milestone tasks, reminders, the underway event, rank and group data, and a saved score update
 * with its success flag. Most items come as set and get pairs, often keyed by event id.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Security.Cryptography;
public interface IEventLocalService{
	int GetEventTaskIdByEventId(int eventId, int landmark);
	
	void SetEventList(IList<EventInfo> events);

	IList<EventInfo> GetAllEvents();

	int GetEventLimitCount(EventInfo eventInstance, bool isDateChange);

	void SetEventLimitCount(EventInfo eventInstance, int limitCount);

	EventStatus GetEventStatus(EventInfo eventInstance);

	EventInfo GetAssignEventInfo(int eventId);

	bool DateChange(string prefix);

	void BuildEventMilestoneTask(IList<EventInfo> events);

	IList<Task> GetAllMilestoneTask();

	Task GetAssignEventTask(int id);

	EventInfo GetDailyReminderEvent();

	IList<EventInfo> GetCampaignReminderEvents();

	void SaveUnderwayEventId(int eventId);

	int ReadLastUnderwayEventId();

	int GetUserGroupId(int eventId, string openId);

	void SetUserGroupId(int eventId, string openId, int groupId);

	bool GetEventRankPrizeIsGetReward(int eventId);

	void GiveEventRankPrize(int eventId);

	int GetUserRankInEvent(int eventId);

	void SetUserRankInEvent(int eventId, int rank);

	void UpdateEventRankDataSuccess(int eventId);

	bool GetUpdateEventRankDataSuccess(int eventId);
    //新增 ios http bug
    void SaveUpdateScoreParm(UpdateScoreParamJson param);

    /// <summary>
    /// Reads back as UpdateScoreParam, a different type from the UpdateScoreParamJson that
    /// SaveUpdateScoreParm accepts.
    /// </summary>
    UpdateScoreParam ReadUPdateScoreParm();

    void SetLastUpdateScoreParmSuccess(bool boolean);

    bool GetLastUpdateScoreParmSuccess();

    bool GetDailyEventIsPush(int eventId);

    void PushDailyEventComplete(int eventId);

    bool GetEventMilestoneTaskRewardIsAllGet(int eventId);
}
