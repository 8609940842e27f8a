/*
 * Declares the enums naming service calls and save-data calls, plus one delegate type per result
 * type, each taking that call's result object. OnResultDelegate is the only one that takes a raw
 * byte array together with a length.
 */
using UnityEngine;

/// <summary>
/// DUMMY is the first member and so has the value 0, which is also the default of any unset field
/// of this type.
/// </summary>
public enum ServiceCallEnum
{
	DUMMY,
	GET_ALL_EVENT_INFO,
	GET_ANNOUNCEMENT,
	GET_EVENT_TOPN,
	GET_FRIEND_RANK,
	GET_INFINITE_MODE_TOP_50,
	GET_RANK,
	GET_SERVER_TIME,
	JOIN_EVENT,
	UPDATE_SCORE,
	GET_ACTIVE_EVENT_INFO_LIST,
	GET_USER_RANK
}

public enum SaveDataServiceCallEnum
{
	UP_LOAD_LIST,
	DOWN_LOAD_LIST
}

/// <summary>
/// The length is passed separately from the array, so it can count fewer bytes than result.Length.
/// </summary>
public delegate void OnResultDelegate(byte [] result, int length);

public delegate void OnJoinEvent(JoinEventResult joinEventResult);

public delegate void OnUpdateScore(UpdateScoreResult updateScoreResult);

public delegate void OnGetRankResult(NearByRank nearByRank);

public delegate void OnGetAllEventInfo(EventInfo getAllEventInfoResult);

public delegate void OnGetServerTime(GetServerTimeResult getServerTimeResult);

public delegate void OnGetEventTopN(GetEventTopNResult getEventTopNResult);

public delegate void OnGetActiveEventInfoList(GetActiveEventInfoListResult getActiveEventInfoListResult);

public delegate void OnGetUserRank(GetUserRankResult getUserRankResult);

public delegate void OnSaveDataUpLoad(SaveDataUpLoadResponse savedataResponse);

public delegate void OnSaveDataDownLoad(SaveDataDownLoadResponse savedataResponse);

/// <summary>
/// Receives only an int event id, with no result object.
/// </summary>
public delegate void OnRetryMileStonePrize(int eventId);
