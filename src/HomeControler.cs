/*
 * Drives the home screen: it shows and hides the home root (the first child), and each time the
 * home page is shown it checks for a badge notice, a sign-in page, event milestone and rank prizes
 * and an unread notification mail, posting a popup notification for each. If none of those raised
 * a popup, it tries to start a tutorial guide step. All talk with other UI goes through
 * NotificationCenter posts, and game state is read and written through services from
 * ServiceFactory.SharedFactory. The hasAnyPopup field and the static popupCount are the state
 * shared between the popup checks and the guide logic. A separate callback chain takes the
 * server's active event list, downloads the event background images, and then re-sends a pending
 * score upload, joining the event first when the user has no group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Policy;

/// <summary>
/// Handlers here are reached through NotificationCenter observers and UI button calls; the home
/// root is this object's first child, and several methods index into that child hierarchy by
/// position.
/// </summary>
public class HomeControler : MonoBehaviour {

    /// <summary>
    /// Set by any check in RefreshUI that posts a popup or page; RefreshUI reads it afterwards to
    /// decide whether a guide step may start, so a popup on screen suppresses the guide.
    /// </summary>
    bool hasAnyPopup=false;

    public GameObject taskBookMessge;

    /// <summary>
    /// Replaced in TaskStateRefresh by the object found at a fixed child path, so any value
    /// assigned in the inspector is overwritten on the first home show.
    /// </summary>
    public GameObject taskBookPoint;
    /// <summary>
    /// Looked up by scene object name in Start and used only by HomeGoToScoreAddtion.
    /// </summary>
    ScoreMultipleDetailController scoreMultipleDetailController;
    

    /// <summary>
    /// Holds the last event list received from the server; it is null after a failed fetch, which
    /// DownLoadEventPic treats as an empty list.
    /// </summary>
    private IList<EventInfo> events = new List<EventInfo>();

    /// <summary>
    /// Cached in Start. A guide index of -1 means no guide step is running, and most guide starts
    /// in this class require that value before setting their own index.
    /// </summary>
    private IGuideService guideService;

    /// <summary>
    /// Static, so it is shared by every instance. Here it is incremented only by CheckIsPushMail
    /// and reset to zero by RefreshUI, and CheckHomeAllPopupFinish waits for it to be zero.
    /// </summary>
    public static int popupCount = 0;

    // Use this for initialization
    void Start()
    {
        // Registers for home show/close, navigation show/hide of the home page, closing of the
        // milestone prize popup, task state refresh, system mail show and the all-popups-finished
        // check.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_HOME_ACTIVE_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_HOME_ACTIVE_CLOSE);
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.HOME_PAGE.ToString());
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.HOME_PAGE.ToString());
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_GIVE_CLOSE_EVENT_MILESTONE_PRIZE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.TASK_STATE_REFRESH);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_HOME_SYSTEM_MAIL_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_HOME_CHECK_ALL_POPUP_FINISH);
        // GameObject.Find only finds active objects, so an active object named ScoreMultipleDetail
        // must exist when Start runs, or GetComponent is called on null.
        scoreMultipleDetailController = GameObject.Find("ScoreMultipleDetail").GetComponent<ScoreMultipleDetailController>();
        guideService = ServiceFactory.SharedFactory.GetGuideService();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
        }
    }

    /// <summary>
    /// Starts a guide step once every popup source has drained: the common popup and prize pages
    /// report no queued messages, no mail notice is counted, the mail service reports zero for its
    /// push flag, and the home root is active.
    /// </summary>
    private void CheckHomeAllPopupFinish()
    {


        // The activeSelf test on child 0 makes this a no-op while the home page is hidden by
        // HomeActiveClose.
        if (ConmonPop.GetMessageCount() == 0 &&
            EventPrizeRewardPageController.GetMessageCount() == 0 &&
            popupCount == 0 &&
            ServiceFactory.SharedFactory.GetMailService().GetHomeControlerSystemNotificationIsPushComplete() == 0 &&
            this.transform.GetChild(0).gameObject.activeSelf)
        {
            // When isPassGuideActive is set, that one call is consumed by clearing the flag
            // instead of starting a guide, so the next qualifying call starts one.
            if (!UIPreloader.isPassGuideActive)
            {
                ReActiveGuide();

            }
            else
            {
                UIPreloader.isPassGuideActive = false;
            }
        }

    }

    /// <summary>
    /// Coroutine started from HomeActiveShow that runs the popup checks and then either starts a
    /// guide or leaves it to a later CheckHomeAllPopupFinish call.
    /// </summary>
    private IEnumerator RefreshUI()
    {
        // Yields two frames, so the checks run after the frame in which HomeActiveShow activated
        // the home root.
        yield return null;
        yield return null;

        
        // Both counters are cleared before the checks, so only popups raised in this pass count
        // toward suppressing the guide.
        hasAnyPopup = false;
        popupCount = 0;

        
        // The order matters: CheckBadgeIsLock can set guide index 29, after which CheckSign and
        // CheckIsPushMail both see an index other than -1 and post nothing.
        if (!UIPreloader.isLastChallenge && !UIPreloader.isPassGuideActive)
        {
            CheckBadgeIsLock();
            CheckSign();
            CheckGiveEventMileStonePrize();
            CheckGiveEventRankPrize();
            CheckIsPushMail();
        } 
        // With no popup raised, the guide check runs at once; otherwise it waits for
        // CheckHomeAllPopupFinish once the popups are closed.
        if (!hasAnyPopup && !UIPreloader.isPassGuideActive)
        {
            ReActiveGuide();

        }
        // Cleared here in every case, so the flag skips the popup checks and guide start for a
        // single home show.
        UIPreloader.isPassGuideActive = false;
        RefreshHomeUI();
    }

    /// <summary>
    /// Tries a set of guide steps in a fixed order. Each start follows the same pattern: the
    /// GetIsFirstLigtGuide(n) check passes, SetIsFirstLigtGuide(n) is called, the index is set to
    /// n, and UI_START_MOVE_FINGER is posted.
    /// </summary>
    private void ReActiveGuide()
    {
        // Passes 1 to the guide service before the home count is read on the next line.
        guideService.SetHomeCount(1);
        // Guide 39 is considered only once GetHomeCount() reaches 3 and no guide is running.
        if (guideService.GetHomeCount() >= 3 && guideService.GetGuideIndex() == -1)
        {
            Debug.Log("----------------------------------------------");
            if (guideService.GetGuideIndex() == -1 && guideService.GetIsFirstLigtGuide(39))
            {
                guideService.SetIsFirstLigtGuide(39);
                guideService.SetGuideIndex(39);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);

            }
        }
        string[] arry = new string[] { "42", "39", "36", "29", "51", "32", "27", "46" };
        guideService.ActiveRecycle(arry);
        
        Debug.Log("<color=teal>GetGuideIndex== " + guideService.GetGuideIndex() + "</color> ");

        // This branch tests for an index other than 0 rather than for -1, so it can run even after
        // an earlier branch set an index; it also needs more than one card.
        if (guideService.GetIsFirstLigtGuide(47) && guideService.GetIsFirstLigtGuide(48) &&
            guideService.GetGuideIndex() != 0 && ServiceFactory.SharedFactory.GetCardService().GetAllCards().Count>1)
        {
            ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(47);
            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(47);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }

        //指引队列的第一位 点击卡包
        if (guideService.GetGuideIndex() == -1 && guideService.GetIsFirstLigtGuide(27)
            && ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() == -4)
        {
            guideService.SetIsFirstLigtGuide(27);
            guideService.SetGuideIndex(27);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }
        Debug.Log("<color=teal>"+ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() + " "
            + ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() + "</color> ");
        Debug.Log("<color=teal>"+ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(42) + " "
            + ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(23) + "</color> ");
        //当任务主链帅刚完成后 返回主页显示任务指向标
        if (guideService.GetGuideIndex() == -1 && guideService.GetIsFirstLigtGuide(51)
            && ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() == -1
            && !ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id))
        {

            // Fires when no guide is running, the push map task step is exactly -1 and the current
            // main task is not yet complete.
            guideService.SetGuideIndex(51);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }
        // Guide 42 also requires the guide 23 flag, checked below, before it starts.
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1 && 
            ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(42))
        {
            // Example: a step of -2 or 8 passes this test, while any step from -1 to 7 does not.
            if ((ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() < -1 || ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() > 7))
            {

                if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(23))
                {
                    Debug.Log("<color=teal>???????</color> ");
                    ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(42);
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(42);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
                }

            }
        }
    }

    /// <summary>
    /// Pays out milestone rewards of the last event the user took part in, once that event has
    /// closed.
    /// </summary>
    private void CheckGiveEventMileStonePrize()
    {
        int eventId = ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId();
        // A recorded id of 0 or less means there is no event to check.
        if (eventId > 0)
        {
            //获得最近参加的服务器配置里有的比赛(包括已经结束的)
            EventInfo eventInfo = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(eventId);

            if (eventInfo != null)
            {
                // Only closed events are paid, and events whose eventType is 1 are skipped here.
                if (ServiceFactory.SharedFactory.GetEventLocalService().GetEventStatus(eventInfo) == EventStatus.CLOSED
                && eventInfo.eventType != 1)
                {

                    // Each landmark prize index maps to its own event task id through the event
                    // service.
                    for (int i = 0; i < eventInfo.eventLandMarkPrize.Count; i++)
                    {
                        int taskId = ServiceFactory.SharedFactory.GetEventLocalService().GetEventTaskIdByEventId(eventInfo.eventId, i);

                        Task eventTask = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventTask(taskId);

                        // A task is paid only when complete and not yet rewarded, so a reward is
                        // granted once even across repeated home shows.
                        if (ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(taskId)
                            && !ServiceFactory.SharedFactory.GetTaskService().GetTaskIsGetReward(taskId))
                        {
                            for (int j = 0; j < eventTask.rewards.Count; j++)
                            {
                                ServiceFactory.SharedFactory.GetRewardService().CollectReward(eventTask.rewards[j].rewardType, eventTask.rewards[j].rewardCount);
                            }

                            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_EVENT_PROGRSS_REWARD, 1);
                            // Marking the task rewarded right after collecting is what stops the
                            // next RefreshUI pass from granting it again.
                            ServiceFactory.SharedFactory.GetTaskService().SetTaskIsGetReward(taskId, true);

                            //Notify UI:
                            string desc = "【" + eventInfo.name + "】 进度0" + (i + 1) + "奖励 ";

                            // The description numbers the landmark from one with a leading zero;
                            // for example, i = 1 gives "02".
                            Hashtable hs = new Hashtable();

                            hs.Add(EventPrizeRewardPageController.PRIZE_LINE_IS_SINGLE_KEY, true);
                            hs.Add(EventPrizeRewardPageController.PRIZE_LINE_DESC_KEY, desc);
                            // The popup is filled only from rewards[0], with slots 1 and 2 set to
                            // type "0" and count 0, while the loop above collects every reward in
                            // the list.
                            hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE0_KEY, eventTask.rewards[0].rewardType);
                            hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE0_COUNT_KEY, eventTask.rewards[0].rewardCount);
                            hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE1_KEY, "0");
                            hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE1_COUNT_KEY, 0);
                            hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE2_KEY, "0");
                            hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE2_COUNT_KEY, 0);
                            hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_IS_NEED_RECALL_KEY, false);

                            // One reward popup is posted per paid landmark, so several can queue
                            // in one pass.
                            hasAnyPopup = true;
                            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GET_REWARD_PANEL_SHOW, hs);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pays the final rank prize for every closed event the user joined whose rank prize has not
    /// yet been taken.
    /// </summary>
    private void CheckGiveEventRankPrize()
    {
        IList<EventInfo> eventList = ServiceFactory.SharedFactory.GetEventLocalService().GetAllEvents();
        for (int i = 0; i < eventList.Count; i++)
        {
            // A group id other than -1 for the user's open id means the user joined this event.
            if (ServiceFactory.SharedFactory.GetEventLocalService().GetEventStatus(eventList[i]) == EventStatus.CLOSED
                && ServiceFactory.SharedFactory.GetEventLocalService().GetUserGroupId(eventList[i].eventId,
                ServiceFactory.SharedFactory.GetUserService().GetUserOpenID()) != -1
                && !ServiceFactory.SharedFactory.GetEventLocalService().GetEventRankPrizeIsGetReward(eventList[i].eventId))
            {
                //已经结束 并且 用户参加过
                int userRank = ServiceFactory.SharedFactory.GetEventLocalService().GetUserRankInEvent(eventList[i].eventId) + 1;
                Debug.LogError("user rank " + userRank);
                if (userRank != -1)
                {
                    // Every bracket is tested and the last one whose range contains the rank wins.
                    // Example: a stored rank of 4 gives userRank 5, which with brackets 1-3 and
                    // 4-10 picks index 1.
                    int preGivePrizeIndex = -1;
                    for (int j = 0; j < eventList[i].eventFinalRankPrize.Count; j++)
                    {
                        if (userRank <= eventList[i].eventFinalRankPrize[j].rankEnd && userRank >= eventList[i].eventFinalRankPrize[j].rankStart)
                        {
                            preGivePrizeIndex = j;
                        }
                    }
                    Debug.LogError("preGivePrizeIndex "+preGivePrizeIndex);
                    if (preGivePrizeIndex != -1)
                    {
                        // All prizes of the chosen bracket are collected, while the popup below
                        // shows at most the first three.
                        for (int k = 0; k < eventList[i].eventFinalRankPrize[preGivePrizeIndex].rankPrize.Count; k++)
                        {
                            ServiceFactory.SharedFactory.GetRewardService().CollectReward(eventList[i].eventFinalRankPrize[preGivePrizeIndex].rankPrize[k].type
                                , eventList[i].eventFinalRankPrize[preGivePrizeIndex].rankPrize[k].count);
                        }

                        //Notify UI:
                        string desc = "【" + eventList[i].name + "】 排名奖励";
                        Hashtable hs = new Hashtable();

                        hs.Add(EventPrizeRewardPageController.PRIZE_LINE_IS_SINGLE_KEY, false);
                        hs.Add(EventPrizeRewardPageController.PRIZE_LINE_DESC_KEY, desc);
                        // The popup shows prize entries 0, 1 and 2. Missing entries are filled
                        // with an empty prize.
                        var rankPrizes = eventList[i].eventFinalRankPrize[preGivePrizeIndex].rankPrize;
                        hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE0_KEY, rankPrizes.Count > 0 ? rankPrizes[0].type : "0");
                        hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE0_COUNT_KEY, rankPrizes.Count > 0 ? rankPrizes[0].count : 0);
                        hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE1_KEY, rankPrizes.Count > 1 ? rankPrizes[1].type : "0");
                        hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE1_COUNT_KEY, rankPrizes.Count > 1 ? rankPrizes[1].count : 0);
                        hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE2_KEY, rankPrizes.Count > 2 ? rankPrizes[2].type : "0");
                        hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_TYPE2_COUNT_KEY, rankPrizes.Count > 2 ? rankPrizes[2].count : 0);
                        hs.Add(EventPrizeRewardPageController.PRIZE_LINE_PRIZE_IS_NEED_RECALL_KEY, false);
                        // Unlike the milestone popup, this one is built with
                        // PRIZE_LINE_IS_SINGLE_KEY set to false and fills up to three prize slots.
                        hasAnyPopup = true;
                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GET_REWARD_PANEL_SHOW, hs);
                        
                        //发送领取排名奖励记录
                        IDictionary<string, string> param = new Dictionary<string, string>();
                        // The analytics record carries the event id and the chosen bracket index.
                        param.Add("EVENT_FLURRY_AGENT_GET_EVENT_RANK_PRIZE_EVENT_ID", eventList[i].eventId.ToString());
                        param.Add("EVENT_FLURRY_AGENT_GET_EVENT_RANK_PRIZE_MARK_INDEX", preGivePrizeIndex.ToString());
                        FlurryAgent.logEvent("EVENT_FLURRY_AGENT_GET_EVENT_RANK_PRIZE", param, false);
                    }
                    // Called for every event that passed the checks above, whether or not a
                    // bracket matched the rank.
                    ServiceFactory.SharedFactory.GetEventLocalService().GiveEventRankPrize(eventList[i].eventId);
                }
            }
        }
    }

    /// <summary>
    /// Asks the pet, side, team, badge, equipped tail and pet, task book tip and card buttons to
    /// refresh themselves, then requests time-based mail.
    /// </summary>
    private void RefreshHomeUI()
    {

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_BUTTON_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_BUTTON_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_BUTTON_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EQUIPED_TAIL_AND_PET_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_BOOK_TIP_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GET_CARD_BUTTON_REFRESH);
        

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.ADD_MAIL_BY_TIME);
    }

    public void CheckPetGuideIsLock()
    {
    }

    //检查是否有新消息弹出
    public void CheckIsPushMail()
    {
        // Nothing is shown while a guide step is running or while
        // GeneralControler.canShowGeneralMessage is false.
        if (guideService.GetGuideIndex() != -1 || !GeneralControler.canShowGeneralMessage)
            return;

        IList<SystemMail> systemMails = ServiceFactory.SharedFactory.GetMailService().GetSystemMails();

        // Shows the first unread mail flagged as a notification and stops, so each call raises at
        // most one notice.
        for (int i = 0; i < systemMails.Count; i++)
        {
            if (!ServiceFactory.SharedFactory.GetMailService().GetSystemMailIsRead(systemMails[i].id) && systemMails[i].isNotification)
            {
                Hashtable hs1 = new Hashtable();
                string content = systemMails[i].text;
                hs1.Add("GENERAL_MESSAGE_KEY", content);
                this.hasAnyPopup = true;
                popupCount++;
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_NOTICE_SHOW, hs1);

                // The mail is marked read at once, so the next call moves on to the next unread
                // notification.
                ServiceFactory.SharedFactory.GetMailService().SetSystemMailIsRead(systemMails[i].id);
                return;
            }
        }
    }

    private void PushDailyEvent()
    {
    }

    /// <summary>
    /// Posts the sign-in page when the seven-day sign-in service returns true for today and no
    /// guide step is running.
    /// </summary>
    private void CheckSign()
    {
        DateTime now = UnbiasedTime.Instance.Now();
        if (ServiceFactory.SharedFactory.GetSignInService().GetSevenDaysModeTodayIsSignIn()
            && guideService.GetGuideIndex() == -1)
        {
            this.hasAnyPopup = true;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIGN_IN_PAGE_SHOW);
        }
    }

    /// <summary>
    /// Refreshes badge lock state and announces a new badge challenge with a popup, then may start
    /// guide 29.
    /// </summary>
    public void CheckBadgeIsLock()
    {
        bool needCheck = true;
        // The check runs only when the navigation is on the home page and the guide index is -1 or
        // 10.
        needCheck = (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1 || ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 10)
            && NavigationController.GetCurrentNavigationStatus().navigationStep == NavigationStep.HOME_PAGE;
        if (needCheck == true)
        {
            ServiceFactory.SharedFactory.GetBadgeService().UpdateBadgeLock();
            if (ServiceFactory.SharedFactory.GetBadgeService().GetNoticeBadgeChallange())
            {
                // The notice flag is cleared before the popup is posted, so the same challenge is
                // announced once.
                ServiceFactory.SharedFactory.GetBadgeService().SetNoticeBadgeChallange(false);
                Hashtable hs = new Hashtable();
                hs.Add(ConmonPop.GENERAL_MESSAGE_KEY, "徽章挑战机会出现");
                this.hasAnyPopup = true;
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, hs);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_BUTTON_REFRESH);

                // Guide 29 starts only when no guide is running; RefreshUI depends on this index
                // to skip the sign-in and mail checks that follow.
                if (guideService.GetIsFirstLigtGuide(29) && guideService.GetGuideIndex() == -1)
                {
                    guideService.SetIsFirstLigtGuide(29);
                    guideService.SetGuideIndex(29);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
                }
            }
        }
    }

    /// <summary>
    /// Handler for the home page navigation show notification; it does the same work as a direct
    /// home show.
    /// </summary>
    public void UiNavigationShowHOME_PAGE()
    {
        HomeActiveShow();
    }

    public void UiNavigationHideHOME_PAGE()
    {
        HomeActiveClose();
    }

    /// <summary>
    /// Stops the task book sequence and hides the side buttons before deactivating the home root.
    /// </summary>
    public void HomeActiveClose()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_BOOK_SEQUENCE_STOP);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_BUTTON_HIDE);
        this.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the task book red dot when either achievement or daily tasks report a tip, and hides
    /// it when neither does.
    /// </summary>
    public void TaskStateRefresh()
    {
        bool achievmentTaskState = ServiceFactory.SharedFactory.GetTaskService().GetAchievmentTaskTipMessage();
        bool dailyTaskState = ServiceFactory.SharedFactory.GetTaskService().GetDailyTaskTipMessage();
        // The dot is found by child index path 0/5/0/2/2, so reordering children in that hierarchy
        // changes which object is toggled.
        this.taskBookPoint = this.transform.GetChild(0).GetChild(5).GetChild(0).GetChild(2).GetChild(2).gameObject;
        if (achievmentTaskState || dailyTaskState)
        {
            this.taskBookPoint.SetActive(true);

        }
        else if (!achievmentTaskState && !dailyTaskState)
        {
            this.taskBookPoint.SetActive(false);
        }
    }

    /// <summary>
    /// 检查客户端版本更新
    /// </summary>
    public void CheckVersion()
    {
        // Reads the server's version string from the download server under the key "version".
        string ss = ServiceFactory.SharedFactory.GetDownLoadServer().Load("version");

        // The server version and the bundle version are compared part by part as numbers, and a
        // newer one raises the upgrade panel.
        TrackedBundleVersion trackedVersion = new TrackedBundleVersion();
        string currentVersion = trackedVersion.current.version;
        
        if (CompareVersionStrings(ss, currentVersion) > 0)
        {

            Debug.LogError("hava new version");
            // 显示升级panel
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.NEWVERSION_PANL_SHOW);
        }
    }

    /// <summary>
    /// Compares dotted version strings part by part as integers and returns the sign of the first
    /// difference. Example: "1.10.0" against "1.9" gives 1 at the second part, since 10 &gt; 9;
    /// "1.2" against "1.2.0" gives 0.
    /// </summary>
    private static int CompareVersionStrings(string a, string b)
    {
        string[] pa = a.Trim().Split('.');
        string[] pb = b.Trim().Split('.');
        for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
        {
            int va = 0, vb = 0;
            // A missing part counts as 0, and a part that fails to parse is also 0, because
            // int.TryParse writes 0 to its out value on failure.
            if (i < pa.Length) int.TryParse(pa[i], out va);
            if (i < pb.Length) int.TryParse(pb[i], out vb);
            if (va != vb) return va.CompareTo(vb);
        }
        return 0;
    }

    /// <summary>
    /// Prepares and shows the home page, then starts RefreshUI to run the popup checks two frames
    /// later.
    /// </summary>
    public void HomeActiveShow()
    {
        GaltaLorService.galtaLorService.GoToCheckUserMoney();

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_BUTTON_SHOW);

        UIAnchor uiaNode = this.transform.GetChild(0).FindChild("SidePanel").GetComponent<UIAnchor>();
        uiaNode.enabled = true;

        // Resets the stored map load setting under UiGuiButton.CHEAT_PUSH_MAP_LOAD_MAP to "0" on
        // every home show.
        PlayerPrefs.SetString(UiGuiButton.CHEAT_PUSH_MAP_LOAD_MAP, "0");

        CheckVersion();

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HOME_TEAM_SCORE_REFRESH_IMMEDIATELY);
        UIAudioController.sharedUIAudio().PlayBgMusic();
        TaskStateRefresh();

        if (EventLocalService.netStat == false)
        {
            Debug.LogError("1");
        }
        Resources.UnloadUnusedAssets();
        // The root is activated before RefreshUI starts, which CheckHomeAllPopupFinish depends on
        // through its activeSelf test.
        this.transform.GetChild(0).gameObject.SetActive(true);

        Debug.Log("显示主页");

        StartCoroutine(RefreshUI());
    }

    /// <summary>
    /// Opens the tool buy page only when the user has strength left; with zero or less it posts the
    /// stamina shortage notice.
    /// </summary>
    public void HomeGotoToolBuy()
    {
        FlurryAgent.logEventTest("PaPaPa...");
        int strengthCount = ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount();
        if (strengthCount > 0)
        {

            Hashtable hs = new Hashtable();
            hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.TOOL_BUY_PAGE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);

        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_STAMINA_SHORTAGE);
        }

    }

    /// <summary>
    /// Opens the pet page and then picks a guide step by task progress: guide 24 once the push map
    /// step is past 10, otherwise guide 25.
    /// </summary>
    public void HomeGotoPet()
    {
        Hashtable hs = new Hashtable();
        hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PET_PAGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);

        int step = ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep();
        // The analytics log and the guide 24 recycle happen only in this branch, so opening the
        // pet page earlier in progress logs nothing.
        if (step > 10)
        {
            Debug.Log("?------------------------");
            if (guideService.GetIsFirstLigtGuide(24) && guideService.GetGuideIndex() == -1)
            {
                guideService.SetIsFirstLigtGuide(24);
                guideService.SetGuideIndex(24);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
            }
            string[] arry = new string[] { "24" };
            guideService.ActiveRecycle(arry);
            FlurryAgent.logEvent("PET_FLURRY_AGENT_OPEN_PET_PAGE", null, false);
        }
        else
        {
            Debug.Log("?========================");

            if (guideService.GetIsFirstLigtGuide(25) && guideService.GetGuideIndex() == -1)
            {
                guideService.SetIsFirstLigtGuide(25);
                guideService.SetGuideIndex(25);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
            }
        }
    }

    /// <summary>
    /// Each navigation handler of this kind posts UI_NAVIGATION_PAGE_SHOW with the target
    /// NavigationStep under CURRENT_NAVIGATION_KEY, then logs an analytics event for the page.
    /// </summary>
    public void HomeGotoCoinMarket()
    {
        Hashtable hs = new Hashtable();
        hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.COIN_MARKET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);
        FlurryAgent.logEvent("MARKET_FLURRY_AGENT_OPEN_COIN_PAGE", null, false);
    }

    public void HomeGotoDiamondMarket()
    {
        Hashtable hs = new Hashtable();
        hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.DIAMOND_MARKET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);
        FlurryAgent.logEvent("MARKET_FLURRY_AGENT_OPEN_DIAMOND_PAGE", null, false);
    }

    public void HomeGotoStaminaMarket()
    {
        Hashtable hs = new Hashtable();
        hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.STAMINA_MARKET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);
        FlurryAgent.logEvent("MARKET_FLURRY_AGENT_OPEN_STAMINA_PAGE", null, false);
    }

    public void HomeGotoCardMarket()
    {
        Hashtable hs = new Hashtable();
        hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.CARD_MARKET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);
        FlurryAgent.logEvent("CARD_FLURRY_AGENT_OPEN_CARD_MARKET_PAGE", null, false);
    }

    public void HomeGoToTask()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_PANEL_SHOW);
        FlurryAgent.logEvent("TASK_FLURRY_AGENT_OPEN_TASK_BOOK_PAGE", null, false);
    }

    public void HomeGoToBadgeTask()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_SHOW);
    }

    /// <summary>
    /// After opening the tail page, guide 22 starts if it has not been shown and no guide is
    /// running.
    /// </summary>
    public void HomeGoToTail()
    {
        Hashtable hs = new Hashtable();
        hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.TAIL_PAGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);
        FlurryAgent.logEvent("TAIL_FLURRY_AGENT_OPEN_TAIL_PAGE", null, false);
        if (guideService.GetIsFirstLigtGuide(22) && guideService.GetGuideIndex() == -1)
        {
            guideService.SetIsFirstLigtGuide(22);
            guideService.SetGuideIndex(22);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }
    }

    public void HomeGoToBadgeToolUpgrade()
    {
        Hashtable hs = new Hashtable();
        hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.TOOL_UPGRADE_PAGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);
    }

    public void HomeGoToPlayer()
    {
        Hashtable hs = new Hashtable();
        hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PLAYER_PAGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);
        FlurryAgent.logEvent("CARD_FLURRY_AGENT_OPEN_PLAYER_PAGE", null, false);
    }

    public void HomeGoToPlayerBook()
    {
        Hashtable hs = new Hashtable();
        hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PLAYER_BOOK_PAGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);
        FlurryAgent.logEvent("CARD_FLURRY_AGENT_OPEN_PLAYER_BOOK_PAGE", null, false);
    }

    /// <summary>
    /// Shows the score multiplier detail through the controller found in Start, not through a
    /// notification.
    /// </summary>
    public void HomeGoToScoreAddtion()
    {
        scoreMultipleDetailController.ClickScoreMultipleDetailShow();

    }

    /// <summary>
    /// Opening mail also hides the side panel.
    /// </summary>
    public void HomeGoToMail()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MAIL_ACTIVE_SHOW);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_PANEL_HIDE);
        FlurryAgent.logEvent("MAIL_FLURRY_AGENT_OPEN_MAIL_PAGE", null, false);
    }

    /// <summary>
    /// The event page opens only when the last event fetch and image download succeeded, as
    /// recorded in EventLocalService.netStat.
    /// </summary>
    public void HomeGoToEvent()
    {
        if (EventLocalService.netStat)
        {
            Hashtable hs = new Hashtable();
            hs.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_PAGE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hs);
            FlurryAgent.logEvent("EVENT_FLURRY_AGENT_OPEN_EVENT_PAGE", null, false);
        }
        else
        {
            Hashtable hs = new Hashtable();
            hs.Add(ConmonPop.GENERAL_MESSAGE_KEY, "网络连接错误，无法参加赛事");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, hs);
            // On failure, the guide index is reset to -1 before UI_START_MOVE_FINGER is posted, so
            // no guide step stays active behind the error popup.
            guideService.SetGuideIndex(-1);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }


    }

    /// <summary>
    /// Callback for the active event list request; a null result means the request failed.
    /// </summary>
    public void GetActiveEventInfoList(GetActiveEventInfoListResult result)
    {

        if (result != null)
        {
            // Work is queued to DoOnMainThread.ExecuteOnMainThread because StartCoroutine and
            // other Unity calls must be made on the main thread.
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(GetActiveEventInfoListSuccess(result));
            });
            Debug.LogError("2");
        }
        else
        {
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(GetActiveEventInfoListFail());
            });
        }
    }

    private IEnumerator GetActiveEventInfoListSuccess(GetActiveEventInfoListResult result)
    {
        // The list is held here and passed to the event service only after every background image
        // has downloaded.
        events = result.eventList;

        StartCoroutine(DownLoadEventPic());
       
        yield return null;
    }

    /// <summary>
    /// Marks the network as down, so HomeGoToEvent shows the error popup instead of opening the
    /// event page.
    /// </summary>
    private IEnumerator GetActiveEventInfoListFail()
    {
        EventLocalService.netStat = false;
        events = null;

        yield return null;
    }


    /// <summary>
    /// Builds one image URL per event from GaltaLorService.HTTP_IP, the background name and ".png",
    /// and hands the list to a new DownLoadImage component.
    /// </summary>
    private IEnumerator DownLoadEventPic()
    {

        List<string> needDownListPic = new List<string>();
        if (events != null)
        {
            for (int i = 0; i < events.Count; i++)
            {
                needDownListPic.Add(GaltaLorService.HTTP_IP + events[i].eventBackGroundName + ".png");
            }
        }
        // The component is added to this object and removed again by DownLoadImagetCompelete, the
        // completion callback.
        DownLoadImage downPic = this.gameObject.AddComponent<DownLoadImage>();
        downPic.imagesDownLists = needDownListPic;
        downPic.downLoadAllAsseteCompeleteEvent = this.DownLoadImagetCompelete;
        downPic.SartDownImages();

        yield return null;
    }

    /// <summary>
    /// Removes the downloader and records the result in netStat; only on success is the event list
    /// passed on and a pending score upload retried.
    /// </summary>
    private void DownLoadImagetCompelete(bool iscomplete)
    {
        DownLoadImage downPic = this.gameObject.GetComponent<DownLoadImage>();
        Destroy(downPic);
        Debug.LogError(iscomplete);
        Debug.LogError("netstat=====" + iscomplete);
        if (iscomplete == false)
        {
            EventLocalService.netStat = false;

        }
        else
        {
            EventLocalService.netStat = true;
            ServiceFactory.SharedFactory.GetEventLocalService().SetEventList(events);
            // A score upload not marked successful is re-sent from the saved parameters, joining
            // the event first when the user has no group.
            if (!ServiceFactory.SharedFactory.GetEventLocalService().GetLastUpdateScoreParmSuccess())
            {
                UpdateScoreParam updateParam = ServiceFactory.SharedFactory.GetEventLocalService().ReadUPdateScoreParm();
                int userGroupId = ServiceFactory.SharedFactory.GetEventLocalService().GetUserGroupId(updateParam.eventId, updateParam.openId);
                // A group id of -1 or less means the user has not joined the event, so joinEvent
                // is called and its callback continues the upload.
                if (userGroupId <= -1)
                {
                    new EventServiceAsync().joinEvent(updateParam.openId, updateParam.eventId, ServiceFactory.SharedFactory.GetUserService().GetUserNikeName(),
                        ServiceFactory.SharedFactory.GetUserService().GetUserIconName(), JoinEventCallback);
                }
                else
                {
                    StartCoroutine(PreUpdateScoreResult(userGroupId));
                }
            }
        }
    }

    /// <summary>
    /// Callback for joinEvent; a non-null result carries the group id used for the score upload,
    /// and a null one marks the network as down.
    /// </summary>
    public void JoinEventCallback(JoinEventResult result)
    {

        //设置UpdateScoreParam  并更新到UpdateScoreParam
        if (result != null)
        {
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(PreUpdateScoreResult(result.groupId));
            });
        }
        else
        {
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(ConnectNetworkFail());
            });
        }
    }

    private IEnumerator ConnectNetworkFail()
    {

        EventLocalService.netStat = false;
        yield return null;
    }

    /// <summary>
    /// Stores the group id under the current user's open id and then sends the saved score
    /// parameters to the server.
    /// </summary>
    private IEnumerator PreUpdateScoreResult(int groupId)
    {
        UpdateScoreParam param = ServiceFactory.SharedFactory.GetEventLocalService().ReadUPdateScoreParm();

        ServiceFactory.SharedFactory.GetEventLocalService().SetUserGroupId(param.eventId, ServiceFactory.SharedFactory.GetUserService().GetUserOpenID(), groupId);
        new EventServiceAsync().updateScore(param, UpdateScoreResult);

        yield return null;
    }


    /// <summary>
    /// Callback for updateScore; it uses the same main-thread queue as the other network callbacks.
    /// </summary>
    public void UpdateScoreResult(UpdateScoreResult result)
    {
        if (result != null)
        {
            Debug.Log("Update score result success!");
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(AfterUpdateScoreResult(result));
            });
        }
        else
        {
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(ConnectNetworkFail());
            });
        }
    }

    private IEnumerator AfterUpdateScoreResult(UpdateScoreResult result)
    {
        //给予任务奖励
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_GET_RANK, result.userRank);

        // The rank is stored for the event, which CheckGiveEventRankPrize later reads to pick a
        // prize bracket.
        ServiceFactory.SharedFactory.GetEventLocalService().SetUserRankInEvent(result.eventId, result.userRank);
        // Marking success here keeps DownLoadImagetCompelete from re-sending this score after the
        // next successful event fetch.
        ServiceFactory.SharedFactory.GetEventLocalService().SetLastUpdateScoreParmSuccess(true);
        ServiceFactory.SharedFactory.GetEventLocalService().UpdateEventRankDataSuccess(ServiceFactory.SharedFactory.GetEventLocalService().ReadUPdateScoreParm().eventId);
        Debug.LogError("上传成绩成功");
        yield return null;
    }
}
