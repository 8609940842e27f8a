/*
 * Runs the end-of-run result screen. On Start it works out the run's final score, coins and
 * experience with skill bonuses, reports task progress, collects rewards and saves the best score,
 * then builds the UI and starts a chain of animations. Each animation step is a HOTween tween or
 * sequence whose OnComplete starts the next step: panel drop, member models, score and coin
 * count-up, fireworks, record badge, member pop-in, experience bars, and finally a skill-bonus
 * popup. Once Finish has set isFinish, Update jumps every unfinished tween to its end on each
 * frame. Leaving goes through ResultGoToHome, which in event mode first uploads the score, joining
 * the event when no group id is stored, and then either returns to the menu or shows a time-out
 * page whose retry calls UpdateEventData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class ResultControl:MonoBehaviour
{
    private enum ResultStatus
    {
        ACC_SCORE,
        DO_NOTHING
    }

    private const float dt = 1f / 30f;
    /// <summary>
    /// Default resting height of the top panel: 600 - 290.3657 = 309.6343 in local units. PanelDown
    /// compares the panel's current y against this value exactly, so the drop is built only when
    /// the panel is not already at that height.
    /// </summary>
    private const float PanelPositionEnd = 600-290.3657f;
    private const float PanelPositionStar = 600+225f;
    //exp blackboard 
    private const int EXP_START_WIDTH = 2;
    /// <summary>
    /// Experience bar widths in pixels. An empty bar is 2 wide and a full bar is 86, so a fill
    /// fraction f maps to (int)(84 * f) + 2. Every computed end width is clamped to 86.
    /// </summary>
    private const int EXP_END_WIDTH = 86;

    //animation config
    public float calculateTime = 2f;
    /// <summary>
    /// Intermediate heights of the panel drop. With the default values the panel moves to 280 over
    /// PanelDownTime1, bounces up to 360 over PanelDownTime2, then settles at PanelPositionEnd over
    /// PanelDownTime3, all with linear easing.
    /// </summary>
    public float PanelPositionMiddle1 = 600-320f;
    public float PanelPositionMiddle2 = 600-240f;
    public float PanelDownTime1 = 0.3f;
    public float PanelDownTime2 = 0.1f;
    public float PanelDownTime3 = 0.1f;
    /// <summary>
    /// Each member model, name group and exp group is first set to ModScale1 (0.8). It is then
    /// tweened to ModScale2 (1.05) over ModScaleTime2 and to ModScale3 (1.01) over ModScaleTime3,
    /// which gives a small overshoot pop.
    /// </summary>
    public float ModScale1 = 0.8f;
    public float ModScale2 = 1.05f;
    public float ModScale3 = 1.01f;
    /// <summary>
    /// Total seconds for one card's experience-bar fill. The time is split across level-ups by
    /// pixel distance. Start overwrites this value with 2 whatever the inspector holds, and
    /// DelayShowSkillPanel waits this long before calling Finish.
    /// </summary>
    public float updateTime = 3f;
    public float shakeTime = 0.1f;

    public float ModScaleTime1 = 0.3f;
    public float ModScaleTime2 = 0.1f;
    public float ModScaleTime3 = 0.1f;

    /// <summary>
    /// The new-record badge starts at HistoryIconScale times its size and shrinks to 1 over
    /// historyIconTime.
    /// </summary>
    public float HistoryIconScale = 5f;
    public float historyIconTime = 0.2f;

    /// <summary>
    /// Both multipliers start at 1 so that skill percentages add onto a base of 100%. For example,
    /// a skill percent of 0.2 makes the factor 1.2.
    /// </summary>
    private float rewardsScoreIncreasePercent = 1f;
    private float rewardsExpIncreasePercent = 1f;

    //set
    public float velocityScore;
    /// <summary>
    /// ACCScore tweens these two public fields by their string names "velocityScore" and
    /// "velocityCoin", and the OnUpdate callbacks copy them into the labels. Renaming either field
    /// breaks the property lookup HOTween does by name.
    /// </summary>
    public int velocityCoin;

    public float expTextTweenTime = 0.5f;

    private int totalScore;
    private int totalCoin;
    /// <summary>
    /// Final run score after skill bonuses. It is shown in the count-up, compared with
    /// historyScore, saved as the best score, and sent as the event score.
    /// </summary>
    private int rewardsScore;
    /// <summary>
    /// Flat bonus from skillsData, added to the base score before the percentage factor is applied.
    /// </summary>
    private int rewardsScoreIncrease;
    private int rewardsExp;
    private int rewardsExpIncrease;
    private int rewardsCoin;
    /// <summary>
    /// Best score read before this run's score is saved. Because it is read first, later
    /// comparisons against it still detect a new record after SetMaxScore has run.
    /// </summary>
    private int historyScore;
    private int expWidth;
    /// <summary>
    /// Number of members shown. The loops over model slots, info slots and exp bars run over
    /// indices 0 to teamNumber - 1, and CompletEveryThing indexes expWidthSequenceList[teamNumber -
    /// 1].
    /// </summary>
    private int teamNumber;
    /// <summary>
    /// Card ids in display order, one per slot. It must hold at least teamNumber entries.
    /// </summary>
    private int[] continuousLinup;

    /// <summary>
    /// Pixel length of the whole bar animation for the card currently being processed, summed over
    /// all its level-ups. Each segment's duration is its own pixel length divided by this total,
    /// times updateTime.
    /// </summary>
    private int totaldistence;

    /// <summary>
    /// Static, so every instance shares it. The network callbacks write it, and the coroutines they
    /// queue read it to choose between returning to the menu and showing the time-out page.
    /// </summary>
    private static bool connectTimeOut;

    #region old
    private bool accExpPercent = false;
    /// <summary>
    /// Guards ResultGoToHome so that only the first press saves and leaves.
    /// </summary>
    private bool isclicked = false;
    private ResultStatus resultStatus;
    private UILabel scoreLabel;
    private UILabel coinLabel;
    private tk2dSprite coinType;
    private GameObject upPanel;

    /// <summary>
    /// These tween and sequence handles are kept so that CompletEveryThing can finish whatever is
    /// still running when the screen is skipped.
    /// </summary>
    private Sequence upPanelSequence;
    private Tweener upPanelWaitTime;
    private Tweener fireWorksTweener;
    private Sequence historySequence;
    private Tweener historyWaitTime;
    private Tweener accExpWaitTime;
    private Tweener scoreTweener;
    private Tweener coinTweener;
    private Tweener blackboardTweener;
    private Tweener[] nameTweener;
    private Tweener[] modTweener;
    private Tweener[] expScaleTweener;
    /// <summary>
    /// One sequence per possible member slot, up to three.
    /// </summary>
    private Sequence[] expPercentTweener;
    private Sequence[] expWidthSequenceList;
    private Tweener historyIconTweener;

    /// <summary>
    /// Added in Start and used there to report the score gained for tasks.
    /// </summary>
    public InGameStats inGameStats;
    Tweener delayTweener;

    #endregion

    #region 
    private bool isFristRunUI = false;
    /// <summary>
    /// Set by Finish. While it is true, Update calls CompletEveryThing on every frame.
    /// </summary>
    private bool isFinish = false;
    /// <summary>
    /// Built in SetPlayer and played together from ShowPlayer. Each member's pop is appended to the
    /// sequence, so the members pop one after another rather than all at once.
    /// </summary>
    Sequence modSequence;
    Sequence nameSequence;
    Sequence expSequence;
    #endregion

    //Loading
    private GameObject preloader;
    /// <summary>
    /// Assigned only in SetPlayer. The time-out and return paths check it for null before toggling
    /// its parts.
    /// </summary>
    private GameObject Info;
    #region SkillIncrement

    /// <summary>
    /// The share of score, coin and exp that comes from skill bonuses. SkillLaunchStatus shows a
    /// row for each share that is positive.
    /// </summary>
    int scoreIncrement;
    int coinIncrement;
    int expIncrement;

    /// <summary>
    /// Ensures the skill-bonus panel is shown at most once.
    /// </summary>
    bool isInSkill = false;

    bool isFinal = false;

    /// <summary>
    /// Skill bonus data for this result; it may be null. Every read is guarded, and when it is null
    /// the bonus counts stay 0 and the factors stay 1.
    /// </summary>
    PostGameBonusData skillsData;
    #endregion

    /// <summary>
    /// The order matters here. Rewards are computed and saved first, then the UI references and
    /// sequences are created, and only then does InitResult start the animation chain that uses
    /// them.
    /// </summary>
    void Start()
    {
        isInSkill = false;
        isclicked = false;
        // Network callbacks later push work onto DoOnMainThread.ExecuteOnMainThread, so this
        // component must exist before any upload starts.
        this.gameObject.AddComponent<DoOnMainThread>();
        inGameStats = this.gameObject.AddComponent<InGameStats>();
        // The time-out page is built once, parented under the first child, placed at z -2000 and
        // hidden. Its two buttons get this object as their target. Other methods find the page by
        // the name set here, so that name must stay unchanged.
        GameObject timeOut = (GameObject)Instantiate(Resources.Load("PagePrefab/ConnectTimeOutpageController"));
        timeOut.transform.parent = this.transform.GetChild(0).transform;
        timeOut.transform.name = "ConnectTimeOutpageController";
        timeOut.transform.localScale = Vector3.one;
        timeOut.transform.localPosition = new Vector3(0f, 0f, -2000f);
        timeOut.transform.GetChild(1).GetComponent<MyButton>().target = this.gameObject;
        timeOut.transform.GetChild(2).GetComponent<MyButton>().target = this.gameObject;
        timeOut.SetActive(false);
        #region SkillBonus
        skillsData = ServiceFactory.SharedFactory.GetSkillService().GetPostGameMultiplierDelta();

        if (skillsData != null)
        {
            rewardsScoreIncrease += skillsData.gameOverScoreCount;
            rewardsScoreIncreasePercent += skillsData.gameOverScorepercent;

            rewardsExpIncrease += skillsData.gameOverExpCount;
            rewardsExpIncreasePercent += skillsData.gameOverExppercent;

            Debug.Log(skillsData.gameOverScoreCount + "xxx" + skillsData.gameOverScorepercent + "xxx" + skillsData.gameOverExpCount
                + "xxx" + skillsData.gameOverExppercent);

        }
        #endregion
        // Preloader reached by a fixed child path under the object named PopUpUIRoot. GotoLoadUI
        // shows it when leaving the screen.
        preloader = GameObject.Find("PopUpUIRoot").transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
        modTweener = new Tweener[3];
        expScaleTweener = new Tweener[3];
        nameTweener = new Tweener[3];

        velocityScore = 0;
        velocityCoin = 0;
        totalCoin = 0;
        totalScore = 0;
        // Forces a two-second experience fill regardless of the serialized value.
        updateTime = 2f;

        teamNumber = calculateTeamNumber();

        // Worked example: latest score 1000, flat bonus 50 and percent bonus 0.2 give (1000 + 50)
        // * 1.2 = 1260, truncated to int.
        rewardsScore = (int)((ServiceFactory.SharedFactory.GetUserInfoService().GetLatestScore() + rewardsScoreIncrease) * rewardsScoreIncreasePercent);

        float lastFrameScore = Player.lastFrameScore;
        // Looks up the task tied to the last underway event and the value 3. It is read only to
        // decide how the score KPI is reported.
        int taskId = ServiceFactory.SharedFactory.GetEventLocalService().GetEventTaskIdByEventId(ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId(), 3);
        var towardTaskProgress = ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(taskId);
        // When that task already has progress, the code reports only the part of rewardsScore
        // beyond that progress minus Player.lastMileageScore. For example, progress 5000,
        // lastMileageScore 3000 and rewardsScore 2600 report 2600 - 2000 = 600, and nothing is
        // reported if the difference is not positive. Without progress, only the bonus share
        // (rewardsScore minus the latest score) is reported.
        if (towardTaskProgress != 0)
        {

            int realTowardTaskCount = towardTaskProgress - Player.lastMileageScore;
            // The local InGameStats receives the score gained since Player.lastFrameScore and is
            // resolved immediately.
            inGameStats.UpdateStats(TaskService.TARGET_TYPE_SCORE, rewardsScore - lastFrameScore);
            inGameStats.Resolve();
            if (rewardsScore > realTowardTaskCount)
            {
                ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_SCORE, rewardsScore - realTowardTaskCount);
            }
        }
        else
        {
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_SCORE, rewardsScore - ServiceFactory.SharedFactory.GetUserInfoService().GetLatestScore());
        }
        // Amounts counted on Player during the run are collected under their reward ids. The
        // counters are then zeroed so that a later result screen cannot collect them again.
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t010", Player.waterGetInGame);
        Player.waterGetInGame = 0;
        ServiceFactory.SharedFactory.GetRewardService().CollectReward("t009", Player.diamondGetInGame);
        Player.diamondGetInGame = 0;

        // The mode value picks the text of the mode title label. Only for mode 8 does it also
        // select the event id whose best score is read and written; every other mode uses id -1.
        int model = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
        int lastId = -1;
        if (model == 8)
        {
            lastId = ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId();
            this.transform.GetChild(0).GetChild(1).GetChild(1).GetChild(1).GetComponent<UILabel>().text = "赛 事";
        }
        else if (model == 16)
        {
            this.transform.GetChild(0).GetChild(1).GetChild(1).GetChild(1).GetComponent<UILabel>().text = "闯关模式";
        }
        else
        {
            this.transform.GetChild(0).GetChild(1).GetChild(1).GetChild(1).GetComponent<UILabel>().text = "无尽模式";
        }
        historyScore = ServiceFactory.SharedFactory.GetUserInfoService().GetMaxScore(lastId);
        // A new record raises the past-highest KPI by 1. Otherwise, when skill data exists and the
        // skill service reports the key s071, the coin percentage bonus is zeroed here, before the
        // coin factor below reads it.
        if (rewardsScore > historyScore)
        {
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_PAST_HIGHEST_POINT, 1);
        }
        else
        {
            if (skillsData != null && ServiceFactory.SharedFactory.GetSkillService().GetPerManertIsContinsKey("s071"))
            {
                skillsData.gameOverCoinpercent = 0;
            }
        }


        Player.sharedPlayer().SetGetCoinInGame();

        // The best score is saved only when the guide index is neither 0 nor 1 and the mode is not
        // PUSH_MAP_MODE. RecordGameData repeats the same check and save later.
        if (rewardsScore > historyScore && (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0 && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 1 && ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.PUSH_MAP_MODE))
        {
            ServiceFactory.SharedFactory.GetUserInfoService().SetMaxScore(rewardsScore, lastId);
            Debug.LogError("yijing jilu zuigao fen");
        }

        //coin
        rewardsCoin = ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion();


        // Worked coin example: 200 coins from the last game, flat bonus 10 and percent bonus 0.5
        // give (200 + 10) * 1.5 = 315.
        int coinGain = 0;
        float coinMultiple = 1f;
        if (skillsData != null)
        {
            coinGain += skillsData.gameOverCoinCount;
            coinMultiple += skillsData.gameOverCoinpercent;
        }
        if (skillsData != null) Debug.LogError(skillsData.gameOverCoinpercent + "   ............");
        rewardsCoin = (int)((rewardsCoin + coinGain) * coinMultiple);

        Debug.LogError(rewardsCoin + " ........   rewardsCoin");

        // The Player's own InGameStats receives the coins this result adds on top of Player.coin.
        Player.sharedPlayer().inGameStats.UpdateStats(TaskService.TARGET_TYPE_COLLECT_COIN, rewardsCoin - Player.sharedPlayer().coin);

        // Holds the base experience without skill bonuses. The exp bonus share is computed as
        // rewardsExp minus this value.
        float rewardsTotalExp;
        //exp
        if (model == 16)
        {
            // In mode 16, experience is granted only when the main task is complete:
            // (pushMapRewardExp + extra skill exp + flat bonus) * exp factor. Otherwise both the
            // reward and the base are 0.
            bool isFinishMission = ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().id);
            if (isFinishMission)
            {
                rewardsExp = (int)((ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().pushMapRewardExp + Player.sharedPlayer().extraExpInSkills + rewardsExpIncrease) * rewardsExpIncreasePercent);
                rewardsTotalExp = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks().pushMapRewardExp;
            }
            else
            {
                rewardsExp = 0;
                rewardsTotalExp = 0;
            }
        }
        else
        {
            // Other modes earn 20 exp per unit of in-game time. For example, 45 gives 900; with
            // 100 extra exp, flat bonus 0 and factor 1.1, rewardsExp is (int)(1000 * 1.1) = 1100.
            rewardsTotalExp = Player.sharedPlayer().inGameTime * 20f;
            rewardsExp = (int)((rewardsTotalExp + Player.sharedPlayer().extraExpInSkills + rewardsExpIncrease) * rewardsExpIncreasePercent);
        }
        // These resets must come after both reads above; otherwise the next run would start from
        // leftover time and extra exp.
        Player.sharedPlayer().ResetInGameTime();
        Player.sharedPlayer().ResetExtraExp();

        resultStatus = ResultStatus.DO_NOTHING;
        // UI references are reached by fixed child indices, so reordering children in the prefab
        // changes which objects these lines pick up.
        scoreLabel = this.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>();
        coinLabel = this.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<UILabel>();
        coinType = this.transform.GetChild(0).GetChild(1).GetChild(1).GetChild(0).GetComponent<tk2dSprite>();
        upPanel = this.transform.GetChild(0).GetChild(1).gameObject;
        coinType.spriteId = coinType.GetSpriteIdByName("IconCoin");


        // One bar sequence per possible slot. ACCexperience appends the bar segments to these and
        // plays them.
        expWidthSequenceList = new Sequence[3];
        expWidthSequenceList[0] = new Sequence(new SequenceParms().Loops(1));
        expWidthSequenceList[1] = new Sequence(new SequenceParms().Loops(1));
        expWidthSequenceList[2] = new Sequence(new SequenceParms().Loops(1));
        expPercentTweener = new Sequence[3];
        expPercentTweener[0] = new Sequence(new SequenceParms().Loops(1));
        expPercentTweener[1] = new Sequence(new SequenceParms().Loops(1));
        expPercentTweener[2] = new Sequence(new SequenceParms().Loops(1));
        modSequence = new Sequence(new SequenceParms().Loops(1));
        nameSequence = new Sequence(new SequenceParms().Loops(1));
        expSequence = new Sequence(new SequenceParms().Loops(1));
        upPanelSequence = new Sequence(new SequenceParms().Loops(1));
        historySequence = new Sequence(new SequenceParms().Loops(1));

        accExpPercent = false;

        // teamNumber comes from the lineup service. SetPlayer and ACCexperience index
        // continuousLinup by slot up to this count.
        teamNumber = ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
        continuousLinup = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();

        // The skill-bonus panel root stays hidden until SkillLaunchStatus turns it on.
        this.transform.GetChild(0).GetChild(8).gameObject.SetActive(false);
        #region SkillIncrement
        // The shares come only from the bonuses. With the score example above, 1260 - 1000 = 260.
        scoreIncrement = rewardsScore - ServiceFactory.SharedFactory.GetUserInfoService().GetLatestScore();
        coinIncrement = rewardsCoin - ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion();
        expIncrement = rewardsExp - (int)rewardsTotalExp;

        #endregion
        this.transform.localPosition = Vector3.zero;
        isFinal = true;

        InitResult();
    }
    /// <summary>
    /// Runs every frame while the result screen lives. It keeps Unity time and the Player clock at
    /// normal speed and keeps the player paused, so the tweens and WaitForSeconds run at real speed
    /// even if gameplay left time scaled.
    /// </summary>
    void Update()
    {
        // After Finish, every frame finishes any tween that is still running.
        if (isFinish)
        {
            CompletEveryThing();
        }

        if (Time.timeScale != 1)
        {
            Time.timeScale = 1f;
        }
        if (Player.sharedPlayer().clockScale != 1f)
        {
            Player.sharedPlayer().clockScale = 1f;
        }
        if (!Player.sharedPlayer().isPause)
        {
            Player.sharedPlayer().isPause = true;
        }

    }

    #region old

    /// <summary>
    /// Hides all three model slots and both parts of all three info slots by setting their scale to
    /// zero, so SetPlayer and the pop tweens can reveal them. It ends guide step 13 by resetting
    /// the guide index to -1, then starts the panel drop.
    /// </summary>
    private void InitResult()
    {

        for (int i = 0; i < 3; ++i)
        {
            this.transform.GetChild(0).GetChild(0).GetChild(i).localScale = Vector3.zero;

            this.transform.GetChild(0).GetChild(2).GetChild(i).GetChild(0).localScale = Vector3.zero;
            this.transform.GetChild(0).GetChild(2).GetChild(i).GetChild(1).localScale = Vector3.zero;

        }
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 13)
        {
            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
        }
        PanelDown();

    }

    /// <summary>
    /// The three linear tweens run in one sequence, and the last one's OnComplete calls SetPlayer,
    /// which continues the chain. If the panel already sits at the end height, nothing is built
    /// here and the chain is not started.
    /// </summary>
    private void PanelDown()
    {

        if (upPanel.transform.localPosition.y != PanelPositionEnd)
        {
            isFristRunUI = true;

            // Each target keeps the panel's current x and z, so only y moves.
            upPanelSequence.Append(HOTween.To(upPanel.transform, PanelDownTime1, new TweenParms().Prop("localPosition", new Vector3(upPanel.transform.localPosition.x, PanelPositionMiddle1, upPanel.transform.localPosition.z)).Ease(EaseType.Linear)));
            upPanelSequence.Append(HOTween.To(upPanel.transform, PanelDownTime2, new TweenParms().Prop("localPosition", new Vector3(upPanel.transform.localPosition.x, PanelPositionMiddle2, upPanel.transform.localPosition.z)).Ease(EaseType.Linear)));
            upPanelSequence.Append(HOTween.To(upPanel.transform, PanelDownTime3, new TweenParms().Prop("localPosition", new Vector3(upPanel.transform.localPosition.x, PanelPositionEnd, upPanel.transform.localPosition.z)).Ease(EaseType.Linear).OnComplete(SetPlayer)));
            upPanelSequence.Play();
            // Turns on the child of child 4 that matches a two- or three-member team.
            if (teamNumber == 2)
            {
                this.transform.GetChild(0).GetChild(4).GetChild(0).gameObject.SetActive(true);
            }
            if (teamNumber == 3)
            {
                this.transform.GetChild(0).GetChild(4).GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Builds the member models and info slots for the lineup and queues their pop animations
    /// without playing them. It then uses a zero-length tween to call EnterACCScore.
    /// </summary>
    private void SetPlayer()
    {
        Info = this.transform.GetChild(0).GetChild(2).gameObject;
        GameObject results = this.transform.GetChild(0).GetChild(0).gameObject;
        LitJson.JsonData playersData = PlayerDataProvider.getPlayers();

        //Clean up the above garbage
        for (int i = 0; i < 3; ++i)
        {
            // Old models are removed first. Destroy takes effect only later in the frame, so
            // DetachChildren is also called to unparent them at once, leaving childCount at 0
            // before the new models are added.
            if (results.transform.GetChild(i).childCount != 0)
            {
                GameObject.Destroy(results.transform.GetChild(i).GetChild(0).gameObject);
                results.transform.GetChild(i).DetachChildren();
            }
        }

        for (int i = 0; i < teamNumber; i++)
        {
            // The UI model prefab path comes from the "3dmodel" field of the players JSON for the
            // card's character. The in-game character prefab is nested into the UI model's first
            // child, with its children 0 and 2 hidden and a deep child moved to layer 8.
            int characterId = ServiceFactory.SharedFactory.GetCardService().GetCard(continuousLinup[i]).characterId;
            GameObject character3dModelMesh = (GameObject)Instantiate(Resources.Load("UI/Homepage/" + playersData[characterId]["3dmodel"]));
            character3dModelMesh.transform.parent = results.transform.GetChild(i);
            character3dModelMesh.transform.localPosition = Vector3.zero;
            character3dModelMesh.transform.localScale = Vector3.one;
            GameObject character3dModel = (GameObject)Instantiate(Resources.Load("PrimitiveObjects/InGameCharacters/character" + characterId));
            character3dModel.transform.GetChild(0).gameObject.SetActive(false);
            character3dModel.transform.GetChild(2).gameObject.SetActive(false);
            character3dModel.transform.parent = character3dModelMesh.transform.GetChild(0);
            character3dModel.transform.localPosition = Vector3.zero;
            character3dModel.transform.localEulerAngles = Vector3.zero;
            character3dModel.transform.localScale = Vector3.one;
            character3dModel.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;
        }

        // Posts INGAME_ON_IDLE after all models exist.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE);

        // Fixed layouts per team size: one member centred; two split left and right; three with
        // the middle member at the single-member spot and the outer two higher, at y 37.56.
        if (teamNumber == 1)
        {
            results.transform.GetChild(0).localPosition = new Vector3(11.249997f, 13.0f, 0f);
        }
        if (teamNumber == 2)
        {
            results.transform.GetChild(0).localPosition = new Vector3(-120f, 25f, 0f);
            results.transform.GetChild(1).localPosition = new Vector3(123.755f, 25f, 0f);
        }

        if (teamNumber == 3)
        {
            results.transform.GetChild(0).localPosition = new Vector3(-207.58f, 37.56f, 0f);
            results.transform.GetChild(1).localPosition = new Vector3(11.249997f, 13.0f, 0f);
            results.transform.GetChild(2).localPosition = new Vector3(226.26f, 37.56f, 0f);
        }
        

        for (int i = 0; i < teamNumber; i++)
        {

            Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(continuousLinup[i]);
            float topLevelExp = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(card.topStar, card.level);
            // Exp bar fill example: card exp 30 of 60 needed gives 0.5, so the width is (int)(84 *
            // 0.5) + 2 = 44 pixels. A card already at the top level for its star shows the full
            // width 86 and the text Max at font size 16 instead.
            float expPercent = (card.exp) / topLevelExp;


            //Exp bar
            Info.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<UI2DSprite>().width = (int)(84 * expPercent) + 2;
            Info.transform.GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = card.level.ToString();
            if (card.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.star))
            {
                Info.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<UI2DSprite>().width = EXP_END_WIDTH;
                Info.transform.GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().text = "Max";
                Info.transform.GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>().fontSize = 16;
            }

            #region DOmove
            Info.transform.GetChild(i).localPosition = results.transform.GetChild(i).localPosition;
            // Each info slot is placed at a fixed offset of (-37.42, -138.56) from its member
            // model.
            Info.transform.GetChild(i).localPosition = new Vector3(results.transform.GetChild(i).localPosition.x - 37.42f, results.transform.GetChild(i).localPosition.y - 138.56f, results.transform.GetChild(i).localPosition.z);
            results.transform.GetChild(i).localScale = new Vector3(ModScale1, ModScale1, ModScale1);
            Info.transform.GetChild(i).GetChild(0).localScale = new Vector3(ModScale1, ModScale1, ModScale1);
            Info.transform.GetChild(i).GetChild(1).localScale = new Vector3(ModScale1, ModScale1, ModScale1);

            // The pops for each member are appended in order, so with defaults each member takes
            // 0.2 s and the next one follows.
            modSequence.Append(HOTween.To(results.transform.GetChild(i).transform, ModScaleTime2, new TweenParms().Prop("localScale", new Vector3(ModScale2, ModScale2, ModScale2)).Ease(EaseType.Linear)));
            modSequence.Append(HOTween.To(results.transform.GetChild(i).transform, ModScaleTime3, new TweenParms().Prop("localScale", new Vector3(ModScale3, ModScale3, ModScale3)).Ease(EaseType.Linear)));

            Info.transform.GetChild(i).GetChild(1).GetComponent<UILabel>().text = playersData[card.characterId]["name"].ToString();
            nameSequence.Append(HOTween.To(Info.transform.GetChild(i).GetChild(0).transform, ModScaleTime2, new TweenParms().Prop("localScale", new Vector3(ModScale2, ModScale2, ModScale2)).Ease(EaseType.Linear)));
            nameSequence.Append(HOTween.To(Info.transform.GetChild(i).GetChild(0).transform, ModScaleTime3, new TweenParms().Prop("localScale", new Vector3(ModScale3, ModScale3, ModScale3)).Ease(EaseType.Linear)));
            expSequence.Append(HOTween.To(Info.transform.GetChild(i).GetChild(1).transform, ModScaleTime2, new TweenParms().Prop("localScale", new Vector3(ModScale2, ModScale2, ModScale2)).Ease(EaseType.Linear)));
            expSequence.Append(HOTween.To(Info.transform.GetChild(i).GetChild(1).transform, ModScaleTime2, new TweenParms().Prop("localScale", new Vector3(ModScale3, ModScale3, ModScale3)).Ease(EaseType.Linear)));

            #endregion 
        }
        // A tween of zero length on the object's name, setting it to its own value, serves only as
        // a trigger: its OnComplete calls EnterACCScore. The same pattern with nonzero durations
        // serves as a timer in ACCHistoryScore and ShowPlayer.
        upPanelWaitTime = HOTween.To(base.gameObject, 0f, new TweenParms().Prop("name", base.gameObject.name).OnComplete(EnterACCScore));
    }
    /// <summary>
    /// Shows the best-score area. The best score appears only under the same guide and mode
    /// conditions that gate saving it; otherwise the label shows "----".
    /// </summary>
    private void EnterACCScore()
    {
        upPanel.transform.GetChild(4).gameObject.SetActive(true);
        if ((ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0 && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 1 && ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.PUSH_MAP_MODE))
            upPanel.transform.GetChild(2).GetComponent<UILabel>().text = historyScore.ToString();
        else
            upPanel.transform.GetChild(2).GetComponent<UILabel>().text = "----";
        ACCScore();
    }

    /// <summary>
    /// Both counters start at 0 from Start and ease out to their targets over calculateTime. They
    /// share the same duration, and only the coin tween's OnComplete continues the chain, to
    /// ShowFireWorks. The count-up sound started here is stopped there.
    /// </summary>
    private void ACCScore()
    {
        Player.sharedPlayer().numberIncreaseAudio.Play();
        coinTweener = HOTween.To(this, calculateTime, new TweenParms().Prop("velocityCoin", rewardsCoin).Ease(EaseType.EaseOutCubic).OnUpdate(UpdateDisplayCoin).OnComplete(ShowFireWorks));
        scoreTweener = HOTween.To(this, calculateTime, new TweenParms().Prop("velocityScore", rewardsScore).Ease(EaseType.EaseOutCubic).OnUpdate(UpdateDisplayScore));
    }

    /// <summary>
    /// Truncates the tweened float for display, so 1259.7 shows as 1259.
    /// </summary>
    private void UpdateDisplayScore()
    {
        int format = (int)velocityScore;
        scoreLabel.text = format.ToString();
    }

    private void UpdateDisplayCoin()
    {
        int format = velocityCoin;
        coinLabel.text = format.ToString();
    }

    /// <summary>
    /// Stops the count-up sound, turns on the first fireworks child, and scales the fireworks root
    /// to 1 over 0.5 s before calling ACCHistoryScore.
    /// </summary>
    private void ShowFireWorks()
    {

        Player.sharedPlayer().numberIncreaseAudio.Stop();
        GameObject fireworks = this.transform.GetChild(0).GetChild(3).gameObject;
        fireworks.transform.GetChild(0).gameObject.SetActive(true);
        fireWorksTweener = HOTween.To(fireworks.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutCubic).OnComplete(ACCHistoryScore));
    }

    private void ACCHistoryScore()
    {
        GameObject historyIcon = this.transform.GetChild(0).GetChild(1).GetChild(3).gameObject;
        // The record condition matches the one used when saving in Start, so the badge appears
        // exactly when a new best score was saved.
        if (historyScore < rewardsScore && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0 && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 1 && ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.PUSH_MAP_MODE)
        {
            Player.sharedPlayer().recordBrokenAudio.Play();
            historyIcon.SetActive(true);
            historyIcon.transform.localScale = new Vector3(HistoryIconScale, HistoryIconScale, HistoryIconScale);
            // The badge shrinks from HistoryIconScale to 1. The root panel then moves to y 6, then
            // -6, then 0, each over shakeTime.
            historySequence.Append(HOTween.To(historyIcon.transform, historyIconTime, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutCirc)));
            historySequence.Append(HOTween.To(this.transform.GetChild(0), shakeTime, new TweenParms().Prop("localPosition", new Vector3(this.transform.GetChild(0).localScale.x, 6, this.transform.GetChild(0).localScale.z)).Ease(EaseType.Linear)));
            historySequence.Append(HOTween.To(this.transform.GetChild(0), shakeTime, new TweenParms().Prop("localPosition", new Vector3(this.transform.GetChild(0).localScale.x, -6, this.transform.GetChild(0).localScale.z)).Ease(EaseType.Linear)));
            historySequence.Append(HOTween.To(this.transform.GetChild(0), shakeTime, new TweenParms().Prop("localPosition", new Vector3(this.transform.GetChild(0).localScale.x, 0, this.transform.GetChild(0).localScale.z)).Ease(EaseType.Linear)));
            historySequence.Play();
            // The wait is historyIconTime + 3 * shakeTime = 0.2 + 0.3 = 0.5 s with defaults, the
            // length of the sequence, so ShowPlayer starts as the shake ends. The no-record branch
            // waits the same 0.5 s.
            historyWaitTime = HOTween.To(base.gameObject, historyIconTime + shakeTime * 3, new TweenParms().Prop("name", base.gameObject.name).OnComplete(ShowPlayer));
        }
        else
        {
            historyWaitTime = HOTween.To(base.gameObject, 0.5f, new TweenParms().Prop("name", base.gameObject.name).OnComplete(ShowPlayer));
        }


    }

    /// <summary>
    /// Activates the member and info slots, plays the three pop sequences built in SetPlayer, and
    /// then waits 0.6 s before ACCexperience.
    /// </summary>
    private void ShowPlayer()
    {
        for (int i = 0; i < teamNumber; ++i)
        {
            this.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(true);
            this.transform.GetChild(0).GetChild(2).GetChild(i).gameObject.SetActive(true);
        }
        modSequence.Play();
        nameSequence.Play();
        expSequence.Play();

        // Puts this run's score into the best-score label when it beats the old best.
        if (historyScore < rewardsScore && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0 && ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.PUSH_MAP_MODE)
        {
            this.transform.GetChild(0).GetChild(1).GetChild(2).GetComponent<UILabel>().text = rewardsScore.ToString();
        }
        accExpWaitTime = HOTween.To(base.gameObject, 0.6f, new TweenParms().Prop("name", base.gameObject.name).OnComplete(ACCexperience));
    }

    /// <summary>
    /// For each member below the top level, the method adds rewardsExp to the card through the card
    /// service and compares the level before and after to count level-ups. It then chains width
    /// tweens on that slot's bar: fill to 86, snap to 0, repeat for each full level, then fill to
    /// the new fraction. Each fill's OnComplete sets the level label through SetUpgradingLevel.
    /// Durations split updateTime by pixel distance, so each bar runs for about updateTime in
    /// total.
    /// </summary>
    private void ACCexperience()
    {
        // At guide index 0 the reward is overridden: 500 exp if the card with id 1 has less than
        // 400 exp, otherwise 0.
        int Timer = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex();
        if (Timer == 0)
        {
            if (ServiceFactory.SharedFactory.GetCardService().GetCard(1).exp < 400)
            {
                rewardsExp = 500;
            }
            else
            {
                rewardsExp = 0;
            }
        }

        Transform slots = this.transform.GetChild(0).GetChild(2);

        for (int i = 0; i < teamNumber; ++i)
        {
            UI2DSprite expBar = slots.GetChild(i).GetChild(0).GetChild(0).GetComponent<UI2DSprite>();
            
            UILabel exp = slots.GetChild(i).GetChild(2).GetChild(0).GetComponent<UILabel>();
            UILabel lv = slots.GetChild(i).GetChild(2).GetChild(1).GetComponent<UILabel>();
            UILabel plus = slots.GetChild(i).GetChild(2).GetChild(2).GetComponent<UILabel>();
            UILabel levelUp = slots.GetChild(i).GetChild(2).GetChild(3).GetComponent<UILabel>();
            Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(continuousLinup[i]);
            int Starter = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.star);


            // Cards already at the top level for their star are skipped, and their bars keep the
            // full width set in SetPlayer.
            if (card.level == Starter)
            {
                continue;
            }
            int oldExp = card.exp;
            int oldLv = card.level;
            int Times = 0;
            // Counts the cards already at their top level before this award. The count is used
            // only below: guide 36 is set only when no card was at max beforehand.
            if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(36) && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
            {
                IList<Card> allCardList = ServiceFactory.SharedFactory.GetCardService().GetAllCards();
                for (int k = 0; k < allCardList.Count; k++)
                {
                    if (allCardList[k].level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(allCardList[k].star))
                    {
                        Times++;
                    }
                }
            }
            ServiceFactory.SharedFactory.GetCardService().SetCardExp(card.id, rewardsExp);

            int newExp = card.exp;
            // The number of levels gained. For example, going from level 4 to level 6 gives 2.
            int levelUpTime = card.level - oldLv;

            int expTnl = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(card.topStar, card.level);
            bool isMax = card.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.star);
            // When the card has reached its top level, the fraction uses the previous level's
            // threshold and one fewer full-bar segment is built.
            if (isMax)
            {
                expTnl = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(card.topStar, card.level - 1);
                levelUpTime--;
                if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(36) && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
                {
                    ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(36);
                    if (Times <= 0)
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(36);
                }
            }
            // Experience of exactly 0 after a level boundary is drawn as a full bar rather than an
            // empty one.
            if (newExp == 0)
                newExp = expTnl;
            if (expTnl == 0)
                Debug.LogError("Error");

            float topLevelExp = ServiceFactory.SharedFactory.GetGameDataService().GetExpForNextCardLevel(card.topStar, card.level);
            Debug.Log("当前卡ID=" + card.id + " 当前等级=" + card.level + " 当前经验=" + card.exp + "/" + topLevelExp + " 升了几级=" + levelUpTime);

            exp.text = rewardsExp.ToString();

            HOTween.To(exp, expTextTweenTime, "alpha", 1, false, EaseType.Linear, 0f);
            HOTween.To(lv, expTextTweenTime, "alpha", 1, false, EaseType.Linear, 0f);
            HOTween.To(plus, expTextTweenTime, "alpha", 1, false, EaseType.Linear, 0f);
            // Start and end widths for levelUpTime + 1 segments: one per level gained plus the
            // final partial fill.
            int[] expStart = new int[levelUpTime + 1];
            int[] expEnd = new int[levelUpTime + 1];
            for (int j = 0; j < levelUpTime + 1; ++j)
            {
                Player.sharedPlayer().playerGetExpAudio.Play();
                // No level-up: a single tween runs from the current width to (int)(newExp / expTnl
                // * 84 + 2) over the full updateTime. For example, 45 of 90 gives 44. The label is
                // then set to the card level, or to Max at the top level for topStar.
                if (levelUpTime == 0)
                {

                    expBar = slots.GetChild(i).GetChild(0).GetChild(0).GetComponent<UI2DSprite>();
                    expStart[0] = expBar.width;
                    expEnd[0] = (int)((newExp * 1f) / (expTnl * 1f) * 84f + 2);
                    if (card.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.star))
                    {
                        expEnd[0] = EXP_END_WIDTH;
                    }

                    if (expEnd[j] > EXP_END_WIDTH)
                    {
                        expEnd[j] = EXP_END_WIDTH;
                    }
                    bool max = false;
                    if (card.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.topStar))
                    {
                        max = true;
                    }
                    expWidthSequenceList[i].Append(HOTween.To(expBar, updateTime, new TweenParms().Prop("width", expEnd[0]).Ease(EaseType.Linear).OnComplete(SetUpgradingLevel, new object[] { i, card.level, max })));
                    Player.sharedPlayer().playerGetExpAudio.Play();
                    Debug.Log(" Starwidth=" + expStart[0] + " endWitth=" + expEnd[0] + " updateTime=" + updateTime);
                }
                else if (levelUpTime == 1)
                {
                    // Worked case for one level-up: the bar is at 44 and the new exp is 30 of the
                    // next 120. totaldistence = 86 - 44 + (int)(0.25 * 84) = 63. Segment 0 fills
                    // 44 to 86 in 42 / 63 * 2 ≈ 1.33 s, the label becomes oldLv + 1, and the bar
                    // snaps to 0. Segment 1 fills 2 to 23 in 21 / 63 * 2 ≈ 0.67 s.
                    Player.sharedPlayer().playerUpgradeAudio.Play();
                    Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_END_GAME_UPGRADE, 1);
                    Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_CARD_UPGRADE, 1);
                    if (j == 0)
                    {
                        totaldistence = EXP_END_WIDTH - expBar.width + (int)((newExp * 1f) / (expTnl * 1f) * 1f * 84f);
                        Debug.Log("totaldistence=" + totaldistence);
                        expBar = slots.GetChild(i).GetChild(0).GetChild(0).GetComponent<UI2DSprite>();
                        expStart[j] = expBar.width;
                        expEnd[j] = EXP_END_WIDTH;
                        if (expEnd[j] > EXP_END_WIDTH)
                        {
                            expEnd[j] = EXP_END_WIDTH;
                        }
                        float t = (expEnd[j] - expStart[j]) * 1f / totaldistence * updateTime;

                        expWidthSequenceList[i].Append(HOTween.To(expBar, t, new TweenParms().Prop("width", expEnd[j]).Ease(EaseType.Linear).OnComplete(SetUpgradingLevel, new object[] { i, oldLv + (j + 1), false })));
                        // A zero-length tween resets the width to 0 right after the fill, so the
                        // next segment starts from an empty bar.
                        expWidthSequenceList[i].Append(HOTween.To(expBar, 0f, new TweenParms().Prop("width", 0).Ease(EaseType.Linear)));
                        Debug.Log("第一次: width=" + expBar.width + " endWitth=" + expEnd[j] + " updateTime=" + t);
                    }
                    else
                    {
                        expStart[j] = 2;
                        expEnd[j] = (int)(card.exp / (expTnl * 1f) * 84 + 2);
                        if (card.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.star))
                        {
                            expEnd[j] = EXP_END_WIDTH;
                        }


                        if (expEnd[j] > EXP_END_WIDTH)
                        {
                            expEnd[j] = EXP_END_WIDTH;
                        }
                        bool max = false;
                        if (card.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.topStar))
                        {
                            max = true;
                        }
                        float t = (expEnd[j] - expStart[j]) * 1f / totaldistence * updateTime;

                        expWidthSequenceList[i].Append(HOTween.To(expBar, t, new TweenParms().Prop("width", expEnd[j]).Ease(EaseType.Linear).OnComplete(SetUpgradingLevel, new object[] { i, card.level, max })));
                        Debug.Log("第二次: width=" + expBar.width + " endWitth=" + expEnd[j] + " updateTime=" + t);
                    }
                }
                else if (levelUpTime > 1)
                {
                    // For two or more level-ups, segment 0 fills from the current width to 86,
                    // each middle segment fills 2 to 86, and the last fills from 2 to the new
                    // fraction. totaldistence adds 84 per middle level. For example, bar 44, two
                    // levels and end fraction 0.25 give 42 + 21 + 84 = 147, so the middle fill
                    // takes 84 / 147 * 2 ≈ 1.14 s.
                    Player.sharedPlayer().playerUpgradeAudio.Play();
                    Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_END_GAME_UPGRADE, 1);
                    Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_CARD_UPGRADE, 1);
                    if (j == 0)
                    {
                        totaldistence = EXP_END_WIDTH - expBar.width + (int)((newExp * 1f) / (expTnl * 1f) * 84f) + 84 * (levelUpTime - 1);
                        expBar = slots.GetChild(i).GetChild(0).GetChild(0).GetComponent<UI2DSprite>();
                        expStart[j] = expBar.width;
                        expEnd[j] = EXP_END_WIDTH;
                        if (expEnd[j] > EXP_END_WIDTH)
                        {
                            expEnd[j] = EXP_END_WIDTH;
                        }

                        float t = (expEnd[j] - expStart[j]) * 1f / totaldistence * updateTime;
                        expWidthSequenceList[i].Append(HOTween.To(expBar, t, new TweenParms().Prop("width", expEnd[j]).Ease(EaseType.Linear).OnComplete(SetUpgradingLevel, new object[] { i, oldLv + (j + 1), false })));
                        expWidthSequenceList[i].Append(HOTween.To(expBar, 0f, new TweenParms().Prop("width", 0).Ease(EaseType.Linear)));
                        Debug.Log("name=" + expBar.name + " width=" + expBar.width + " endWitth=" + expEnd[j] + " updateTime=" + t);
                    }

                    else if (j > 0 && j < levelUpTime)
                    {
                        expStart[j] = 2;
                        expEnd[j] = EXP_END_WIDTH;
                        if (expEnd[j] > EXP_END_WIDTH)
                        {
                            expEnd[j] = EXP_END_WIDTH;
                        }
                        float t = (expEnd[j] - expStart[j]) * 1f / totaldistence * updateTime;
                        expWidthSequenceList[i].Append(HOTween.To(expBar, t, new TweenParms().Prop("width", expEnd[j]).Ease(EaseType.Linear).OnComplete(SetUpgradingLevel, new object[] { i, oldLv + (j + 1), false })));
                        expWidthSequenceList[i].Append(HOTween.To(expBar, 0f, new TweenParms().Prop("width", 0).Ease(EaseType.Linear)));
                        Debug.Log("第二次name=" + expBar.name + " width=" + expBar.width + " endWitth=" + expEnd[j] + " updateTime=" + t);

                    }
                    else if (j == levelUpTime)
                    {
                        expStart[j] = 2;
                        expEnd[j] = (int)((newExp * 1f) / (expTnl * 1f) * 84f + 2);
                        if (card.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.star))
                        {
                            expEnd[j] = EXP_END_WIDTH;
                        }

                        if (expEnd[j] > EXP_END_WIDTH)
                        {
                            expEnd[j] = EXP_END_WIDTH;
                        }
                        bool max = false;
                        if (card.level == ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(card.topStar))
                        {
                            max = true;
                        }

                        float t = (expEnd[j] - expStart[j]) * 1f / totaldistence * updateTime;


                        expWidthSequenceList[i].Append(HOTween.To(expBar, t, new TweenParms().Prop("width", expEnd[j]).Ease(EaseType.Linear).OnComplete(SetUpgradingLevel, new object[] { i, card.level, max })));
                        Debug.Log("第三次name=" + expBar.name + " width=" + expBar.width + " endWitth=" + expEnd[j] + " updateTime=" + t);
                    }
                }
            }
            // Each bar plays its own sequence, so the bars of different members fill at the same
            // time.
            expWidthSequenceList[i].Play();
            Debug.Log("运行了 i =" + i);
        }


        // Coins, best score and guide step are saved only after the experience has been applied.
        // Child 6 is then shown and child 7 hidden.
        RecordGameData();
        this.transform.GetChild(0).GetChild(6).gameObject.SetActive(true);
        this.transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
        PlayHappyAnimation();
        // The coroutine waits the bar length, updateTime, then calls Finish.
        StartCoroutine(DelayShowSkillPanel());
    }
    IEnumerator DelayShowSkillPanel()
    {
        yield return new WaitForSeconds(updateTime);
        Finish();

    }
    /// <summary>
    /// Posts idle and then happy in that order to the notification centre, after the models were
    /// put in idle in SetPlayer.
    /// </summary>
    private void PlayHappyAnimation()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_HAPPY);
        Debug.Log("PlayHappyAniMation");
    }

    /// <summary>
    /// Expects the slot's level label to hold a number, because int.Parse throws on text such as
    /// Max. It raises the label by one and resets the bar to EXP_START_WIDTH.
    /// </summary>
    private void CleanExpSlot(TweenEvent data)
    {
        int order = (int)data.parms[0];
        UILabel lv = this.transform.GetChild(0).GetChild(2).GetChild(order).GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>();
        int lvcur = int.Parse(lv.text);
        Debug.Log("lv" + lv.text);
        lvcur++;
        lv.text = lvcur.ToString();
        this.transform.GetChild(0).GetChild(2).GetChild(order).GetChild(0).GetChild(0).GetComponent<UI2DSprite>().width = EXP_START_WIDTH;
        Debug.Log("lv" + lv.text);
    }

    private void OnExpPercentTweenUpdateCallBack(int idx)
    {
    }

    /// <summary>
    /// The tween parms carry slot index, level and max flag, in that order. The label shows the
    /// level, or Max when the flag is set.
    /// </summary>
    private void SetUpgradingLevel(TweenEvent data)
    {
        int index = (int)data.parms[0];
        UILabel levelLabel = this.transform.GetChild(0).GetChild(2).GetChild(index).GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>();
        int level = (int)data.parms[1];
        levelLabel.text = level.ToString();
        bool max = (bool)data.parms[2];
        if (max)
        {
            levelLabel.text = "Max";
        }
    }

    /// <summary>
    /// The parms carry slot, top level and max flag. For example, label 9 with top level 10 and max
    /// true shows Max at font size 16; otherwise the label just increases by one. int.Parse needs a
    /// numeric label.
    /// </summary>
    public void AddTheLv(TweenEvent cardNumber)
    {
        int cardnum = (int)cardNumber.parms[0];
        UILabel levelLabel = this.transform.GetChild(0).GetChild(2).GetChild(cardnum).GetChild(0).GetChild(1).GetChild(0).GetComponent<UILabel>();
        int nameLevel = int.Parse(levelLabel.text);
        int topLevel = (int)cardNumber.parms[1];
        bool max = (bool)cardNumber.parms[2];
        if (nameLevel == topLevel - 1 && max)
        {
            levelLabel.text = "Max";
            levelLabel.fontSize = 16;
        }
        else
            levelLabel.text = (nameLevel + 1).ToString();

    }

    /// <summary>
    /// Stops the count-up and exp sounds, then calls Complete on each tween or sequence that has
    /// not finished, jumping all the animation to its end state. Finish makes this run every frame.
    /// </summary>
    public void CompletEveryThing()
    {
        Player.sharedPlayer().numberIncreaseAudio.Stop();
        Player.sharedPlayer().playerGetExpAudio.Stop();


        if (upPanelSequence != null && upPanelSequence.isComplete == false)
        {
            upPanelSequence.Complete();
        }
        if (upPanelWaitTime != null && upPanelWaitTime.isComplete == false)
        {
            upPanelWaitTime.Complete();
        }
        if (coinTweener != null && scoreTweener.isComplete == false)
        {
            coinTweener.Complete();
            scoreTweener.Complete();
        }
        if (fireWorksTweener != null && fireWorksTweener.isComplete == false)
        {
            fireWorksTweener.Complete();
        }
        if (fireWorksTweener != null && historySequence.isComplete == false)
        {
            historySequence.Complete();
        }
        if (fireWorksTweener != null && historyWaitTime.isComplete == false)
        {
            historyWaitTime.Complete();
        }
        if (accExpWaitTime != null && accExpWaitTime.isComplete == false)
        {
            accExpWaitTime.Complete();
        }
        if (fireWorksTweener != null && modSequence.isComplete == false)
        {
            modSequence.Complete();
        }
        if (fireWorksTweener != null && nameSequence.isComplete == false)
        {
            nameSequence.Complete();
        }
        if (fireWorksTweener != null && expSequence.isComplete == false)
        {
            expSequence.Complete();
        }
        if (fireWorksTweener != null && expWidthSequenceList[teamNumber - 1].isComplete == false)
        {
            for (int cardnum = 0; cardnum < teamNumber; cardnum++)
                expWidthSequenceList[cardnum].Complete();
        }

        // Once the last member's bar sequence has completed, the status returns to DO_NOTHING.
        if (expWidthSequenceList[teamNumber - 1].isComplete == true)
        {
            resultStatus = ResultStatus.DO_NOTHING;
        }
    }
    #endregion

    /// <summary>
    /// Sets isFinish so that Update completes every tween from now on. It hides child 7 and shows
    /// the skill-bonus panel.
    /// </summary>
    public void Finish()
    {
        StopCoroutine("DelayShowSkillPanel");
        isFinish = true;
        Debug.Log("????");
        #region old
        this.transform.GetChild(0).GetChild(7).gameObject.SetActive(false);
        #endregion
        SkillLaunchStatus();
    }

    /// <summary>
    /// Runs at most once because of isInSkill, and only when some bonus share is positive and the
    /// guide index is not 0. number counts the rows shown so far, starting at -1. The score row
    /// keeps its prefab position, while the coin and exp rows go to y = -68 - 34 * number. If all
    /// three show, coin is at -102 and exp at -136; if only exp shows, it lands at -68.
    /// </summary>
    public void SkillLaunchStatus()
    {

        if (isInSkill == false)
        {
            if (scoreIncrement > 0 || coinIncrement > 0 || expIncrement > 0)
            {
                if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0)
                {
                    isInSkill = true;
                    int number = -1;
                    Transform SkillPanel = this.transform.GetChild(0).GetChild(8).GetChild(0);
                    this.transform.GetChild(0).GetChild(8).gameObject.SetActive(true);
                    if (scoreIncrement > 0)
                    {
                        Debug.Log("进了1？");
                        number++;
                        SkillPanel.GetChild(0).GetChild(0).GetComponent<UILabel>().text = string.Empty + (scoreIncrement).ToString();
                        SkillPanel.GetChild(0).gameObject.SetActive(true);
                    }

                    if (coinIncrement > 0)
                    {
                        Debug.Log("进了2？");
                        number++;
                        SkillPanel.GetChild(1).GetChild(0).GetComponent<UILabel>().text = string.Empty + (coinIncrement).ToString();
                        SkillPanel.GetChild(1).localPosition = new Vector3(-86, -68 - 34 * number, 0);
                        SkillPanel.GetChild(1).gameObject.SetActive(true);
                    }

                    if (expIncrement > 0)
                    {
                        Debug.Log("进了3？");
                        number++;
                        SkillPanel.GetChild(2).GetChild(0).GetComponent<UILabel>().text = string.Empty + (expIncrement).ToString();
                        SkillPanel.GetChild(2).localPosition = new Vector3(-86, -68 - (34 * number), 0);
                        SkillPanel.GetChild(2).gameObject.SetActive(true);
                    }
                    SkillPanel.gameObject.SetActive(true);
                    StartCoroutine(DelayDisappear());
                }
            }
        }

    }

    /// <summary>
    /// Hides the whole skill-panel root, child 8, after 1.5 seconds.
    /// </summary>
    IEnumerator DelayDisappear()
    {
        Debug.Log("<color=teal>这句话不能出现两次</color> ");
        yield return new WaitForSeconds(1.5f);
        Transform SkillPanel = this.transform.GetChild(0).GetChild(8);
        SkillPanel.gameObject.SetActive(false);

    }



    /// <summary>
    /// Callback for the score upload; a null result counts as failure. On success the rank is
    /// reported first, and in both cases AfterUpdateScoreResult follows. The work goes through
    /// DoOnMainThread.ExecuteOnMainThread instead of starting coroutines directly inside the
    /// callback.
    /// </summary>
    public void UpdateScoreResult(UpdateScoreResult result)
    {
        if (result == null)
        {
            connectTimeOut = true;
            Debug.LogError("Update score result failed");
        }
        else
        {
            connectTimeOut = false;
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(GetUserRankForDailyTask(result.userRank));
            });
            Debug.Log("Update score result success!");
        }
       
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
        {
            StartCoroutine(AfterUpdateScoreResult());
        });
    }


    /// <summary>
    /// Callback for joining the event. On failure it stores group id -999, which UpdateEventData
    /// treats as not joined, so a retry joins again. On success it stores the returned group and
    /// continues to the upload.
    /// </summary>
    public void JoinEventCallback(JoinEventResult result)
    {


        if (result == null)
        {

            Debug.LogError("join event failed!!!");
            connectTimeOut = true;
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(PreUpdateScoreResult(-999));
            });
        }
        else
        {
            connectTimeOut = false;
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(PreUpdateScoreResult(result.groupId));
            });
        }


    }


    /// <summary>
    /// On failure, the method marks the saved upload as not sent, hides the loading panel, shows
    /// the time-out page, hides the info parts, resets the guide index to -1 and posts
    /// UI_START_MOVE_FINGER. On success, it marks the upload as sent, updates that event's rank
    /// data and returns to the menu.
    /// </summary>
    IEnumerator AfterUpdateScoreResult()
    {
        int eventId = ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId();
        if (connectTimeOut)
        {
            ServiceFactory.SharedFactory.GetEventLocalService().SetLastUpdateScoreParmSuccess(false);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
            this.transform.GetChild(0).Find("ConnectTimeOutpageController").gameObject.SetActive(true);
            if (Info != null)
            {
                SetInfoIsActive(false);
            }
            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }
        else
        {

            ServiceFactory.SharedFactory.GetEventLocalService().SetLastUpdateScoreParmSuccess(true);
            ServiceFactory.SharedFactory.GetEventLocalService().UpdateEventRankDataSuccess(eventId);
            GotoLoadUI();
        }

        yield return null;

    }

    /// <summary>
    /// Stores the group id for this user and event. It then uploads, unless the join failed, in
    /// which case it goes straight to the time-out handling.
    /// </summary>
    IEnumerator PreUpdateScoreResult(int groupId)
    {

        int eventId = ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId();
        EventInfo eventInstance = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(eventId);
        ServiceFactory.SharedFactory.GetEventLocalService().SetUserGroupId(eventInstance.eventId, ServiceFactory.SharedFactory.GetUserService().GetUserOpenID(), groupId);
        if (!connectTimeOut)
        {
            UpdatingScoreResult(eventId);
        }
        else
        {
            StartCoroutine(AfterUpdateScoreResult());
        }

        yield return null;
    }

    /// <summary>
    /// Reports the server rank to the daily task stats.
    /// </summary>
    IEnumerator GetUserRankForDailyTask(int userRank)
    {
        Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_GET_RANK, userRank);
        yield return null;
    }
    /// <summary>
    /// Sends the parameters last saved in the event local service rather than fresh values, so
    /// UpdateEventData must save them before this is reached.
    /// </summary>
    private void UpdatingScoreResult(int eventId)
    {
        var updateScoreParam = ServiceFactory.SharedFactory.GetEventLocalService().ReadUPdateScoreParm();
        new EventServiceAsync().updateScore(updateScoreParam, UpdateScoreResult);
    }
    /// <summary>
    /// Entry point both for leaving in event mode and for the time-out page's retry. It hides that
    /// page, shows loading, rebuilds and saves the upload parameters, then joins the event or
    /// uploads directly.
    /// </summary>
    public void UpdateEventData()
    {
        this.transform.GetChild(0).Find("ConnectTimeOutpageController").gameObject.SetActive(false);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_SHOW);
        if (Info != null)
        {
            SetInfoIsActive(true);
        }
        IEventLocalService eventLocalService = ServiceFactory.SharedFactory.GetEventLocalService();
        string userId = ServiceFactory.SharedFactory.GetUserService().GetUserOpenID();
        int eventId = eventLocalService.ReadLastUnderwayEventId();
        int groupId = eventLocalService.GetUserGroupId(eventId, userId);



        var para = new UpdateScoreParam();
        para.eventId = eventId;
        para.openId = ServiceFactory.SharedFactory.GetUserService().GetUserOpenID();

        para.score = rewardsScore;
        // The event score multiplier comes from a static on UserInfoService.
        para.scoreMultiple = UserInfoService.userEventScore;
        int[] cards = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
        // Reads lineup slots 0 to 3, so the lineup array must have at least four entries. An empty
        // slot, -1, is sent as member -1.
        if (cards[0] != -1)
            para.member1 = ServiceFactory.SharedFactory.GetCardService().GetCard(cards[0]).characterId;
        else
            para.member1 = -1;
        if (cards[1] != -1)
            para.member2 = ServiceFactory.SharedFactory.GetCardService().GetCard(cards[1]).characterId;
        else
            para.member2 = -1;
        if (cards[2] != -1)
            para.member3 = ServiceFactory.SharedFactory.GetCardService().GetCard(cards[2]).characterId;
        else
            para.member3 = -1;
        if (cards[3] != -1)
            para.member4 = ServiceFactory.SharedFactory.GetCardService().GetCard(cards[3]).characterId;
        else
            para.member4 = -1;
        para.badgeId = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
        Debug.LogError("上传赛事数据 徽章等级" + para.badgeId);
        var pet = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet();

        // A missing pet or tail is sent with id and level -1.
        if (pet != null)
        {
            para.petId = pet.id;
            para.petLevel = pet.level;
        }
        else
        {
            para.petId = -1;
            para.petLevel = -1;
        }

        var tail = ServiceFactory.SharedFactory.GetTailService().GetUsedTail();
        if (tail != null)
        {
            para.tailId = tail.id;
            para.tailLevel = tail.level;
        }
        else
        {
            para.tailId = -1;
            para.tailLevel = -1;
        }


        UpdateScoreParamJson jsonSp = new UpdateScoreParamJson();
        jsonSp.openId = para.openId;
        jsonSp.eventId = para.eventId;
        jsonSp.score = para.score;
        // The multiplier is stored as integer thousandths, truncated. For example, 1.25 becomes
        // 1250.
        jsonSp.scoreMultiple =(int) (para.scoreMultiple*1000f);
        jsonSp.member1 = para.member1;
        jsonSp.member2 = para.member2;
        jsonSp.member3 = para.member3;
        jsonSp.member4 = para.member4;
        jsonSp.petId = para.petId;
        jsonSp.petLevel = para.petLevel;
        jsonSp.tailId = para.tailId;
        jsonSp.tailLevel = para.tailLevel;
        jsonSp.badgeId = para.badgeId;

        // Saved before any network call, so UpdatingScoreResult and later retries read these
        // values.
        ServiceFactory.SharedFactory.GetEventLocalService().SaveUpdateScoreParm(jsonSp);
        // A group id of -1 or lower means no group is stored, so the user joins first and
        // JoinEventCallback continues from there.
        if (groupId <= -1)
        {
            Debug.LogError("userId" + userId);
            Debug.LogError("eventId" + eventId);
            Debug.LogError("GetUserNikeName" + ServiceFactory.SharedFactory.GetUserService().GetUserNikeName());
            Debug.LogError("ServiceFactory.SharedFactory.GetUserService().GetUserIconName()" + ServiceFactory.SharedFactory.GetUserService().GetUserIconName());
            new EventServiceAsync().joinEvent(userId, eventId, ServiceFactory.SharedFactory.GetUserService().GetUserNikeName(), ServiceFactory.SharedFactory.GetUserService().GetUserIconName(), JoinEventCallback);
           
        }
        else
        {

            UpdatingScoreResult(eventId);
        }

    }

    /// <summary>
    /// Saves PlayerPrefs before leaving. In event mode the score is uploaded before returning;
    /// every other mode returns directly.
    /// </summary>
    public void ResultGoToHome()
    {
        if (isclicked == false)
        {
            isclicked = true;
            Debug.Log("<color=teal>jinle!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!:</color> ");
            PreviewLabs.PlayerPrefs.Flush();
    
            if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.EVENT_MODE)
            {
                Debug.LogError("进这里了么？");
                UpdateEventData();
            }
            else
            {
                GotoLoadUI();
            }
        }


    }

    public void ShareCenter()
    {
        MsdkService.SharedMsdkService.Share();
    }

    /// <summary>
    /// Hides the time-out page, restores the info parts hidden on time-out, shows the preloader and
    /// asks GameStarter to return to the menu UI.
    /// </summary>
    private void GotoLoadUI()
    {
        this.transform.GetChild(0).Find("ConnectTimeOutpageController").gameObject.SetActive(false);
        if (Info != null)
        {
            SetInfoIsActive(true);
        }

        preloader.SetActive(true);
        GameStarter.SharedGameStarter.ReturnUI();
    }

    /// <summary>
    /// Toggles children 1 and 7 of the first child of each of the three info slots. All three slots
    /// must exist even when the team has fewer members.
    /// </summary>
    public void SetInfoIsActive(bool isActive)
    {
        Info.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(isActive);
        Info.transform.GetChild(0).GetChild(0).GetChild(7).gameObject.SetActive(isActive);
        Info.transform.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(isActive);
        Info.transform.GetChild(1).GetChild(0).GetChild(7).gameObject.SetActive(isActive);
        Info.transform.GetChild(2).GetChild(0).GetChild(1).gameObject.SetActive(isActive);
        Info.transform.GetChild(2).GetChild(0).GetChild(7).gameObject.SetActive(isActive);
        return;
    }

    /// <summary>
    /// Shows the result root and logs a Flurry event.
    /// </summary>
    public void ResultShow()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        FlurryAgent.logEvent("SHARED_FLURRY_AGENT", null, false);
    }

    public void ResultHide()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts the filled entries among the first three lineup slots, where -1 means empty. For
    /// example, {5, -1, 9} gives 2.
    /// </summary>
    private int calculateTeamNumber()
    {
        int[] lineup = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
        int cardCount = 0;
        for (int i = 0; i < 3; ++i)
        {
            if (lineup[i] != -1)
            {
                cardCount++;
            }
        }
        return cardCount;
    }

    /// <summary>
    /// Adds rewardsCoin to the user's coin count, so it must run only once per result. It also
    /// saves the best score under the mode 8 event id or -1, advances the guide step, sends the
    /// analytics and flushes PlayerPrefs.
    /// </summary>
    private void RecordGameData()
    {

        //Increase the Money

        ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(rewardsCoin);

        int lastEventId = -1;
        int currentGameMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
        if (currentGameMode == 8)
        {
            lastEventId = ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId();
        }

        if (rewardsScore > historyScore && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 0 && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != 1 && ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.PUSH_MAP_MODE)
            ServiceFactory.SharedFactory.GetUserInfoService().SetMaxScore(rewardsScore, lastEventId);
        #region  Guide
        ServiceFactory.SharedFactory.GetGuideService().SetGuideStepToNext();

        Debug.Log("<color=teal>SaveGuideData:</color> ");
        #endregion
        RecordFlurry(currentGameMode);
        PreviewLabs.PlayerPrefs.Flush();
    }



    /// <summary>
    /// Builds the Flurry parameters: mode, current level, the character id of each filled lineup
    /// slot (for example, LINE_UP0 and LINE_UP2 when slot 1 is empty), score and coins.
    /// </summary>
    private void RecordFlurry(int currentGameMode)
    {
        int gameMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
        int[] lineup = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();

        IDictionary<string, string> flurryParms = new Dictionary<string, string>();
        flurryParms.Add("DIE_FLURRY_AGENT_GAME_MODE", gameMode.ToString());
        flurryParms.Add("DIE_FLURRY_AGENT_LEVEL_MAP", Player.sharedPlayer().levelManager.GetCurrentLevel());
        for (int i = 0; i < 3; ++i)
        {
            if (lineup[i] != -1)
            {
                flurryParms.Add("DIE_FLURRY_AGENT_LINE_UP" + i, ServiceFactory.SharedFactory.GetCardService().GetCard(lineup[i]).characterId.ToString());
            }
        }

        flurryParms.Add("DIE_FLURRY_AGENT_SCORE", rewardsScore.ToString());
        flurryParms.Add("DIE_FLURRY_AGENT_COIN", rewardsCoin.ToString());

        // Only modes 8 and 2 end a timed Flurry event. For any other mode the parameters are built
        // but not sent.
        if (currentGameMode == 8)
        {
            //Record the Event Gameplay

            FlurryAgent.endTimedEvent("START_GAME_FLURRY_AGENT_EVENT_MODE", flurryParms);
        }
        else if (currentGameMode == 2)
        {
            //Record the Normal Gameplay
            FlurryAgent.endTimedEvent("START_GAME_FLURRY_AGENT_NORMAL_MODE", flurryParms);
        }



    }
}
