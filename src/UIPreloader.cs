    /*
     * Runs the startup sequence of the home UI: a few frames in, it loads player data, takes one
     * pooled effect and returns it, and asks the server for active events. It then downloads the
     * user portrait and the event backgrounds, and after that starts the content-pack downloads.
     * HideLoadingCover runs once: it settles the event list and requests the user's rank in each
     * event where the user has a group. AfterGetUserRank then posts the home-screen notifications,
     * resumes any unfinished tutorial through CheckFreshmenGuideStatus, and returns the player to
     * an event rank page or the push-map page, depending on the saved game mode. The two
     * EventServiceAsync callbacks don't start coroutines themselves; they queue closures on
     * DoOnMainThread.ExecuteOnMainThread.
     */
    using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class UIPreloader : MonoBehaviour
{
    /// <summary>
    /// Guards Update, so PreloadObjects is started once, on the first frame after frame 5.
    /// </summary>
    private bool started = false;
    /// <summary>
    /// Event list used by the rest of the flow. It starts empty, is replaced by the server's list
    /// on success, and is set to null when the request fails. If it is still null when
    /// HideLoadingCover runs, it is filled from the event service.
    /// </summary>
    private IList<EventInfo> events = new List<EventInfo>();
    /// <summary>
    /// The event ids that rank requests were sent for, kept with their count so
    /// WaitSetUserRankInEvent can spot the reply for the last id in the list.
    /// </summary>
    private IList<int> eventIdListSave;
    private int eventIdListCount;
    /// <summary>
    /// Set true after the image download calls back, on both the success and the failure path;
    /// nothing here resets it to false.
    /// </summary>
    public static bool isDownOver = false;
    /// <summary>
    /// Reset to false in Start. AfterGetUserRank sets it true when the last mode was 4 or 8, or
    /// when the last game was not saved.
    /// </summary>
    public static bool isPassGuideActive;
    /// <summary>
    /// Reset to false in Start. AfterGetUserRank sets it true only when the last mode was 4 or the
    /// last game was not saved.
    /// </summary>
    public static bool isLastChallenge;
    /// <summary>
    /// Static, so it outlives this component. Once a rank request returns null, this turns true and
    /// later rank callbacks are dropped, so AfterGetUserRank is queued once for that failure.
    /// HideLoadingCover clears it before sending a new round of requests.
    /// </summary>
    public static bool GetUserRankFailed = false;
    /// <summary>
    /// Content-pack entries parsed from the DownLoadInfo text resource and handed to
    /// DownLoadAssetbnudleManager.
    /// </summary>
    private List<DownLoadInfo> downLoadListInfos;
    /// <summary>
    /// Makes the body of HideLoadingCover run only once, even though it is started from three
    /// places: the failed-event path, the image completion and the content-pack completion.
    /// </summary>
    private bool hideLoadingCoverStarted = false;
    /// <summary>
    /// Resets the two guide flags for this scene load and adds the DoOnMainThread component; the
    /// network callbacks below push their work into DoOnMainThread.ExecuteOnMainThread. Pattern
    /// string data is read only when it is not already initialised.
    /// </summary>
    void Start()
    {
        isLastChallenge = false;
        isPassGuideActive = false;
        gameObject.AddComponent<DoOnMainThread>();
        Task x = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks();
        if(!ServiceFactory.SharedFactory.GetGamePatternStringServer().GetallStringDataIsinit())
        {
            ServiceFactory.SharedFactory.GetGamePatternStringServer().ReadGamePatternDatas();
        }
    }
    /// <summary>
    /// Callback for the active-event request sent by PreloadObjects. A non-null result queues two
    /// closures in this order: one stores the event list, the next downloads images. The success
    /// coroutine assigns events before its first yield, so if the queue runs in order,
    /// DownLoadEventPic builds its list from the new events. A null result takes the portrait-only
    /// failure path.
    /// </summary>
    public void GetActiveEventInfoList(GetActiveEventInfoListResult result)
    {

        if (result != null)
        {
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(GetActiveEventInfoListSuccess(result));
            });
            Debug.LogError("GetActiveEventInfoList ");
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(DownLoadEventPic());
            });


        }
        else
        {
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(GetActiveEventInfoListFail());
            });

        }
    }
    /// <summary>
    /// Marks the network as reachable and replaces events with the server's list; the images are
    /// fetched by DownLoadEventPic, which is queued right after.
    /// </summary>
    IEnumerator GetActiveEventInfoListSuccess(GetActiveEventInfoListResult result)
    {
        EventLocalService.netStat = true;
        this.events = result.eventList;
        yield return null;
    }

    /// <summary>
    /// Failure path. It sets events to null so that HideLoadingCover later falls back to the event
    /// service's stored list, and it downloads only the user portrait. Its completion goes straight
    /// to HideLoadingCover and skips the content-pack download.
    /// </summary>
    IEnumerator GetActiveEventInfoListFail()
    {
        EventLocalService.netStat = false;
        events = null;
        List<string> needDownListPic = new List<string>();
        string userIconName = ServiceFactory.SharedFactory.GetUserService().GetUserPortarit();
        needDownListPic.Insert(0, userIconName);
        Debug.LogError("...........................  down ic");
        DownLoadImage downPic = gameObject.AddComponent<DownLoadImage>();
        downPic.imagesDownLists = needDownListPic;
        downPic.downLoadAllAsseteCompeleteEvent = new DownLoadImage.DownLoadAllAsseteCompelete(DownLoadImageCompeleteEventcannotAsset);
        downPic.SartDownImages();

        yield return null;
    }

    /// <summary>
    /// Completion of the portrait-only download. The iscomplete flag is not read here, so netStat
    /// keeps the false value set on the failure path.
    /// </summary>
    private void DownLoadImageCompeleteEventcannotAsset(bool iscomplete)
    {
        StartCoroutine(HideLoadingCover());
        isDownOver = true;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_RERESH_PLAYER_ICON);
    }

    /// <summary>
    /// Collects the background URLs of events whose activeType is 0; for example, a background
    /// named "bg1" becomes HTTP_IP + "bg1.png". The user portrait goes in front at index 0. With a
    /// null or empty event list, only the portrait is requested.
    /// </summary>
    IEnumerator DownLoadEventPic()
    {
        List<string> needDownListPic = new List<string>();
        if (events != null)
        {
            for (int i = 0; i < events.Count; i++)
            {

                if (events[i].activeType == 0)
                {
                    needDownListPic.Add(GaltaLorService.HTTP_IP + events[i].eventBackGroundName + ".png");

                }
            }
        }

        string userIconName = ServiceFactory.SharedFactory.GetUserService().GetUserPortarit();
        needDownListPic.Insert(0, userIconName);
        Debug.LogError("...........................  down ic");
        DownLoadImage downPic = gameObject.AddComponent<DownLoadImage>();
        downPic.imagesDownLists = needDownListPic;
        downPic.downLoadAllAsseteCompeleteEvent = new DownLoadImage.DownLoadAllAsseteCompelete(DownLoadImagetCompelete);
        downPic.SartDownImages();
        yield return null;
    }

    /// <summary>
    /// Completion of the portrait-plus-background download. It removes the DownLoadImage component,
    /// records the network state, and tells listeners to refresh the player icon. It then reads the
    /// content-pack list, starts that download, and starts HideLoadingCover.
    /// </summary>
    private void DownLoadImagetCompelete(bool iscomplete)
    {
        DownLoadImage a = gameObject.GetComponent<DownLoadImage>();
        UnityEngine.Object.Destroy(a);
        isDownOver = true;
        // Overrides the true set by GetActiveEventInfoListSuccess when the image download reports
        // it did not complete.
        if (!iscomplete)
        {
            Debug.LogError("``````````````````````");
            EventLocalService.netStat = false;

        }
        else
        {
            EventLocalService.netStat = true;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_RERESH_PLAYER_ICON); 
        downLoadListInfos = new List<DownLoadInfo>();
        TextAsset path = LoadResource.Resources.Load("DownLoadInfo") as TextAsset;
        // Each line of the DownLoadInfo resource holds a path and an integer version, separated by
        // a tab or a space; for example, "ui/home\t3" gives path "ui/home" and versionInfo 3.
        // Parsing stops at the first blank line, so anything after it is ignored. A missing or
        // non-numeric version makes Int32.Parse throw.
        var str = path.text.Split('\n');
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i].Trim().Length == 0)
            {
                break;
            }
            DownLoadInfo info = new DownLoadInfo();
            var newstr = str[i].Split('\t', ' ');

            info.path = newstr[0];
            info.versionInfo = Int32.Parse(newstr[1]);
            // Inserting at 0 reverses the file order: lines A, B, C end up as C, B, A, so the
            // manager receives the last listed pack first.
            downLoadListInfos.Insert(0, info);
        }
        DownLoadAssetbnudleManager a2 = gameObject.AddComponent<DownLoadAssetbnudleManager>();
        a2.downPathListInfo = downLoadListInfos;
        a2.downloadCompelete = new DownLoadAssetbnudleManager.DownLoadCompelete(DownCompetle);
        a2.StartDown();
        // HideLoadingCover starts here without waiting for the content packs. DownCompetle calls
        // it again when the packs finish, and that second call does nothing.
        StartCoroutine(HideLoadingCover());
    }

    /// <summary>
    /// Completion of the content-pack download. It removes the manager component if one is still
    /// attached and starts HideLoadingCover, which returns at once when an earlier call already
    /// ran.
    /// </summary>
    void DownCompetle()
    {

        Debug.Log("downcompelete");
        var downLoadAssetbnudleManager = GetComponent<DownLoadAssetbnudleManager>();
        if (downLoadAssetbnudleManager != null)
        {
            Destroy(downLoadAssetbnudleManager);
        }
        StartCoroutine(HideLoadingCover());
    }
    /// <summary>
    /// Callback for each per-event rank request sent by HideLoadingCover. A result queues the
    /// storing of that rank. The first null result marks the round as failed and queues
    /// AfterGetUserRank; every callback after that returns here without doing anything, successful
    /// ones included.
    /// </summary>
    public void GetUserRank(GetUserRankResult result)
    {
        if (GetUserRankFailed)
        {
            return;
        }
        if (result != null)
        {


            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(WaitSetUserRankInEvent(result.count, result.eventId));
            });

        }
        else
        {

            // Set before the closure is queued, so callbacks that arrive while it waits in the
            // queue already return early.
            GetUserRankFailed = true;
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(AfterGetUserRank());
            });
        }

    }

    /// <summary>
    /// Stores the rank for one event. AfterGetUserRank is started by the reply whose id equals the
    /// last entry in eventIdListSave, not after a count of replies. For example, with ids [12, 45]
    /// it starts once the rank for 45 is stored, whether or not the reply for 12 has come back yet.
    /// </summary>
    private IEnumerator WaitSetUserRankInEvent(int rank, int eventId)
    {
        ServiceFactory.SharedFactory.GetEventLocalService().SetUserRankInEvent(eventId, rank);
        if (eventId == eventIdListSave[eventIdListCount - 1])
        {
            StartCoroutine(AfterGetUserRank());
        }
        yield return null;
    }
    /// <summary>
    /// Runs its body once (see hideLoadingCoverStarted). It uses the event service's list when no
    /// server list was kept and hands the list to the local event service. It then sends one rank
    /// request per event where the user has a group (GetUserGroupId above -1); with no such event,
    /// it goes straight to AfterGetUserRank.
    /// </summary>
    private IEnumerator HideLoadingCover()
    {
        if (hideLoadingCoverStarted)
        {
            yield break;
        }
        hideLoadingCoverStarted = true;
        if (events == null)
        {
            events = ServiceFactory.SharedFactory.GetEventService().GetAllEventInfo();
        }
        ServiceFactory.SharedFactory.GetEventLocalService().SetEventList(events);
        IList<int> eventIdList = new List<int>();
        string openId = ServiceFactory.SharedFactory.GetUserService().GetUserOpenID();
        // Example: for events 12, 30 and 45 with group ids 2, -1 and 0, requests go out for 12 and
        // 45 only. eventIdListSave becomes [12, 45], and the reply for 45 triggers
        // AfterGetUserRank.
        for (int i = 0; i < events.Count; i++)
        {
            if (ServiceFactory.SharedFactory.GetEventLocalService().GetUserGroupId(events[i].eventId, openId) > -1)
            {
                eventIdList.Add(events[i].eventId);
            }
        }
        if (eventIdList.Count > 0)
        {
            eventIdListSave = eventIdList;
            eventIdListCount = eventIdList.Count;
            // Cleared before any request is sent; otherwise a failure left over from an earlier
            // load would make GetUserRank drop this round's replies.
            GetUserRankFailed = false;
            int i;
            for (i = 0; i < eventIdList.Count; i++)
            {
                EventServiceAsync eventService = new EventServiceAsync();
                // A new EventServiceAsync is created per request, and each reply comes back
                // through GetUserRank.
                eventService.getUserRank(openId, eventIdList[i], new OnGetUserRank(GetUserRank));
            }
        }
        else
        {
            StartCoroutine(AfterGetUserRank());
        }
        yield return null;
        yield return null;

    }
    /// <summary>
    /// Last step of startup, reached from HideLoadingCover, from WaitSetUserRankInEvent, or from a
    /// failed rank reply. It shows the home UI, resumes the tutorial state, switches the current
    /// mode to UI, then branches on the saved last game mode to restore where the player left off.
    /// One frame later it hides a nested child of this object.
    /// </summary>
    private IEnumerator AfterGetUserRank()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HOME_ACTIVE_SHOW);
        CheckFreshmenGuideStatus();
        ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(GameModeService.UI_MODE);
        int lastMode = ServiceFactory.SharedFactory.GetGameModeService().GetLastGameMode();
        EventLocalService.isNormalDetailPage = true;
        GeneralControler.canShowGeneralMessage = true;
        // Last mode 4: the last mode is reset to UI so the next GetLastGameMode no longer returns
        // 4, the badge panel is shown, and both guide flags are raised.
        if (lastMode == 4)
        {
            ServiceFactory.SharedFactory.GetGameModeService().SetLastGameMode(GameModeService.UI_MODE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_SHOW);
            isLastChallenge = true;
            isPassGuideActive = true;
        }
        else if (lastMode == 8)
        {
            // Last mode 8: the last mode is also reset. The event rank page reopens only if
            // netStat is true, the user has a group in the last underway event, that event's rank
            // data updated, and the event is OPEN. On every other path the guide index is set to
            // -1 and UI_START_MOVE_FINGER is posted.
            isPassGuideActive = true;
            ServiceFactory.SharedFactory.GetGameModeService().SetLastGameMode(GameModeService.UI_MODE);
            int eventId = ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId();
            Debug.LogError(EventLocalService.netStat);
            Debug.LogError("赛事ID:" + eventId);
            if (EventLocalService.netStat)
            {
                int groupId = ServiceFactory.SharedFactory.GetEventLocalService().GetUserGroupId(eventId, ServiceFactory.SharedFactory.GetUserService().GetUserOpenID());
                bool updateEventRankDataScuess = ServiceFactory.SharedFactory.GetEventLocalService().GetUpdateEventRankDataSuccess(eventId);
                bool isEventCanGoToRankPage = false;
                // isNormalDetailPage is false only while the three navigation notifications below
                // are posted; every path through this branch sets it back to true.
                if (groupId > -1 && updateEventRankDataScuess)
                {
                    EventLocalService.isNormalDetailPage = false;
                    isEventCanGoToRankPage = true;
                }
                else
                {
                    EventLocalService.isNormalDetailPage = true;
                    isEventCanGoToRankPage = false;
                }
                EventInfo myEventInfo = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(eventId);
                // GetAssignEventInfo is called even when the group or rank-data check already
                // ruled out the rank page; the pages open only when both conditions hold.
                if (ServiceFactory.SharedFactory.GetEventLocalService().GetEventStatus(myEventInfo) == EventStatus.OPEN && isEventCanGoToRankPage)
                {
                    GeneralControler.canShowGeneralMessage = false;
                    Hashtable data = new Hashtable();
                    // Three navigation notifications are posted in this order: event page, then
                    // the event's detail page with its id, then its rank page in RETURN mode.
                    // canShowGeneralMessage stays false after this call.
                    data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_PAGE);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);

                    Hashtable passData = new Hashtable();
                    passData.Add(EventPageActiveController.EVENT_ID_KEY, eventId);
                    passData.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_DETAIL_PAGE);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, passData);

                    Hashtable passdata = new Hashtable();
                    passdata.Add(EventPageActiveController.EVENT_ID_KEY, eventId);
                    passdata.Add(EventRankPanelActiveController.EVENT_RANK_PAGE_MODE_KEY, EventRankMode.RETURN);
                    passdata.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_RANK_PAGE);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, passdata);
                    EventLocalService.isNormalDetailPage = true;
                }
                else
                {
                    EventLocalService.isNormalDetailPage = true;
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);//赛事已经结束
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
                }
            }
            else
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);

            }

        }
        // Separately from the mode branches, an unsaved last game reports the push-map result to
        // Flurry and then navigates to the push-map page.
        if (ServiceFactory.SharedFactory.GetGameModeService().GetIsLastGameModeNotSave())//退出时没有保存 但继续游戏了
        {
            Task mainTask = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks();
            if (mainTask != null)
            {
                int nowPushMapLevel = ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep();
                // Analytics are logged only when the push-map task step is non-zero and the main
                // task's levelType is 0 or 1. The event name records whether that task is
                // complete, with the step as PUSH_MAP_GAME_LEVEL; for example, step 7 with an
                // incomplete task logs PUSH_MAP_GAME_FAILED with "7".
                if (nowPushMapLevel != 0)
                {
                    if (mainTask.levelType == 0 || mainTask.levelType == 1)
                    {
                        if (ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(mainTask.id))
                        {
                            IDictionary<string, string> parameters = new Dictionary<string, string>();
                            parameters.Add("PUSH_MAP_GAME_LEVEL", nowPushMapLevel.ToString());
                            FlurryAgent.logEvent("PUSH_MAP_GAME_SUCCESS", parameters, false);

                        }
                        else
                        {
                            IDictionary<string, string> parameters = new Dictionary<string, string>();
                            parameters.Add("PUSH_MAP_GAME_LEVEL", nowPushMapLevel.ToString());
                            FlurryAgent.logEvent("PUSH_MAP_GAME_FAILED", parameters, false);

                        }
                    }
                }
            }
            // Reached even when there is no main task: both flags are raised and the push-map flag
            // is cleared before the push-map page is requested.
            isLastChallenge = true;
            isPassGuideActive = true;
            ServiceFactory.SharedFactory.GetGameModeService().SetIstOpushMap(false);
            Hashtable data = new Hashtable();
            data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PUSH_MAP_PAGE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
        }
        yield return null;
        // One frame after the notifications above, the object at child 0 of child 0 of child 0 of
        // child 0 is deactivated; GetChild throws if any level of that chain has no children.
        transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Started once from Update, with work spread over frames: first loading players, then taking
    /// one object from the pool and returning it at once, then requesting the active events.
    /// </summary>
    IEnumerator PreloadObjects()
    {
        PlayerDataProvider.getPlayers();

        yield return null;

        GameObject getMainTaskRewardTexiao = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/linqujiangli", null, null);
        ObjectPool.DefaultObjectPool.returnObjectToPool(getMainTaskRewardTexiao);
        yield return null;
        EventServiceAsync eventService = new EventServiceAsync();
        // The reply arrives at GetActiveEventInfoList, which drives the rest of the sequence.
        eventService.getActiveEventInfoList(new OnGetActiveEventInfoList(GetActiveEventInfoList));
    }

    /// <summary>
    /// Waits until Time.frameCount reaches 6 or more before preloading, and does it once.
    /// </summary>
    void Update()
    {
        if (Time.frameCount > 5 && !started)
        {
            started = true;
            StartCoroutine(PreloadObjects());
        }
    }
    /// <summary>
    /// Maps the saved tutorial position (guide index and step) to the point where the tutorial
    /// resumes on the home screen. Index -1 skips everything. Otherwise branches end the guide
    /// (index -1), keep or rewind the step, or move to one of the final entries (guideLenght - 1 or
    /// - 2). Every index other than -1 ends by posting UI_START_MOVE_FINGER.
    /// </summary>
    public void CheckFreshmenGuideStatus()
    {
        int guideIndex = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex();
        if (guideIndex != -1)
        {
            int guideStep = ServiceFactory.SharedFactory.GetGuideService().GetGuideStep();
            int guideLenght = ServiceFactory.SharedFactory.GetGuideService().GetGuideLength();
            // The current index is saved as the last guide index unless it is one of the final two
            // entries; for example, with guideLenght 56, indexes 54 and 55 are not saved. Several
            // branches below then lower that saved value by one.
            if (guideIndex != guideLenght - 1 && guideIndex != guideLenght - 2)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetLastGuideIndex(guideIndex);
            }
            // Index 0: if the main task is done, the guide jumps to index 2 and the lineup is
            // reset. Slot 0 gets 0, slots 1 and 2 get -1 and are locked, and cards 1 and 2 are
            // removed. The push-map flag is set, and task 6007 is marked incomplete with count 0.
            // If the main task is not done, the mode returns to UI and the guide restarts at index
            // 0.
            if (guideIndex == 0)
            {
                int mainTaskId = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;
                if (ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(mainTaskId))
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(2);
                    // The reset runs only when the guide service reads back index 2 after the set.
                    if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 2)
                    {
                        ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(0, 0);
                        ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(1, -1);
                        ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(2, -1);
                        ServiceFactory.SharedFactory.GetCardService().RemoveSingleCard(1);
                        ServiceFactory.SharedFactory.GetCardService().RemoveSingleCard(2);
                        ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToLock(1);
                        ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToLock(2);
                        ServiceFactory.SharedFactory.GetGameModeService().SetIstOpushMap(true);
                        ServiceFactory.SharedFactory.GetCardService().CleanAlready();
                        ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(6007, false);
                        ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(6007, 0);
                    }
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(GameModeService.UI_MODE);
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(0);
                    Debug.Log("<color=teal>2222222222222222</color> ");
                }
            }
            else if (guideIndex == 1)
            {
                // Index 1: up to step 3, the guide rewinds to index 0. Later steps move to index 2
                // with the same lineup reset as index 0.
                if (guideStep <= 3)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(0);
                    Debug.Log("<color=teal>3333333333333333333333333</color> ");
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(2);
                    if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 2)
                    {
                        ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(0, 0);
                        ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(1, -1);
                        ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(2, -1);
                        ServiceFactory.SharedFactory.GetCardService().RemoveSingleCard(1);
                        ServiceFactory.SharedFactory.GetCardService().RemoveSingleCard(2);
                        ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToLock(1);
                        ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToLock(2);
                        ServiceFactory.SharedFactory.GetGameModeService().SetIstOpushMap(true);
                        ServiceFactory.SharedFactory.GetCardService().CleanAlready();
                        ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(6007, false);
                        ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(6007, 0);
                    }
                    Debug.Log("<color=teal>444444444444444444444</color> ");
                }
            }
            else if (guideIndex == 2)
            {
                // Index 2: if lineup slot 0 no longer holds 0, the lineup reset is applied again,
                // this time without setting the push-map flag.
                if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 2 && ServiceFactory.SharedFactory.GetLineUpService().GetLineUp()[0] != 0)
                {
                    ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(0, 0);
                    ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(1, -1);
                    ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(2, -1);
                    ServiceFactory.SharedFactory.GetCardService().RemoveSingleCard(1);
                    ServiceFactory.SharedFactory.GetCardService().RemoveSingleCard(2);
                    ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToLock(1);
                    ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToLock(2);
                    ServiceFactory.SharedFactory.GetCardService().CleanAlready();
                    ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(6007, false);
                    ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(6007, 0);
                    Debug.Log("<color=teal>xxxxxxxxxxxxxxxxxxxxx</color> ");
                }
                Debug.Log("<color=teal>5555555555555</color> ");
                // Before step 1, the guide stays at index 2 and the game switches to push-map mode
                // with the push-map flag set.
                if (guideStep < 1)
                {
                    Debug.Log("<color=teal>66666666666666</color> ");
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideIndex);
                    ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(GameModeService.PUSH_MAP_MODE);
                    ServiceFactory.SharedFactory.GetGameModeService().SetIstOpushMap(true);
                }
                else
                {
                    Debug.Log("<color=teal>" + guideStep + "</color> ??------------" + ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id + "+++" + ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep());
                    // From step 1 on, the guide ends unless the push-map task step is exactly 1;
                    // in that case it restarts index 2 at step 1.
                    if (ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() != 1)
                    {
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
                        Debug.Log("77777777777777");
                    }
                    else
                    {
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(2);
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(1);
                        Debug.Log("888888888888888");
                    }
                }
            }
            else if (guideIndex == 3)
            {
                // Index 3: up to step 4, the index is kept and the main task is reset to
                // incomplete with count 0. Later steps jump to the final entry.
                if (guideStep <= 4)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideIndex);
                    int mainTaskId = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;
                    ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(mainTaskId, false);
                    ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(mainTaskId, 0);
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                }

            }
            else if (guideIndex == 4)
            {
                Debug.Log(guideStep + "zzzzzzzzzzzzzzzzzzzzzzzzzzz");
                // Index 4: before step 2, the guide goes to guideLenght - 2 and the saved last
                // index is lowered. Steps 2 to 6 go to guideLenght - 1, and steps above 6 change
                // nothing. Example: with guideLenght 56 and step 1, the last index saved above as
                // 4 becomes 3 (if the service returns what was set), and the guide index becomes
                // 54.
                if (guideStep < 2)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 2);
                    ServiceFactory.SharedFactory.GetGuideService().SetLastGuideIndex(ServiceFactory.SharedFactory.GetGuideService().GetLastGuideIndex() - 1);


                }
                else if (guideStep >= 2 && guideStep <= 6)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                }
            }
            else if (guideIndex == 5)
            {
                Debug.Log(guideStep + "zzzzzzzzzzzzzzzzzzzzzzzzzz");
                // Index 5: the early case (step 3 or less) also resets the main task, like index
                // 3.
                if (guideStep <= 3)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 2);
                    ServiceFactory.SharedFactory.GetGuideService().SetLastGuideIndex(ServiceFactory.SharedFactory.GetGuideService().GetLastGuideIndex() - 1);

                    int mainTaskId = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;
                    ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(mainTaskId, false);
                    ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(mainTaskId, 0);
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                }
            }
            else if (guideIndex == 6)
            {
                Debug.Log(guideStep + "zzzzzzzzzzzzzzzzzzzzzzzzzz");
                // Index 6: steps 2 to 5 keep the index, save 6 as the last index and set step 4.
                // Step 6 and later go to the final entry.
                if (guideStep < 2)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 2);
                    ServiceFactory.SharedFactory.GetGuideService().SetLastGuideIndex(ServiceFactory.SharedFactory.GetGuideService().GetLastGuideIndex() - 1);

                }
                else if (guideStep == 2 || guideStep == 3 || guideStep == 4 || guideStep == 5)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetLastGuideIndex(6);
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(4);


                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                }
            }
            else if (guideIndex == 7)
            {
                // Index 7 behaves like index 5: step 3 or less rewinds to guideLenght - 2 and
                // resets the main task.
                if (guideStep <= 3)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 2);
                    ServiceFactory.SharedFactory.GetGuideService().SetLastGuideIndex(ServiceFactory.SharedFactory.GetGuideService().GetLastGuideIndex() - 1);

                    int mainTaskId = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;
                    ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(mainTaskId, false);
                    ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(mainTaskId, 0);
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                }
            }
            else if (guideIndex == 8)
            {
                // Index 8: the cut is at step 4, with no task reset.
                if (guideStep <= 4)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 2);
                    ServiceFactory.SharedFactory.GetGuideService().SetLastGuideIndex(ServiceFactory.SharedFactory.GetGuideService().GetLastGuideIndex() - 1);


                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                }
            }
            else if (guideIndex == 9)
            {
                // Index 9: up to step 5, the guide rewinds. At step 6, the outcome depends on
                // whether the main task is complete. At step 8, it moves on to index 10 step 1
                // once the task's reward has been taken. Step 7 and anything above 8 go to the
                // final entry.
                if (guideStep <= 5)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 2);
                    ServiceFactory.SharedFactory.GetGuideService().SetLastGuideIndex(ServiceFactory.SharedFactory.GetGuideService().GetLastGuideIndex() - 1);

                }
                else if (guideStep == 6)
                {
                    int mainTaskId = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;
                    if (ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(mainTaskId))
                    {
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                        Debug.Log("<color=teal>xxxxxxxxxxxxxxxcomplite:</color> ");
                    }
                    else
                    {
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 2);
                        ServiceFactory.SharedFactory.GetGuideService().SetLastGuideIndex(ServiceFactory.SharedFactory.GetGuideService().GetLastGuideIndex() - 1);
                        Debug.Log("<color=teal>xxxxxxxxxxxxxxxnot complite:</color> "); 
                    }

                }
                else if (guideStep == 8)
                {
                    int mainTaskId = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;
                    if (ServiceFactory.SharedFactory.GetTaskService().GetTaskIsGetReward(mainTaskId))
                    {
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(10);
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(1);
                        Debug.Log("<color=teal>xxxxxxxxxxxxxxx111111111:</color> "); 
                    }
                    else
                    {
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                        Debug.Log("<color=teal>xxxxxxxxxxxxxxx3333333333:</color> ");
                    }
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                    Debug.Log("<color=teal>xxxxxxxxxxxxxxx44444444:</color> ");
                }
            }
            else if (guideIndex == 10)
            {
                // Index 10 changes the step rather than the index. Up to step 3, it restarts at
                // step 4 if lineup slot 0 holds 0, otherwise at step 1. Steps 4–5 go to 4, and
                // steps 6–7 go to 5 with one challenge ball granted. Step 10 shows the badge
                // panel, steps 8, 9 and 11–13 go to 12, and steps 14 and up go to 14; for example,
                // step 9 becomes step 12.
                if (guideStep <= 3)
                {
                    if (ServiceFactory.SharedFactory.GetLineUpService().GetLineUp()[0] == 0)
                    {
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideIndex);
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(4);
                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_HIDE);

                    }
                    else
                    {
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideIndex);
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(1);
                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_HIDE);
                    }
                }
                else if (guideStep > 3 && guideStep <= 5)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(4);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_HIDE);
                }
                else if (guideStep == 6 || guideStep == 7)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(5);
                    ServiceFactory.SharedFactory.GetUserInfoService().AddChallengeBallCount(1);
                }
                else if (guideStep == 10)
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_SHOW);
                }
                else if (guideStep == 8 || guideStep == 9 || guideStep == 11 || guideStep == 12 || guideStep == 13)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(12);
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(14);
                }

            }
            else if (guideIndex == 11)
            {
                Debug.LogError(guideStep + "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
                // Index 11: steps 0, 1, 2 and 5 restart at step 0 and show the badge panel. Other
                // steps go back to index 10 step 4. Both paths grant one challenge ball.
                if (guideStep == 0 || guideStep == 5 || guideStep == 1 || guideStep == 2)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(0);
                    ServiceFactory.SharedFactory.GetUserInfoService().AddChallengeBallCount(1);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_SHOW);
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(10);
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(4);
                    ServiceFactory.SharedFactory.GetUserInfoService().AddChallengeBallCount(1);
                }
            }
            else if (guideIndex == 12)
            {
                // Index 12: steps 0–6 rewind to step 1 and log the last mode. Steps 7–11 switch to
                // event mode at step 11. Other steps are left as they are.
                if (guideStep >= 0 && guideStep <= 6)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(1);
                    Debug.Log("<color=red>Serious Error:</color> Last Mode=" + ServiceFactory.SharedFactory.GetGameModeService().GetLastGameMode());
                }
                else if (guideStep >= 7 && guideStep <= 11)
                {
                    ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(GameModeService.EVENT_MODE);
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(11);
                }

            }
            else if (guideIndex == 13)
            {
                // Indexes 13 and 14 simply end the guide.
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if (guideIndex == 14)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if (guideIndex == 15)
            {
                // Index 15: step 0 stays 0, steps 1–2 become 1, and any later step ends the guide.
                if (guideStep == 0)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(0);

                }
                else if (guideStep == 1 || guideStep == 2)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(1);
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
                }
            }
            else if (guideIndex == 16)
            {
                // Indexes 16 to 18 end the guide, and each sets its own first-time flag on the
                // guide service.
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
                ServiceFactory.SharedFactory.GetGuideService().SetIsFirstTail(true);
            }
            else if (guideIndex == 17)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
                ServiceFactory.SharedFactory.GetGuideService().SetIsFirstEventMarket(true);
            }
            else if (guideIndex == 18)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
                ServiceFactory.SharedFactory.GetGuideService().SetIsFirstTool(true);
            }
            else if (guideIndex >= 19 && guideIndex <= 35 && guideIndex != 31)
            {
                // Indexes 19 to 35 end the guide, except 31, which moves to step 2 in challenge
                // mode.
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if (guideIndex == 31)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(2);
                ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(GameModeService.CHALLANGE_MODE);
            }
            else if (guideIndex == 36)
            {
                // Index 36 is kept only the first time: 36 is added to the recycle list. Once the
                // list contains "36", the guide ends.
                List<string> recycListString = ServiceFactory.SharedFactory.GetGuideService().GetRecycleList();
                if (recycListString.Contains((36).ToString()))
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
                }
                else//check role
                {
                    ServiceFactory.SharedFactory.GetGuideService().AddRecycleList(36);
                    Debug.Log("<color=teal>角色引导Start</color> ");
                }

            }
            else if (guideIndex == 37)
            {
                // Indexes 37 and 47 rewrite their own index. Indexes 38 to 52 end the guide,
                // except 48.
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(37);
            }
            else if (guideIndex == 38)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if (guideIndex == 39)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if (guideIndex == 40)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if (guideIndex == 41)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if (guideIndex == 42)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if(guideIndex == 43)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if(guideIndex == 44)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if(guideIndex == 45)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if(guideIndex == 46)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if(guideIndex == 47)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(47);
            }
            else if(guideIndex == 48)
            {
                // Index 48: up to step 3, it restarts at step 2; otherwise the guide ends.
                if (guideStep <= 3)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(48);
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(2);
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
                }
            }
            else if(guideIndex == 49)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if(guideIndex == 50)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if(guideIndex == 51)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if(guideIndex == 52)
            {
                ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            }
            else if (guideIndex == guideLenght - 1)
            {
                // The guideLenght-relative cases are reached only when no literal case above
                // matched; for example, with guideLenght 54, index 52 takes its literal branch and
                // never reaches guideLenght - 2. For the final entry, step 1 rewrites the same
                // index, and other steps are left alone.
                if (guideStep == 1)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                }

            }
            else if (guideIndex == guideLenght - 2)
            {
                Debug.Log(guideStep + "zzzzzzzzzzzzzzzzzzzzzzzzzz");
            }
            else if (guideIndex == guideLenght - 3)
            {

                // guideLenght - 3: before step 1 the index is kept; from step 1 on, the guide
                // jumps to the final entry.
                Debug.Log(guideStep + "zzzzzzzzzzzzzzzzzzzzzzzzzz");
                if (guideStep < 1)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 3);
                }
                else
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(guideLenght - 1);
                }

            }
            // Posted for every index other than -1, including guides just ended above and indexes
            // that matched no case and were left unchanged.
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }
    }
}
