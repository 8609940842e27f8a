/*
 * A serializable data holder with no behaviour. EventMilestoneRefresh reads its eventId, markType
 * and eventLandMarkPrize to fill the milestone strip.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One event as the game server sends it: its dates and daily window, entry limit, score multipliers,
/// level map and prizes.
/// </summary>
[Serializable]
public class EventInfo : Serializable
{
	public int eventId;
	public string name;
	public string desc;
	public string ruleDesc;
	public int eventType;
	public int activeType;
	public string eventBackGroundName;
	public string lvMap;
	public string markType;
	public int prizeFromLandMark;

	public DateTime startDate;
	public DateTime endDate;
	/// <summary>
	/// The daily window is kept as separate hour and minute fields, not as a time of day.
	/// </summary>
	public int dailyStartTimeHhour;
	public int dailyStartTimeMinute;
	public int dailyEndTimeHour;
	public int dailyEndTimeMinute;

	public int limitType;
	public int limitCount;

	/// <summary>
	/// Each numbered character, pet or tail id is paired with the score multiple on the field that
	/// follows it.
	/// </summary>
	public int scoreMutipleCharacterId0;
	public float characterScoreMutiple0;
	public int scoreMutipleCharacterId1;
	public float characterScoreMutiple1;
	public int scoreMutipleCharacterId2;
	public float characterScoreMutiple2;
	public int scoreMutipleCharacterId3;
	public float characterScoreMutiple3;
	public int scoreMutipleCharacterId4;
	public float characterScoreMutiple4;
	public int scoreMutiplePetId1;
	public float petScoreMutiple1;
	public int scoreMutiplePetId2;
	public float petScoreMutiple2;
	public int scoreMutipleTailId1;
	public float tailScoreMutiple1;
	public int scoreMutipleTailId2;
	public float tailScoreMutiple2;

	/// <summary>
	/// Landmark prize i is paired with the event's task i by EventMilestoneRefresh, so the list
	/// order matters.
	/// </summary>
	public IList<EventLandMarkPrize> eventLandMarkPrize;
	public IList<EventFinalRankPrize> eventFinalRankPrize;
}
