/*
 * Runs the start of a run: after the game-init notification it hides the loading cover, plays the
 * player and camera intro animations, and after a delay restores camera follow, control and run
 * speed. It also fills the in-run task panels for the current mode: badge-task progress in
 * challenge mode, the main-task tip in push-map mode and the milestone target page in event mode.
 * Progress labels show target count minus current progress, read from the task service. Three
 * static flags reset in Start, so the polling in Update and the long first delay before the event
 * page apply afresh on each run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class UIStartGameCountDown : MonoBehaviour {
    private GameObject cover;
    private GameObject playingUIPanel;
    private GameObject eventPlayingUIPanel;
    private GameObject mainTaskPanel;
    private GameObject mainTaskPanelNormalMode;
    private GameObject eventTargetShowPage;
    private GameObject eventMileStoneFinishPage;
    private Task currentTask;
    /// <summary>
    /// Icon offsets used by SetData: the first for the double-coin and fly-away tasks, the second
    /// for every other badge task.
    /// </summary>
    private Vector3 normalIconPositon = new Vector3(-67, -63, 0);
    private Vector3 challengeIconPositon = new Vector3(-70, -50, 0);
    /// <summary>
    /// Set by RefreshInGameUIMainTaskTipNormalModeCount when the main task has target type "7";
    /// while set and the complete flag is clear, Update refreshes the tip every frame.
    /// </summary>
    private static bool mainTaskIsGetScore;
    private static bool mainTaskIsGetScoreComplete;
    private static bool isJustEnterGame;
    /// <summary>
    /// Guards the main-task success sequence so the clock tween, invincibility and success page
    /// fire once per component instance, even though the count is polled every frame.
    /// </summary>
    private bool mainTaskSuccessShown;
    // Use this for initialization
    void Start () {
        // Observers are registered before the scene lookups below, so the panel references are
        // only filled once this method has finished.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.REFRESH_IN_GAME_CHALLENGE_COUNT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.REFRESH_IN_GAME_MAIN_TASK_TIP_NORMAL_MODE_COUNT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.REFRESH_IN_GAME_EVENT_TARGET_PAGE_SHOW);

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GUIDE_PUSHMAP_COVER_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GUIDE_PUSHMAP_COVER_HIDE);
        cover = GameObject.Find("LoadingCover");
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
        // All panels are found by name under this object's parent, so this component must sit
        // directly under the playing UI panel and those children must exist, or .gameObject
        // throws.
        playingUIPanel = transform.parent.gameObject;
        eventPlayingUIPanel = playingUIPanel.transform.FindChild("ChallengePlayingUI").gameObject;
        mainTaskPanel = playingUIPanel.transform.FindChild("MainTaskPanel").gameObject;
        mainTaskPanelNormalMode = playingUIPanel.transform.FindChild("PushmapTaskPanel(Normal Mode)").gameObject;
        eventTargetShowPage = playingUIPanel.transform.FindChild("EventTargetShowPage").gameObject;
        eventMileStoneFinishPage = playingUIPanel.transform.FindChild("EventMileStoneFinishPage").gameObject;

        // The flags are static and outlive the scene, so they are reset here at the start of every
        // run.
        mainTaskIsGetScore = false;
        mainTaskIsGetScoreComplete = false;
        isJustEnterGame = true;
    }

    public void Update()
    {
        // Polls every frame only after a type-"7" main task has been seen and until its remaining
        // count reaches zero.
        if (mainTaskIsGetScore && !mainTaskIsGetScoreComplete)
        {
            if (Player.sharedPlayer().GetIsBossMod() == false)
            {
                // The parent's sixteenth child is shown and the tip recounted in non-boss mode; in
                // boss mode that child is hidden and the count is left alone.
                transform.parent.GetChild(15).gameObject.SetActive(true);
                this.RefreshInGameUIMainTaskTipNormalModeCount();
            }
            else
            {
                transform.parent.GetChild(15).gameObject.SetActive(false);
            }
        }
    }

    public void GuidePushMapCoverShow()
    {
        mainTaskPanelNormalMode.transform.GetChild(1).gameObject.SetActive(true);
    }

    public void GuidePushMapCoverHide()
    {
        mainTaskPanelNormalMode.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Triggered after game initialisation: drops the loading cover, then starts the intro
    /// sequence.
    /// </summary>
    void GameInitComplete()
    {
        cover.SetActive(false);
        this.ShowGameStart();
    }

    public void ShowGameStart()
    {
        // If the player's road follower has no path yet, the trigger collider of the "road-vvv"
        // object is passed to OnTriggerEnter by hand, so later speed and proportion calls have a
        // path to run on.
        if (Player.sharedPlayer().roadFollower.pathScript == null)
        {
            UnityEngine.Debug.LogError("game started but road-vvv trigger is not triggered!");
            Player.sharedPlayer().roadFollower.OnTriggerEnter(GameObject.Find("road-vvv").transform.FindChild("RoadTrigger").gameObject.GetComponent<Collider>());
        }

        // Camera follow and player control stay off while the intro animations play; SetSpeed
        // turns them back on.
        Player.sharedPlayer().roadFollower.followCamera.shouldFollowCamera = false;
        Player.sharedPlayer().isControl = false;
        Player.sharedPlayer().transform.GetChild(3).GetComponent<Animation>().Play("playerStartGame");
        // The equipped tail is hidden during the intro animation and shown again in SetSpeed.
        if(ServiceFactory.SharedFactory.GetTailService().GetUsedTail() != null)
        {
            Player.sharedPlayer().transform.GetChild(3).FindChild("tailContainer").gameObject.SetActive(false);
        }
        Camera.main.transform.parent.gameObject.GetComponent<Animation>().Play("startCamera");
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_HAPPY);

        StartCoroutine(this.PlayStartAnimationWithDelay());
        // Needs at least two AudioSource components on the player, since indexes 0 and 1 are used
        // directly.
        AudioSource[] audios = Player.sharedPlayer().gameObject.GetComponents<AudioSource>();
        audios[0].enabled = true;
        audios[1].enabled = true;

        // These UI refreshes each check the current game mode themselves, so all three can be
        // called whatever the mode is.
        this.GameUIModeSwitcher();
        this.RefreshGameMainTaskNormalMode();
        RefreshGameEventTargetShow();
    }

    /// <summary>
    /// Turning child 0 off and then on again runs its OnDisable and OnEnable, which replays
    /// whatever starts on activation; the whole object is then destroyed after 15 seconds.
    /// </summary>
    public void PlayAnimation()
    {
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.transform.GetChild(0).gameObject.SetActive(true);
        Destroy(this.gameObject, 15);
    }

    /// <summary>
    /// Timed intro used by ShowGameStart: the go sound plays at 4 seconds, then at 5.5 seconds a
    /// deep child of the player model is switched on and SetSpeed starts the run.
    /// </summary>
    IEnumerator PlayStartAnimationWithDelay()
    {
        yield return new WaitForSeconds(4);
        Player.sharedPlayer().goAudio.Play();
        yield return new WaitForSeconds(1.5f);
        Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(true);
        this.SetSpeed();
    }

    /// <summary>
    /// Uses HOTween as a timer: each tween sets the name property to its current value, so nothing
    /// visible changes and only the OnComplete callbacks matter, PlayAnimation at 0.7 s and
    /// SetSpeed at 2.3 s.
    /// </summary>
    public void PlayStartAnimation()
    {
         HOTween.To(this,0.7f,new TweenParms().Prop("name",this.name).Ease( EaseType.Linear ).OnComplete( PlayAnimation ));
         HOTween.To(this,2.3f,new TweenParms().Prop("name",this.name).Ease( EaseType.Linear ).OnComplete( SetSpeed ));
    }

    /// <summary>
    /// Ends the intro: restores camera follow and, unless the guide index is 0, player control,
    /// then sets the run speed and shows the mode badge.
    /// </summary>
    public void SetSpeed()
    {
        Player.sharedPlayer().roadFollower.followCamera.shouldFollowCamera = true;
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0)
        {
            Player.sharedPlayer().isControl = true;
        }

        int currentMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
        // In push-map mode the start speed comes from LevelManager.pushMapStartDatas keyed by the
        // main task id; without an entry, the existing speedBackup is kept and used.
        if(currentMode == GameModeService.PUSH_MAP_MODE)
        {
            int mainTaskId = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id;
            if (LevelManager.pushMapStartDatas.ContainsKey(mainTaskId))
            {
                Player.sharedPlayer().roadFollower.speedBackup = LevelManager.pushMapStartDatas[mainTaskId].startSpeed;
            }
        }
        Player.sharedPlayer().roadFollower.speed = Player.sharedPlayer().roadFollower.speedBackup;
        Player.sharedPlayer().roadFollower.setCurrentProportion(0.5f);
        if (ServiceFactory.SharedFactory.GetTailService().GetUsedTail() != null)
        {
            Player.sharedPlayer().transform.GetChild(3).FindChild("tailContainer").gameObject.SetActive(true);
        }
        // Picks the mode badge sprite by game mode; any other mode, such as challenge, hides the
        // badge object, but its parent is still switched on below.
        if(currentMode == GameModeService.PUSH_MAP_MODE)
        {
            playingUIPanel.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "chuangguan";
        }
        else if(currentMode == GameModeService.EVENT_MODE)
        {
            playingUIPanel.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "saishi";
        }
        else if(currentMode == GameModeService.NORMAL_MODE)
        {
            playingUIPanel.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = "wujin";
        }
        else
        {
            playingUIPanel.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        playingUIPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        // Pet and elf followers start tracking the player only once the run has begun.
        Player.sharedPlayer().GetComponent<PetPositionFix>().StartFollowPlayer();
        Player.sharedPlayer().GetComponent<ElfPositionFix>().StartFollowPlayer();
    }

    /// <summary>
    /// In challenge mode, hides three playing-UI children and fills the challenge panel from the
    /// first badge task not yet complete; in every other mode the challenge panel is hidden.
    /// </summary>
    public void GameUIModeSwitcher()
    {
        if(ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE)
        {
            playingUIPanel.transform.GetChild(1).gameObject.SetActive(false);
            playingUIPanel.transform.GetChild(3).gameObject.SetActive(false);
            playingUIPanel.transform.GetChild(4).gameObject.SetActive(false);
            IList<Task> tasks = ServiceFactory.SharedFactory.GetTaskService().GetBadgeTasks(ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel());
            // index falls back to 0, so when every badge task is complete the first one is shown;
            // the list must not be empty.
            int index = 0;
            for (int i = 0; i < tasks.Count; i++)
            {
                if(ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(tasks[i].id) == false)
                {
                    index = i;
                    break;
                }
            }
            currentTask = tasks[index];
            string icon = string.Empty;
            string desc = string.Empty;
            string unit = string.Empty;
            int currentCount = 0;
            Vector3 iconPosition = challengeIconPositon;
            // SetData fills icon, text, unit, remaining count and icon position through ref
            // parameters; iconPosition starts as the challenge offset.
            this.SetData(currentTask, ref icon, ref desc, ref unit, ref currentCount, ref iconPosition);
            eventPlayingUIPanel.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = icon;
            eventPlayingUIPanel.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            eventPlayingUIPanel.transform.GetChild(0).GetChild(0).localPosition = iconPosition;
            eventPlayingUIPanel.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = currentCount.ToString();
            UnityEngine.Debug.Log(currentCount + "zzzzzzzzzzzzzzzzzzzzzzzzzzzzzz " + currentTask.id + " " + index);
            eventPlayingUIPanel.transform.GetChild(0).GetChild(2).GetComponent<UILabel>().text = desc;
            eventPlayingUIPanel.transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = unit;
        }
        else
        {
            eventPlayingUIPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Updates the challenge count label with target count minus progress, for example 30 − 12 =
    /// 18. If GameUIModeSwitcher has not set currentTask yet, it finds it the same way.
    /// </summary>
    public void RefreshInGameUIChallengeCount()
    {
        if (currentTask == null)
        {
            IList<Task> tasks = ServiceFactory.SharedFactory.GetTaskService().GetBadgeTasks(ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel());
            int index = 0;
            for (int i = 0; i < tasks.Count; i++)
            {
                if (ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(tasks[i].id) == false)
                {
                    index = i;
                    break;
                }
            }
            currentTask = tasks[index];
        }
        eventPlayingUIPanel.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = (currentTask.targetCount -
            ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(currentTask.id))+ string.Empty;
    }

    // 积分赛场景内目标赛事数量提示弹窗
    public void RefreshGameEventTargetShow()
    {
        if(ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.EVENT_MODE)
        {
            EventInfo eventInfo = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId());
            // Special events get no target page.
            if (eventInfo.eventType == (int)EventType.SPECIAL)
                return;
            // showTarget keeps 3 only when every milestone task is complete; otherwise it is the
            // index of the first incomplete milestone, and isAllTargetFinish goes to the page
            // through the notification data.
            bool isAllTargetFinish = true;
            int showTarget = 3;
            for(int i = 0; i < eventInfo.eventLandMarkPrize.Count; ++ i)
            {
                int taskId = ServiceFactory.SharedFactory.GetEventLocalService().GetEventTaskIdByEventId(eventInfo.eventId, i);
                Task task = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventTask(taskId);
                if (!ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(taskId))
                {
                    isAllTargetFinish = false;
                    showTarget = i;
                    break;
                }
            }
            int showTaskId = ServiceFactory.SharedFactory.GetEventLocalService().GetEventTaskIdByEventId(eventInfo.eventId, showTarget);
            Task showTask = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventTask(showTaskId);


            GameObject showPage = eventTargetShowPage.transform.GetChild(0).gameObject;
            // landMarkStr[0] is the page title and landMarkStr[1] the unit after the target count,
            // for example "500 " followed by the unit.
            string[] landMarkStr = EventMilestoneRefresh.GetLandMarkString(eventInfo.markType);
            showPage.transform.GetChild(0).GetComponent<UILabel>().text = landMarkStr[0];
            showPage.transform.GetChild(4).GetComponent<UILabel>().text = showTask.targetCount.ToString() + " " + landMarkStr[1];
            StartCoroutine(YieldShowEventTargetShowPage(isAllTargetFinish));
        }
    }

    /// <summary>
    /// The first call after Start waits 5 seconds and clears isJustEnterGame; later calls wait 0.2
    /// seconds before posting the show-page notification.
    /// </summary>
    IEnumerator YieldShowEventTargetShowPage(bool allTargetFinish)
    {
        float waitTime = 0;
        if(isJustEnterGame == true)
        {
            waitTime = 5;
            isJustEnterGame = false;
        }
        else
        {
            waitTime = 0.2f;
        }
        yield return new WaitForSeconds(waitTime);
        Hashtable data = new Hashtable();

        data.Add(EventTargetShowpageController.ALL_EVENT_TARGET_IS_FINISH, allTargetFinish);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_EVENT_TARGET_SHOW_PAGE_SHOW, data);
    }

    public void RefreshGameMainTaskNormalMode()
    {
        // Only in push-map mode and only when the guide index is not 0, matching the control rule
        // in SetSpeed.
        if(ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.PUSH_MAP_MODE && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0)
        {
            Task mainTask = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks();
            GameObject TipPanel = mainTaskPanelNormalMode.transform.GetChild(0).gameObject;
            // Bitwise test: the sum is positive when the task's targetMode shares a bit with
            // either the push-map or the normal mode constant.
            if( ( mainTask.targetMode & GameModeService.PUSH_MAP_MODE) + (mainTask.targetMode & GameModeService.NORMAL_MODE) > 0)
            {
                string disc = string.Empty;
                string unit = string.Empty;
                int currentCount = 0;
                SetMainTaskNormalModeData(mainTask, ref disc, ref unit, ref currentCount);
                // "{0:N0}" adds group separators and no decimals, for example 12345 becomes
                // "12,345" under an en-US culture.
                TipPanel.transform.GetChild(1).GetComponent<UILabel>().text = string.Format("{0:N0}", currentCount);
                TipPanel.transform.GetChild(0).GetComponent<UILabel>().text = disc;
                TipPanel.transform.GetChild(2).GetComponent<UILabel>().text = unit;
                // Label widths are only correct after a frame, so the layout pass runs as a
                // coroutine; the tip panel is announced 5 seconds later.
                StartCoroutine(FitLabelLength(TipPanel));
                StartCoroutine(YieldShowMainTaskNormalModePanel());
            }
        }
    }

    IEnumerator YieldShowMainTaskNormalModePanel()
    {
        yield return new WaitForSeconds(5);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_MAIN_TASK_TIP_NORMAL_SHOW);
    }

    /// <summary>
    /// Recomputes the remaining main-task count and updates the tip label, and starts the success
    /// sequence once the count is at or below zero.
    /// </summary>
    public void RefreshInGameUIMainTaskTipNormalModeCount()
    {
        Task mainTask = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks();
        int currentCount = 0;

        if (mainTask.targetType == "7")
        {
            mainTaskIsGetScore = true;
            // For type "7" the count is clamped. If the target is 5000 and progress is 5200, −200
            // becomes 0 and the complete flag is set, which stops the polling in Update. Other
            // types are not clamped.
            currentCount = mainTask.targetCount - ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(mainTask.id);
            if (currentCount <= 0)
            {
                mainTaskIsGetScoreComplete = true;
                currentCount = 0;
            }
        }
        else
        {
            currentCount = mainTask.targetCount - ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(mainTask.id);
        }
        GameObject TipPanel = mainTaskPanelNormalMode.transform.GetChild(0).gameObject;
        TipPanel.transform.GetChild(1).GetComponent<UILabel>().text = string.Format("{0:N0}", currentCount);
        StartCoroutine(FitLabelLength(TipPanel));
        if(currentCount <= 0 && !mainTaskSuccessShown)
        {
            mainTaskSuccessShown = true;
            // Success sequence: tweens the player's clockScale to 0 over 5 seconds, marks success
            // mode, removes control, gives 5 seconds of invincibility and posts the success page
            // notification.
            HOTween.To(Player.sharedPlayer(), 5, new TweenParms().Prop("clockScale", 0));
            Player.sharedPlayer().isSuccessMode = true;
            Player.sharedPlayer().isControl = false;
            Player.sharedPlayer().InvincibleStart(5,false);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_MAIN_TASK_SUCCED_PAGE_SHOW);
        }
    }

    IEnumerator ShowMainTaskNormalModeSuccess(GameObject targetObj)
    {
        targetObj.transform.GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_MAIN_TASK_TIP_NORMAL_HIDE);
    }

    /// <summary>
    /// Lays out the tip after the labels resize. Example: if label 1 is 200 wide, child 2 moves to
    /// x = 100 − 239 = −139 and the progress width is 336 − 139 = 197. With child 5 at x = −100,
    /// the background is 369 − 100 = 269, the larger of the two, so the sprites become 219 and 269
    /// wide.
    /// </summary>
    IEnumerator FitLabelLength(GameObject targetObj)
    {
        // Waits a frame before reading the label width and another before reading the moved
        // positions, so each read sees the previous step's result.
        yield return null;
        targetObj.transform.GetChild(2).transform.localPosition = new Vector3(targetObj.transform.GetChild(1).GetComponent<UILabel>().width / 2f - 239, 43, 0);
        yield return null;
        float bgWidth = 369 + targetObj.transform.GetChild(5).localPosition.x;
        float prograssBgWidth = 336 + targetObj.transform.GetChild(2).localPosition.x;
        if (bgWidth < prograssBgWidth) bgWidth = prograssBgWidth;
        targetObj.transform.GetChild(4).GetChild(0).GetComponent<UISprite>().width = (int)(bgWidth - 50);
        targetObj.transform.GetChild(4).GetChild(1).GetComponent<UISprite>().width = (int)bgWidth;
        targetObj.transform.GetChild(4).GetChild(3).transform.localPosition = new Vector3(bgWidth -133, 60, 0);
        targetObj.transform.GetChild(3).transform.localPosition = new Vector3(bgWidth-300, 60, 0);
    }

    /// <summary>
    /// Maps the task's target type to a description and unit label; any unknown type logs and gets
    /// placeholder text. The remaining count is target minus progress and is not clamped, so it can
    /// be negative.
    /// </summary>
    private void SetMainTaskNormalModeData(Task task,ref string disc, ref string unit, ref int currentCount)
    {
        if (task.targetType == TaskService.TARGET_TYPE_COLLECT_COIN)
        {
            unit = "枚";
            disc = "收集金币";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_SCORE)
        {
            unit = "分";
            disc = "获得分数";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_jUMP_OVER_OBSTACLES)
        {
            unit = "次";
            disc = "跳过障碍";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_SLIDE_OVER_OBSTACLES)
        {
            unit = "次";
            disc = "钻过障碍";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_OBSTACLE_FLY_AWAY)
        {
            unit = "次";
            disc = "撞飞障碍";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_JIELI)
        {
            unit = "次";
            disc = "角色接力";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_MAGNET_COLLECT)
        {
            unit = "个";
            disc = "拾取深海磁铁";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_SHIELD_COLLECT)
        {
            unit = "个";
            disc = "拾取气泡护盾";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_DOUBLECION_COLLECT)
        {
            unit = "个";
            disc = "拾取双倍金币";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_ENLARGE_COLLECT)
        {
            unit = "个";
            disc = "拾取变大药水";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_START_SPRINT_USE)
        {
            unit = "次";
            disc = "使用开局冲刺";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_LIFE_JIELI_USE)
        {
            unit = "次";
            disc = "使用生命接力";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_STAR_GAME_CLASSIC)
        {
            unit = "次";
            disc = "进行游戏";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_STAR_FLIGHT_MODE)
        {
            unit = "次";
            disc = "进行飞行模式";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_DEFEAT_BOSS)
        {
            unit = "次";
            disc = "击败Boss";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_GAME_METERS)
        {
            unit = "米";
            disc = "奔跑米数";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_JUMP)
        {
            unit = "次";
            disc = "自由跳跃";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_COLLECTION_FLIGTH_ENERGY)
        {
            unit = "个";
            disc = "飞行能量瓶";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_SCORE_UP_EFFECTION)
        {
            unit = "次";
            disc = "使用得分增强";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_SUPER_JUMP_EFFECTION)
        {
            unit = "次";
            disc = "经过弹板";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_ACCELERATOR_EFFECTION)
        {
            unit = "次";
            disc = "经过加速带";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_MYSTERIOUS_USE)
        {
            unit = "次";
            disc = "使用神秘礼盒";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_GET_ANY_TOOL)
        {
            unit = "个";
            disc = "拾取任意道具";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_INTO_ALLEY)
        {
            unit = "次";
            disc = "经过巷子";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_JUMP_SHRIMP)
        {
            unit = "次";
            disc = "跳过环形障碍";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_JUMP_SHARK)
        {
            unit = "次";
            disc = "跳过移动鲨鱼";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_AGAINST_WALL)
        {
            unit = "次";
            disc = "侧面撞击";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_DODGE)
        {
            unit = "次";
            disc = "惊险闪避";
        }
        else if (task.targetType == TaskService.TARGET_TYPE_JUMP_CLIFF)
        {
            unit = "次";
            disc = "跳过海沟";
        }
        else
        {
            UnityEngine.Debug.Log("<color=teal>徽章资料识别错误,请通知程序</color> ");
            unit = "修改中";
            disc = "识别错误";
        }

        currentCount = task.targetCount - ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(task.id);
    }
    /// <summary>
    /// Chooses icon, description, unit and icon offset for a badge task; the first matching branch
    /// wins. So the coin type only matches task 1007, and the checks for ids 1011 and 1008 only run
    /// when no earlier type branch matched. The meters branch excludes 1008, which the id check
    /// above handles.
    /// </summary>
    private void SetData(Task task, ref string icon, ref string disc, ref string unit, ref int currentCount, ref Vector3 iconPosition)
    {
        if (task.targetType == TaskService.TARGET_TYPE_COLLECT_COIN &&task.id == 1007)
        {
            icon = "DoubleCoinIcon";
            unit = "枚";
            disc = "双倍金币";
            iconPosition = normalIconPositon;
        }
        else if (task.targetType == TaskService.TARGET_TYPE_OBSTACLE_FLY_AWAY)
        {
            icon = "EnlargeIcon";
            unit = "个";
            disc = "撞飞障碍";
            iconPosition = normalIconPositon;
        }
        else if (task.targetType == TaskService.TARGET_TYPE_jUMP_OVER_OBSTACLES)
        {
            icon = "Challenge_kualan";
            unit = "次";
            disc = "跳过障碍";
            iconPosition = challengeIconPositon;
        }
        else if (task.targetType == TaskService.TARGET_TYPE_SLIDE_OVER_OBSTACLES)
        { 
            icon = "Challenge_xiazhuan";
            unit = "次";
            disc = "钻过障碍";
            iconPosition = challengeIconPositon;
        }
        else if (task.targetType == TaskService.TARGET_TYPE_DEFEAT_BOSS)
        {
            icon = "Challenge_qizi";
            unit = "个";
            disc = "击败BOSS";
            iconPosition = challengeIconPositon;
        }
        else if (task.id == 1011)
        {
            icon = "Challenge_chibang";
            unit = "枚";
            disc = "海面金币";
            iconPosition = challengeIconPositon;
        }
        else if (task.id == 1008)
        {
            icon = "Challenge_chibang";
            unit = "米";
            disc = "海面飞行";
            iconPosition = challengeIconPositon;
        }
        else if (task.targetType == "11")
        {
            icon = "Challenge_qizi";
            unit = "次";
            disc = "接力次数";
            iconPosition = challengeIconPositon;
        }
        else if (task.targetType == TaskService.TARGET_TYPE_GAME_METERS && task.id != 1008)
        {
            icon = "Challenge_qizi";
            unit = "米";
            disc = "奔跑米数";
            iconPosition = challengeIconPositon;
        }
        else
        {
            UnityEngine.Debug.Log("<color=teal>徽章资料识别错误,请通知程序</color> ");
            icon = "Challenge_qizi";
            unit = "修改中";
            disc = "识别错误";
            iconPosition = challengeIconPositon;
        }

        // Same remaining-count formula as elsewhere, for example a target of 50 with 20 done gives
        // 30.
        currentCount = task.targetCount - ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(task.id);
    }
}
