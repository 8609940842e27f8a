/*
 * Sends named events from Unity to Java code on Android through JNI, so these calls only work in
 * an Android build. The constants supply event names and parameter keys. logEvent stamps each
 * event's string dictionary with a time, the user's open ID, the main-task step plus one and a
 * bundle version. It then converts the dictionary with CovertDicToMap into a java.util.HashMap and
 * passes it to a static LogEvent method reached through the current Unity activity. endTimedEvent
 * takes the same route to EndTimedEvent without adding fields, and logEventTest calls a separate
 * Java class directly; each call looks up its Java class handles afresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FlurryAgent
{
    /// <summary>
    /// Each value is the exact string the Java side receives, so changing a value changes the
    /// recorded data while renaming a constant does not. Every value in this list equals its own
    /// constant name except TIME_STAMP, OPEN_ID and VERSION.
    /// </summary>
    public const string START_GAME_FLURRY_AGENT_NORMAL_MODE = "START_GAME_FLURRY_AGENT_NORMAL_MODE";
    public const string START_GAME_FLURRY_AGENT_EVENT_MODE = "START_GAME_FLURRY_AGENT_EVENT_MODE";
    public const string START_GAME_FLURRY_AGENT_CHALLENGE_MODE = "START_GAME_FLURRY_AGENT_CHALLENGE_MODE";
    public const string UPGRADE_BADGE_LEVEL_FLURRY_AGENT = "UPGRADE_BADGE_LEVEL_FLURRY_AGENT";
    public const string UPGRADE_BADGE_LEVEL_FLURRY_AGENT_CURRENT_BADGE_LEVEL = "UPGRADE_BADGE_LEVEL_FLURRY_AGENT_CURRENT_BADGE_LEVEL";
    public const string SIGN_IN_FLURRY_AGENT = "SIGN_IN_FLURRY_AGENT";
    public const string SIGN_IN_FLURRY_AGENT_SIGN_DAY = "SIGN_IN_FLURRY_AGENT_SIGN_DAY";
    public const string MARKET_FLURRY_AGENT_OPEN_COIN_PAGE = "MARKET_FLURRY_AGENT_OPEN_COIN_PAGE";
    public const string MARKET_FLURRY_AGENT_OPEN_DIAMOND_PAGE = "MARKET_FLURRY_AGENT_OPEN_DIAMOND_PAGE";
    public const string MARKET_FLURRY_AGENT_OPEN_STAMINA_PAGE = "MARKET_FLURRY_AGENT_OPEN_STAMINA_PAGE";
    /// <summary>
    /// Purchase names come in threes: a base name plus _SUCCESS and _FAIL variants, for coin,
    /// diamond and stamina alike.
    /// </summary>
    public const string BUY_COIN_FLURRY_AGENT = "BUY_COIN_FLURRY_AGENT";
    public const string BUY_COIN_FLURRY_AGENT_SUCCESS = "BUY_COIN_FLURRY_AGENT_SUCCESS";
    public const string BUY_COIN_FLURRY_AGENT_FAIL = "BUY_COIN_FLURRY_AGENT_FAIL";
    public const string BUY_DIAMOND_FLURRY_AGENT = "BUY_DIAMOND_FLURRY_AGENT";
    public const string BUY_DIAMOND_FLURRY_AGENT_SUCCESS = "BUY_DIAMOND_FLURRY_AGENT_SUCCESS";
    public const string BUY_DIAMOND_FLURRY_AGENT_FAIL = "BUY_DIAMOND_FLURRY_AGENT_FAIL";
    public const string BUY_STAMINA_FLURRY_AGENT = "BUY_STAMINA_FLURRY_AGENT";
    public const string BUY_STAMINA_FLURRY_AGENT_SUCCESS = "BUY_STAMINA_FLURRY_AGENT_SUCCESS";
    public const string BUY_STAMINA_FLURRY_AGENT_FAIL = "BUY_STAMINA_FLURRY_AGENT_FAIL";
    public const string CARD_FLURRY_AGENT_OPEN_PLAYER_PAGE = "CARD_FLURRY_AGENT_OPEN_PLAYER_PAGE";
    public const string CARD_FLURRY_AGENT_OPEN_CARD_MARKET_PAGE = "CARD_FLURRY_AGENT_OPEN_CARD_MARKET_PAGE";
    public const string CARD_FLURRY_AGENT_OPEN_PLAYER_BOOK_PAGE = "CARD_FLURRY_AGENT_OPEN_PLAYER_BOOK_PAGE";
    public const string CARD_FLURRY_AGENT_UPGRADE_CARD = "CARD_FLURRY_AGENT_UPGRADE_CARD";
    public const string CARD_FLURRY_AGENT_UPGRADE_CARD_SELECT_CARD_ID = "CARD_FLURRY_AGENT_UPGRADE_CARD_SELECT_CARD_ID";
    public const string CARD_FLURRY_AGENT_UPGRADE_CARD_SELECT_CARD_START_LEVEL = "CARD_FLURRY_AGENT_UPGRADE_CARD_SELECT_CARD_START_LEVEL";
    public const string CARD_FLURRY_AGENT_UPGRADE_CARD_SELECT_CARD_END_LEVEL = "CARD_FLURRY_AGENT_UPGRADE_CARD_SELECT_CARD_END_LEVEL";
    public const string CARD_FLURRY_AGENT_EVOLUTION_CARD = "CARD_FLURRY_AGENT_EVOLUTION_CARD";
    public const string CARD_FLURRY_AGENT_EVOLUTION_CARD_SELECT_CARD_ID = "CARD_FLURRY_AGENT_EVOLUTION_CARD_SELECT_CARD_ID";
    public const string CARD_FLURRY_AGENT_EVOLUTION_CARD_SELECT_CARD_END_STAR = "CARD_FLURRY_AGENT_EVOLUTION_CARD_SELECT_CARD_END_STAR";
    public const string CARD_FLURRY_AGENT_BUY_CARD_COIN_ONCE = "CARD_FLURRY_AGENT_BUY_CARD_COIN_ONCE";
    public const string CARD_FLURRY_AGENT_BUY_CARD_COIN_ONCE_FREE_BALL = "CARD_FLURRY_AGENT_BUY_CARD_COIN_ONCE_FREE_BALL";
    public const string CARD_FLURRY_AGENT_BUY_CARD_COIN_FIVE_TIMES = "CARD_FLURRY_AGENT_BUY_CARD_COIN_FIVE_TIMES";
    public const string CARD_FLURRY_AGENT_BUY_CARD_DIAMOND_ONCE = "CARD_FLURRY_AGENT_BUY_CARD_DIAMOND_ONCE";
    public const string CARD_FLURRY_AGENT_BUY_CARD_DIAMOND_ONCE_FREE_BALL = "CARD_FLURRY_AGENT_BUY_CARD_DIAMOND_ONCE_FREE_BALL";
    public const string CARD_FLURRY_AGENT_BUY_CARD_DIAMOND_FIVE_TIMES = "CARD_FLURRY_AGENT_BUY_CARD_DIAMOND_FIVE_TIMES";
    public const string TAIL_FLURRY_AGENT_OPEN_TAIL_PAGE = "TAIL_FLURRY_AGENT_OPEN_TAIL_PAGE";
    public const string TAIL_FLURRY_AGENT_BUY_TAIL = "TAIL_FLURRY_AGENT_BUY_TAIL";
    public const string TAIL_FLURRY_AGENT_BUY_TAIL_ID = "TAIL_FLURRY_AGENT_BUY_TAIL_ID";
    public const string TAIL_FLURRY_AGENT_UPGRADE_TAIL = "TAIL_FLURRY_AGENT_UPGRADE_TAIL";
    public const string TAIL_FLURRY_AGENT_UPGRADE_TAIL_ID = "TAIL_FLURRY_AGENT_UPGRADE_TAIL_ID";
    public const string TAIL_FLURRY_AGENT_UPGRADE_TAIL_END_LEVEL = "TAIL_FLURRY_AGENT_UPGRADE_TAIL_END_LEVEL";
    public const string TAIL_FLURRY_AGENT_USE_TAIL = "TAIL_FLURRY_AGENT_USE_TAIL";
    public const string TAIL_FLURRY_AGENT_USE_TAIL_ID = "TAIL_FLURRY_AGENT_USE_TAIL_ID";
    public const string PET_FLURRY_AGENT_OPEN_PET_PAGE = "PET_FLURRY_AGENT_OPEN_PET_PAGE";
    public const string PET_FLURRY_AGENT_OPEN_PET_MARKET_PAGE = "PET_FLURRY_AGENT_OPEN_PET_MARKET_PAGE";
    public const string PET_FLURRY_AGENT_OPEN_PET_BOOK_PAGE = "PET_FLURRY_AGENT_OPEN_PET_BOOK_PAGE";
    public const string PET_FLURRY_AGENT_BUY_PET_COIN = "PET_FLURRY_AGENT_BUY_PET_COIN";
    public const string PET_FLURRY_AGENT_BUY_PET_COIN_FREE_BALL = "PET_FLURRY_AGENT_BUY_PET_COIN_FREE_BALL";
    public const string PET_FLURRY_AGENT_BUY_PET_DIAMOND = "PET_FLURRY_AGENT_BUY_PET_DIAMOND";
    public const string PET_FLURRY_AGENT_BUY_PET_DIAMOND_FREE_BALL = "PET_FLURRY_AGENT_BUY_PET_DIAMOND_FREE_BALL";
    public const string PET_FLURRY_AGENT_UPGRADE_PET = "PET_FLURRY_AGENT_UPGRADE_PET";
    public const string PET_FLURRY_AGENT_UPGRADE_PET_ID = "PET_FLURRY_AGENT_UPGRADE_PET_ID";
    public const string PET_FLURRY_AGENT_UPGRADE_PET_END_LEVEL = "PET_FLURRY_AGENT_UPGRADE_PET_END_LEVEL";
    public const string PET_FLURRY_AGENT_USE_PET = "PET_FLURRY_AGENT_USE_PET";
    public const string PET_FLURRY_AGENT_USE_PET_ID = "PET_FLURRY_AGENT_USE_PET_ID";
    public const string TOOL_FLURRY_AGENT_UPGARDE_TOOL = "TOOL_FLURRY_AGENT_UPGARDE_TOOL";
    public const string TOOL_FLURRY_AGENT_UPGARDE_TOOL_ID = "TOOL_FLURRY_AGENT_UPGARDE_TOOL_ID";
    public const string TOOL_FLURRY_AGENT_UPGARDE_TOOL_END_LEVEL = "TOOL_FLURRY_AGENT_UPGARDE_TOOL_END_LEVEL";
    public const string TOOL_FLURRY_AGENT_BUY_TOOL = "TOOL_FLURRY_AGENT_BUY_TOOL";
    public const string TOOL_FLURRY_AGENT_BUY_TOOL_ID = "TOOL_FLURRY_AGENT_BUY_TOOL_ID";
    public const string EVENT_FLURRY_AGENT_OPEN_EVENT_PAGE = "EVENT_FLURRY_AGENT_OPEN_EVENT_PAGE";
    public const string EVENT_FLURRY_AGENT_OPEN_EVENT_MARKET_PAGE = "EVENT_FLURRY_AGENT_OPEN_EVENT_MARKET_PAGE";
    public const string EVENT_FLURRY_AGENT_BUY_EVENT_PRIZE = "EVENT_FLURRY_AGENT_BUY_EVENT_PRIZE";
    public const string EVENT_FLURRY_AGENT_BUY_EVENT_PRIZE_ITEM_TYPE = "EVENT_FLURRY_AGENT_BUY_EVENT_PRIZE_ITEM_TYPE";
    public const string EVENT_FLURRY_AGENT_OPEN_EVENT_DETAIL_PAGE = "EVENT_FLURRY_AGENT_OPEN_EVENT_DETAIL_PAGE";
    public const string EVENT_FLURRY_AGENT_OPEN_EVENT_DETAIL_PAGE_EVENT_ID = "EVENT_FLURRY_AGENT_OPEN_EVENT_DETAIL_PAGE_EVENT_ID";
    public const string EVENT_FLURRY_AGENT_OPEN_EVENT_RANK_PAGE = "EVENT_FLURRY_AGENT_OPEN_EVENT_RANK_PAGE";
    public const string EVENT_FLURRY_AGENT_OPEN_EVENT_RANK_PAGE_EVENT_ID = "EVENT_FLURRY_AGENT_OPEN_EVENT_RANK_PAGE_EVENT_ID";
    public const string EVENT_FLURRY_AGENT_OPEN_EVENT_RANK_PAGE_USER_RANK = "EVENT_FLURRY_AGENT_OPEN_EVENT_RANK_PAGE_USER_RANK";
    public const string EVENT_FLURRY_AGENT_GET_EVENT_MILESTONE_PRIZE = "EVENT_FLURRY_AGENT_GET_EVENT_MILESTONE_PRIZE";
    public const string EVENT_FLURRY_AGENT_GET_EVENT_MILESTONE_PRIZE_EVENT_ID = "EVENT_FLURRY_AGENT_GET_EVENT_MILESTONE_PRIZE_EVENT_ID";
    public const string EVENT_FLURRY_AGENT_GET_EVENT_MILESTONE_PRIZE_MARK_INDEX = "EVENT_FLURRY_AGENT_GET_EVENT_MILESTONE_PRIZE_MARK_INDEX";
    public const string EVENT_FLURRY_AGENT_GET_EVENT_RANK_PRIZE = "EVENT_FLURRY_AGENT_GET_EVENT_RANK_PRIZE";
    public const string EVENT_FLURRY_AGENT_GET_EVENT_RANK_PRIZE_EVENT_ID = "EVENT_FLURRY_AGENT_GET_EVENT_RANK_PRIZE_EVENT_ID";
    public const string EVENT_FLURRY_AGENT_GET_EVENT_RANK_PRIZE_MARK_INDEX = "EVENT_FLURRY_AGENT_GET_EVENT_RANK_PRIZE_MARK_INDEX";
    public const string MAIL_FLURRY_AGENT_OPEN_MAIL_PAGE = "MAIL_FLURRY_AGENT_OPEN_MAIL_PAGE";
    public const string MAIL_FLURRY_AGENT_READ_SYSTEM_ANNOUNCEMENT = "MAIL_FLURRY_AGENT_READ_SYSTEM_ANNOUNCEMENT";
    public const string MAIL_FLURRY_AGENT_RECEIVE_SYSTEM_MAIL = "MAIL_FLURRY_AGENT_RECEIVE_SYSTEM_MAIL";
    public const string MAIL_FLURRY_AGENT_RECEIVE_FRIEND_MAIL = "MAIL_FLURRY_AGENT_RECEIVE_FRIEND_MAIL";
    public const string SCORE_MULTIPLE_FLURRY_AGENT_OPEN_SCORE_MULTIPLE_PAGE = "SCORE_MULTIPLE_FLURRY_AGENT_OPEN_SCORE_MULTIPLE_PAGE";
    public const string TASK_FLURRY_AGENT_OPEN_TASK_BOOK_PAGE = "TASK_FLURRY_AGENT_OPEN_TASK_BOOK_PAGE";
    public const string TASK_FLURRY_AGENT_GET_MAIN_TASK_PRIZE = "TASK_FLURRY_AGENT_GET_MAIN_TASK_PRIZE";
    public const string TASK_FLURRY_AGENT_GET_MAIN_TASK_PRIZE_TASK_ID = "TASK_FLURRY_AGENT_GET_MAIN_TASK_PRIZE_TASK_ID";
    public const string TASK_FLURRY_AGENT_GET_DAILY_TASK_PRIZE = "TASK_FLURRY_AGENT_GET_DAILY_TASK_PRIZE";
    public const string TASK_FLURRY_AGENT_GET_DAILY_TASK_PRIZE_TASK_ID = "TASK_FLURRY_AGENT_GET_DAILY_TASK_PRIZE_TASK_ID";
    public const string TASK_FLURRY_AGENT_CLICK_MAIN_TASK_GO_TO = "TASK_FLURRY_AGENT_CLICK_MAIN_TASK_GO_TO";
    public const string TASK_FLURRY_AGENT_CLICK_MAIN_TASK_GO_TO_TASK_ID = "TASK_FLURRY_AGENT_CLICK_MAIN_TASK_GO_TO_TASK_ID";
    public const string BADGE_FLURRY_AGENT_BUY_CHALLENGE_BALL = "BADGE_FLURRY_AGENT_BUY_CHALLENGE_BALL";
    public const string BADGE_FLURRY_AGENT_BUY_CHALLENGE_BALL_BADGE_TASK_ID = "BADGE_FLURRY_AGENT_BUY_CHALLENGE_BALL_BADGE_TASK_ID";
    public const string TOOL_FLURRY_AGENT_USE_TOOL = "TOOL_FLURRY_AGENT_USE_TOOL";
    public const string TOOL_FLURRY_AGENT_USE_TOOL_TYPE = "TOOL_FLURRY_AGENT_USE_TOOL_TYPE";
    public const string DIE_FLURRY_AGENT = "DIE_FLURRY_AGENT";
    public const string DIE_FLURRY_AGENT_GAME_MODE = "DIE_FLURRY_AGENT_GAME_MODE";
    public const string DIE_FLURRY_AGENT_LEVEL_MAP = "DIE_FLURRY_AGENT_LEVEL_MAP";
    public const string DIE_FLURRY_AGENT_LINE_UP = "DIE_FLURRY_AGENT_LINE_UP";
    public const string DIE_FLURRY_AGENT_SCORE = "DIE_FLURRY_AGENT_SCORE";
    public const string DIE_FLURRY_AGENT_COIN = "DIE_FLURRY_AGENT_COIN";
    public const string CHALLENGE_FLURRY_AGENT_COMPLETE = "CHALLENGE_FLURRY_AGENT_COMPLETE";
    public const string CHALLENGE_FLURRY_AGENT_COMPLETE_IS_SUCCESS = "CHALLENGE_FLURRY_AGENT_COMPLETE_IS_SUCCESS";
    public const string CHALLENGE_FLURRY_AGENT_COMPLETE_BADGE_LEVEL = "CHALLENGE_FLURRY_AGENT_COMPLETE_BADGE_LEVEL";
    public const string SHARED_FLURRY_AGENT = "SHARED_FLURRY_AGENT";
    /// <summary>
    /// TIME_STAMP, OPEN_ID, VERSION and PUSH_MAP_PROCESS_STEP are the keys logEvent writes into
    /// every event, so a caller-supplied entry under any of them is replaced rather than sent.
    /// </summary>
    public const string TIME_STAMP = "TimeStamp";
    public const string OPEN_ID = "OpenId";
    public const string VERSION = "Version";
    public const string PUSH_MAP_PROCESS_STEP = "PUSH_MAP_PROCESS_STEP";
    public const string GUIDE_FINISH_INDEX = "GUIDE_FINISH_INDEX";
    public const string PUSH_MAP_GAME_SUCCESS = "PUSH_MAP_GAME_SUCCESS";
    public const string PUSH_MAP_GAME_FAILED = "PUSH_MAP_GAME_FAILED";
    public const string GO_IN_TO_PUSH_MAP_GAME = "GO_IN_TO_PUSH_MAP_GAME";
    public const string PUSH_MAP_GAME_LEVEL = "PUSH_MAP_GAME_LEVEL";
    public const string PUSH_MAP_TEACHERS_SUCCESS = "PUSH_MAP_TEACHERS_SUCCESS";
    public const string PUSH_MAP_TEACHERS_LEVEL = "PUSH_MAP_TEACHERS_LEVEL";

    /// <summary>
    /// Created once, when the class is first used, and shared by every logEvent call, which reads
    /// version.current.version as the value of the Version key.
    /// </summary>
    private static TrackedBundleVersion version = new TrackedBundleVersion();

    /// <summary>
    /// Calls the static LogEventTest on a Java activity class looked up by name, passing only the
    /// event id; unlike logEvent it adds no stamped fields and sends no map.
    /// </summary>
    public static void logEventTest(string eventId)
    {
        AndroidJavaClass activityClass = new AndroidJavaClass("com.tencent.msdk.u3d.U3DActivity");
        activityClass.CallStatic("LogEventTest", new object[] { eventId });
    }

    /// <summary>
    /// The caller's own dictionary is filled with the stamped keys in place, so it must be writable
    /// and still holds those keys after the call. timed is forwarded unchanged to the Java side.
    /// </summary>
    public static void logEvent(string eventId, IDictionary<string, string> parameters = null, bool timed = false)
    {
        // The current Unity activity is fetched on each call, and LogEvent is invoked as a static
        // method through that object's class.
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        if (parameters == null)
        {
            // A null argument gets a fresh dictionary so the stamped fields are still sent.
            parameters = new Dictionary<string, string>();
        }
        // Indexer assignment replaces any existing entry instead of throwing on a duplicate key as
        // Add would. The time is turned into a string with its type's default ToString format.
        parameters[TIME_STAMP] = UnbiasedTime.Instance.Now().ToString();
        parameters[OPEN_ID] = ServiceFactory.SharedFactory.GetUserService().GetUserOpenID();
        // Sent as the main-task step plus one; for example, a step of 3 from GetMainTasksStep is
        // recorded as "4".
        parameters[PUSH_MAP_PROCESS_STEP] = (ServiceFactory.SharedFactory.GetTaskService().GetMainTasksStep() + 1).ToString();
        parameters[VERSION] = version.current.version;
        // Conversion happens after stamping, so the Java map holds both the caller's entries and
        // the four added ones.
        AndroidJavaObject map = CovertDicToMap(parameters);
        Debug.LogError("x111");
        // Argument order and types (string, HashMap, bool) must match the Java LogEvent method,
        // because the JNI signature is built from them.
        activity.CallStatic("LogEvent", new object[] { eventId, map, timed });
    }

    /// <summary>
    /// Unlike logEvent, this adds no stamped fields. A null parameters argument selects the
    /// one-argument EndTimedEvent call instead of passing an empty map.
    /// </summary>
    public static void endTimedEvent(string eventId, IDictionary<string, string> parameters)
    {
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        if (parameters != null)
        {
            AndroidJavaObject map = CovertDicToMap(parameters);
            Debug.LogError("x333333");
            activity.CallStatic("EndTimedEvent", new object[] { eventId, map });
        }
        else
        {
            Debug.LogError("x444444");
            activity.CallStatic("EndTimedEvent", new object[] { eventId });
        }
    }

    /// <summary>
    /// Copies each string pair into a new java.util.HashMap with a raw JNI call to put. The put
    /// method id is looked up once per conversion, and the two-slot args array is reused for every
    /// entry. An empty dictionary yields an empty map, and the caller owns the returned
    /// AndroidJavaObject.
    /// </summary>
    public static AndroidJavaObject CovertDicToMap(IDictionary<string, string> parameters)
    {
        AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap", new object[0]);
        // The signature is the JNI form of HashMap.put(Object, Object) returning Object; it must
        // match exactly for the method lookup to succeed.
        IntPtr putMethod = AndroidJNIHelper.GetMethodID(map.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
        object[] args = new object[2];
        foreach (KeyValuePair<string, string> entry in parameters)
        {
            // Keys and values are wrapped as java.lang.String objects. The using blocks release
            // the C# wrappers after put, while the HashMap keeps its own Java reference to each
            // string.
            using (AndroidJavaObject key = new AndroidJavaObject("java.lang.String", new object[] { entry.Key }))
            {
                using (AndroidJavaObject value = new AndroidJavaObject("java.lang.String", new object[] { entry.Value }))
                {
                    args[0] = key;
                    args[1] = value;
                    // The value returned by put, the previous mapping for that key, is discarded.
                    AndroidJNI.CallObjectMethod(map.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray(args));
                }
            }
        }
        return map;
    }
}
