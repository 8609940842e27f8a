/*
 * Sends event and ranking requests over a socket and routes each binary reply to the callback
 * registered for that request kind. Each public request method stores its callback in a per-kind
 * field, fills a parameter object and hands it to CallSocket. CallSocket prefixes the serialized
 * parameters with a four-byte big-endian service id and gives the buffer to a JFSocket along with
 * OnResult. OnResult reads the same id back from the reply, deserializes the remaining bytes into
 * that request's result type and invokes the stored callback. The serializable classes below are
 * the request parameters and reply shapes exchanged this way.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One instance holds one callback slot per request kind, so responses can only be matched to
/// requests by kind, not by individual call.
/// </summary>
public class EventServiceAsync {

    /// <summary>
    /// A new request of the same kind overwrites the slot and no slot is ever cleared, so two
    /// overlapping requests of one kind both report to the callback stored last.
    /// </summary>
    private OnGetRankResult getRankResultCallback;
    private OnJoinEvent joinEventCallback;
    private OnGetEventTopN getEventTopNCallback;
    private OnGetAllEventInfo getAllEventInfoCallback;
    private OnUpdateScore updateScoreCallback;
    private OnGetActiveEventInfoList getActiveEventInfoListCallback;
    private OnGetUserRank getUserRankCallback;
    private OnGetServerTime getServerTimeCallback;

    /// <summary>
    /// Handles a raw reply whose first four bytes are the big-endian service id and whose remaining
    /// length - 4 bytes are the serialized result object.
    /// </summary>
    public void OnResult(byte[] result, int length)
    {
        // An empty reply carries no id, so the kind cannot be known; the code instead passes null
        // to the first non-null callback in the fixed order below and returns.
        if (length == 0)
        {
            // Because slots are never cleared, once getRank has been called every later empty
            // reply reaches the rank callback, whichever request actually produced it.
            if (getRankResultCallback != null)
            {
                getRankResultCallback.Invoke(null);
            }
            else if (joinEventCallback != null)
            {
                joinEventCallback.Invoke(null);
            }
            else if (getEventTopNCallback != null)
            {
                getEventTopNCallback.Invoke(null);
            }
            else if (getAllEventInfoCallback != null)
            {
                getAllEventInfoCallback.Invoke(null);
            }
            else if (updateScoreCallback != null)
            {
                updateScoreCallback.Invoke(null);
            }
            else if (getActiveEventInfoListCallback != null)
            {
                getActiveEventInfoListCallback.Invoke(null);
            }
            else if (getUserRankCallback != null)
            {
                getUserRankCallback.Invoke(null);
            }
            else if (getServerTimeCallback != null)
            {
                getServerTimeCallback.Invoke(null);
            }

            return;
        }

        // The header is copied into its own four-byte array so it can be reversed without touching
        // the caller's result buffer.
        int index = 0;
        byte[] intByte = new byte[4];
        Array.Copy(result, index, intByte, 0, 4);
        index += 4;
        // The id travels in big-endian order, while BitConverter reads in machine order; on a
        // little-endian machine the bytes 00 00 00 03 are reversed so ToInt32 yields 3.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(intByte);
        }
        int serviceCallInt = BitConverter.ToInt32(intByte, 0);
        // Casting never fails, so an id with no matching member still becomes a ServiceCallEnum
        // value and ends up in the final else branch.
        ServiceCallEnum serviceCallEnum = (ServiceCallEnum)serviceCallInt;
        Debug.Log("receive response for service call " + serviceCallEnum + " total lengths " + length);

        // The payload is everything after the header; for length 20, bytes 4 to 19 are copied into
        // a 16-byte array.
        byte[] objectByte = new byte[length - 4];
        Array.Copy(result, index, objectByte, 0, length - 4);

        // Each branch deserializes the payload as the result type paired with that service call
        // and invokes that kind's stored callback.
        if (serviceCallEnum.Equals(ServiceCallEnum.GET_RANK))
        {
            Debug.Log("got get rank result " + objectByte.Length);

            NearByRank nearByRank = (NearByRank)Serializer.BytesToObject(objectByte, typeof(NearByRank));

            Debug.Log("callback");
            getRankResultCallback(nearByRank);
        }
        else if (serviceCallEnum.Equals(ServiceCallEnum.JOIN_EVENT))
        {
            Debug.Log("got join event result");
            JoinEventResult joinEventResult = (JoinEventResult)Serializer.BytesToObject(objectByte, typeof(JoinEventResult));
            joinEventCallback(joinEventResult);
        }
        else if (serviceCallEnum.Equals(ServiceCallEnum.GET_EVENT_TOPN))
        {
            Debug.Log("got join GET_EVENT_TOPN result");
            GetEventTopNResult getEventTopNResult = (GetEventTopNResult)Serializer.BytesToObject(objectByte, typeof(GetEventTopNResult));
            getEventTopNCallback(getEventTopNResult);
        }
        else if (serviceCallEnum.Equals(ServiceCallEnum.GET_ALL_EVENT_INFO))
        {
            Debug.Log("got join GET_ALL_EVENT_INFO result");
            // GET_ALL_EVENT_INFO replies carry a single EventInfo object rather than a list.
            EventInfo getAllEventInfoResult = (EventInfo)Serializer.BytesToObject(objectByte, typeof(EventInfo));
            getAllEventInfoCallback(getAllEventInfoResult);
        }
        else if (serviceCallEnum.Equals(ServiceCallEnum.UPDATE_SCORE))
        {
            Debug.Log("got join UPDATE_SCORE result");
            UpdateScoreResult updateScoreResult = (UpdateScoreResult)Serializer.BytesToObject(objectByte, typeof(UpdateScoreResult));
            updateScoreCallback(updateScoreResult);
        }
        else if (serviceCallEnum.Equals(ServiceCallEnum.GET_ACTIVE_EVENT_INFO_LIST))
        {
            Debug.Log("got join GET_ACTIVE_EVENT_INFO_LIST result");
            GetActiveEventInfoListResult getActiveEventInfoListResult = (GetActiveEventInfoListResult)Serializer.BytesToObject(objectByte, typeof(GetActiveEventInfoListResult));
            getActiveEventInfoListCallback(getActiveEventInfoListResult);
        }
        else if (serviceCallEnum.Equals(ServiceCallEnum.GET_USER_RANK))
        {
            Debug.Log("got join GET_USER_RANK result");
            GetUserRankResult getUserRankResult = (GetUserRankResult)Serializer.BytesToObject(objectByte, typeof(GetUserRankResult));
            getUserRankCallback(getUserRankResult);
        }
        else if (serviceCallEnum.Equals(ServiceCallEnum.GET_SERVER_TIME))
        {
            Debug.Log("got join GET_SERVER_TIME result");
            GetServerTimeResult getServerTimeResult = (GetServerTimeResult)Serializer.BytesToObject(objectByte, typeof(GetServerTimeResult));
            getServerTimeCallback(getServerTimeResult);
        }
        else
        {
            // An unrecognized id is logged and reported to the rank callback as a null result.
            Debug.LogError("unknown service call resposne " + serviceCallEnum);
            getRankResultCallback.Invoke(null);
        }
    }

	/// <summary>
	/// Builds the request frame as a four-byte service id followed by the serialized param, and
	/// passes OnResult so the socket can deliver the reply there.
	/// </summary>
	private void CallSocket(object param, ServiceCallEnum serviceCallEnum)
	{
		// The id is reversed on little-endian machines so it always goes out big-endian, matching
		// the order OnResult expects when it reads replies.
		byte[] serviceCallByte = BitConverter.GetBytes((int)serviceCallEnum);
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(serviceCallByte);
		}
		
		byte[] paramByte = Serializer.ObjectToBytes(param);
		byte[] buffer = Serializer.CombineBecomeOne(serviceCallByte, paramByte);
        JFSocket sock = new JFSocket(buffer, OnResult);
	}

    /// <summary>
    /// Stores the callback before sending, so the slot is already filled by the time OnResult
    /// receives the reply.
    /// </summary>
    public void getRank(string openId, int eventId, OnGetRankResult callback)
    {
        getRankResultCallback = callback;

        GetRankParam param = new GetRankParam();
        param.openId = openId;
        param.eventId = eventId;

        CallSocket(param, ServiceCallEnum.GET_RANK);
    }

    public void joinEvent(string openId, int eventId, string userName, string userIcon, OnJoinEvent callback)
    {
        joinEventCallback = callback;

        JoinEventParam param = new JoinEventParam();
        param.openId = openId;
        param.eventId = eventId;
        param.userName = userName;
        param.userIcon = userIcon;

        CallSocket(param, ServiceCallEnum.JOIN_EVENT);
    }

    public void getEventTopN(string openId, int eventId, int topN, OnGetEventTopN callback)
    {
        getEventTopNCallback = callback;

        GetEventTopNParam param = new GetEventTopNParam();
        param.openId = openId;
        param.eventId = eventId;
        param.topN = topN;

        CallSocket(param, ServiceCallEnum.GET_EVENT_TOPN);
    }

    /// <summary>
    /// Sends only the event id; the reply is delivered to the callback as an EventInfo.
    /// </summary>
    public void getAllEventInfo(int eventId, OnGetAllEventInfo callback)
    {
        getAllEventInfoCallback = callback;

        GetAllEventInfoParam param = new GetAllEventInfoParam();
        param.eventId = eventId;

        CallSocket(param, ServiceCallEnum.GET_ALL_EVENT_INFO);
    }

    /// <summary>
    /// Unlike the other requests, the caller builds the UpdateScoreParam itself, and it is sent
    /// exactly as passed.
    /// </summary>
    public void updateScore(UpdateScoreParam param, OnUpdateScore callback)
    {
        updateScoreCallback = callback;

        Debug.LogError("update score badge id " + param.badgeId);
        Debug.LogError("update score open id " + param.openId);
        CallSocket(param, ServiceCallEnum.UPDATE_SCORE);
    }

    /// <summary>
    /// The request has no inputs of its own, yet a parameter object is still serialized so the
    /// frame keeps the id-plus-payload layout.
    /// </summary>
    public void getActiveEventInfoList(OnGetActiveEventInfoList callback)
    {
        getActiveEventInfoListCallback = callback;

        GetActiveEventInfoListParam param = new GetActiveEventInfoListParam();
        CallSocket(param, ServiceCallEnum.GET_ACTIVE_EVENT_INFO_LIST);
    }

    public void getUserRank(string openId, int eventId, OnGetUserRank callback)
    {
        getUserRankCallback = callback;

        GetUserRankParam param = new GetUserRankParam();
        param.openId = openId;
        param.eventId = eventId;

        CallSocket(param, ServiceCallEnum.GET_USER_RANK);
    }

    /// <summary>
    /// Like getActiveEventInfoList, this sends a parameter object with only its default placeholder
    /// value.
    /// </summary>
    public void getServerTime(OnGetServerTime callback)
    {
        getServerTimeCallback = callback;

        GetServerTimeParam param = new GetServerTimeParam();
        CallSocket(param, ServiceCallEnum.GET_SERVER_TIME);
    }

}


/// <summary>
/// Holds only a placeholder int that getActiveEventInfoList leaves at its default, giving the
/// request a body to serialize.
/// </summary>
[Serializable]
public class GetActiveEventInfoListParam : Serializable
{
    public int nothing;
}


[Serializable]
public class GetAllEventInfoParam : Serializable
{
    public int eventId;
}


[Serializable]
public class GetEventTopNParam : Serializable
{
    public string openId;
    public int eventId;
    public int topN;
}


[Serializable]
public class GetRankParam : Serializable
{
    public string openId;
    public int eventId;
}


[Serializable]
public class GetServerTimeParam : Serializable
{
    public int nothing;
}


[Serializable]
public class GetUserRankParam : Serializable
{
    public int eventId;
    public string openId;
}


[Serializable]
public class JoinEventParam : Serializable
{
    public string openId;
    public int eventId;
    public string userName;
    public string userIcon;
}

/// <summary>
/// Score submission payload, filled by the caller of updateScore and sent without changes.
/// </summary>
[Serializable]
public class UpdateScoreParam : Serializable
{
    public string openId;
    public int eventId;

    public int score;
    /// <summary>
    /// The multiplier is sent alongside the raw score; no multiplication happens on this side.
    /// </summary>
    public float scoreMultiple;

    public int member1;
    public int member2;
    public int member3;
    public int member4;

    public int petId;
    public int petLevel;

    public int tailId;
    public int tailLevel;

    public int badgeId;

}

/// <summary>
/// Result types below are read from reply payloads by OnResult and handed to callbacks unchanged.
/// </summary>
[Serializable]
public class GetActiveEventInfoListResult : Serializable
{
    public IList<EventInfo> eventList;
}


[Serializable]
public class GetEventTopNResult : Serializable
{
    public IList<EventRank> rankList;
}

[Serializable]
public class GetServerTimeResult : Serializable
{
    /// <summary>
    /// The server's current time, as deserialized from a GET_SERVER_TIME reply.
    /// </summary>
    public DateTime nowTime;
}


[Serializable]
public class GetUserRankResult : Serializable
{
    public int count;
    public int eventId;
    public int groupNum;
}


[Serializable]
public class JoinEventResult : Serializable
{
    public int groupId;
}


[Serializable]
public class UpdateScoreResult : Serializable
{
    public int userRank;
    public int eventId;
}
