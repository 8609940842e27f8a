/*
 * Drives the player in a lane-based runner. Every frame, Update reads touch and arrow-key input
 * and turns it into lane changes, swim up/down or boss attacks. It then integrates a simple
 * vertical model (gravity added to velocityY) and places the camera target relative to the player.
 * Several timed interpolations each run while their duration field is at least 0 and sit idle at
 * -1: the landing lerp, the local-Y tween, rising, lane moves, the camera ground level and swim
 * down. Collision scripts call in through fallOnTop/exitTop, slopeUp/slopeDown, fallDown and Die,
 * and other components reach this instance through the static sharedPlayer(). Init must run before
 * Update does anything, because Update returns at once until inited is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using PreviewLabs;
using System.Collections;

public class Player : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Filled from auds[1] in Awake. UpdateCoin changes its pitch on every coin so quick pickups
    /// rise in tone.
    /// </summary>
    private AudioSource coinAudio;

    /// <summary>
    /// Awake overwrites every one of these from the AudioSource components on the player object, by
    /// fixed index (2 to 30 here). Whatever is set in the inspector is replaced, so the component
    /// order on the object must match these assignments.
    /// </summary>
    public AudioSource enlargeAudio,
               eatToolAudio,
               shieldAudio,
               magnetAudio,
               dieRushAudio,
               obstacleFlyawayAudio,
               fallDieAudio,
               smallJump,
               magnetLoopAudio,
               dieRushLoopAudio,
               shieldCrushAudio,
               superJumpAudio,
               obstacleFlyawayBoomAudio,
               hitDieAudio,
               acceleratorAudio,
               jieliAudio,
               numberIncreaseAudio,
               recordBrokenAudio,
               playerCrashAudio,
               diamonRevivedAudio,
               sharkBiteAudio,
               obstacleUpAudio,
               obstacleDownAudio,
               hitDie1Audio,
               playerUpgradeAudio,
               goToFlyAudio,
               playerGetExpAudio,
               fireWorkAudio,
               goAudio;

    /// <summary>
    /// auds[0], the background music. It is muted when the music setting is 0, and its pitch is
    /// switched by SetBackMusicToBossPitch and SetBackMusicToDefaultPitch.
    /// </summary>
    private AudioSource backMusicSource;

    /// <summary>
    /// Also filled in Awake, from indices 31 to 56, so the object needs at least 57 AudioSource
    /// components.
    /// </summary>
    public AudioSource leftRightAudio,
                       downAudio,
                       BossWarningAudio,
                       BossLaughingAudio,
                       BossBombCreateAudio,
                       BossHitBombAudio,
                       BossBombFlyingAudio,
                       BossBombExplodeAudio,
                       BossQTECreateAudio,
                       BossQTEClickAudio,
                       BossQTEHitBossSuccessAudio,
                       BossQTECoinCollectAudio,
                       BossDieAudio,
                       BossEscapeAudio,
                       PushMapSuccessAudio,
                       InGameUIButtonAudio,
                       InGameGetWaterAudio,
                       InGameGetDiamondAudio,
                       NarrowlyDodgeAudio,
                       QianZijiaAudio,
                       ChallengeSuccessAudio,
                       SkillActiveAudio,
                       DaojishiAudio,
                       JiasulaAudio,
                       EventTargetSuccessAudio,
                       NewRewardAudio;

    /// <summary>
    /// Set by RelivePointRestart and consumed once by RebirthFromDeath. While it is set, a
    /// fall-death rebirth does not move the player back to fallFromY.
    /// </summary>
    private bool rebirthFromRelivePoint;

    public static int waterGetInGame,
            diamondGetInGame;

    /// <summary>
    /// Static, so it is shared by everything that reads Player.isDodge. Awake and Die both reset it
    /// to false.
    /// </summary>
    public static bool isDodge;

    public bool isUseGradeUp;

    /// <summary>
    /// While true, Die makes the hit obstacle fly away instead of killing, fallDown leaves the
    /// player in control, and TransferToXiang is allowed to proceed.
    /// </summary>
    public bool enlargeInvincible;

    #region Public Static Constants

    /// <summary>
    /// Lower bound for how far the player may sit below cameraGroundLevel when the camera is
    /// placed, ignored while falling to death or flying. Update also uses it to snap
    /// cameraGroundLevel before starting a ground-level tween.
    /// </summary>
    private const float minCamHeightOffset = -5f;  //照相机高度最长

    /// <summary>
    /// Static floats with no initializer start at 0, so the middle lane and centre height are 0
    /// unless something else assigns them.
    /// </summary>
    public static float HEIGHT_MID;

    /// <summary>
    /// Update clamps the player's Y to these only while upFactorSwitch or downFactorSwitch is set.
    /// </summary>
    public static float HEIGHT_UP = 3.48f,
                        HEIGHT_DOWN = 0.5f;

    public static float WIDTH_MID;

    /// <summary>
    /// X targets used by turnLeft/turnRight and putOnLeft/putOnRight; the camera uses them scaled
    /// by cameraLeftRightRatio.
    /// </summary>
    public static float WIDTH_LEFT = -2.9f,
                         WIDTH_RIGHT = 2.9f;

    public static float seaHeight = 14.5f;

    public static float TEAM_SCORE_MULTIPLIER_DELTA = 0.5f;

    /// <summary>
    /// Copied into speed in Start. DealyCreate also uses it as a wait of 20 seconds.
    /// </summary>
    private const float normalSpeed = 20f;
    public const float rushSpeedFactor = 3.0f;
    /// <summary>
    /// Length of the blinking invincibility granted when a death rush ends and when the player
    /// returns from the sea to the road.
    /// </summary>
    public const float flashTotalTime = 3.0f;
    public const float whaleTotalTime = 8.0f;

    #endregion

    #region Private Constants

    /// <summary>
    /// Step used for vertical integration instead of dt while startFixedDt has been called and
    /// endFixedDt has not.
    /// </summary>
    public const float fixedDt = 0.022222223f;
    /// <summary>
    /// Static per-frame step read here and by other scripts through Player.dt. Update rewrites it
    /// every frame as the clamped Time.deltaTime times clockScale.
    /// </summary>
    public static float dt = 0.02f;

    /// <summary>
    /// isInMiddleLayer accepts a distance to the ground level of this value plus 0.1, i.e. 0.101.
    /// </summary>
    private float middleLayerMargin = 0.001f;
    /// <summary>
    /// Tolerance used to decide that a slope has reached its top floor, and to cancel a local-Y
    /// tween once the player drops below the ground.
    /// </summary>
    private float middleLayerLerpMargin = 0.3f;
    /// <summary>
    /// Scales the lane X positions for the camera target, so the camera swings less (or more) than
    /// the player.
    /// </summary>
    public float cameraLeftRightRatio = 1.0f;
    private bool _isControl = true;

    /// <summary>
    /// Static, so Awake resets it to 500. Update raises it to 1000 once the 2000 milestone is
    /// reached.
    /// </summary>
    private static int DISTANCE_INTERVAL = 500;

    #endregion

    #region Private Fields

    // physics
    private float heightAboveWaypoint = 6.1f;
    /// <summary>
    /// The Y the player lands on. It is heightAboveWaypoint on the plain road, or the top floor of
    /// a box after fallOnTop or a slope.
    /// </summary>
    public float _currentGroundLevel;
    /// <summary>
    /// Separate reference Y for the camera. It is tweened toward currentGroundLevel so the view
    /// does not jump when the player's floor changes.
    /// </summary>
    private float _cameraGroundLevel;
    private GameObject playerCollider;

    private float speed;
    /// <summary>
    /// Added to velocityY every frame. A value of 0 freezes vertical acceleration, which is how
    /// landing, sloping and lerping states hold the player still.
    /// </summary>
    private float _gravity;

    /// <summary>
    /// Derived in Awake from swimUpHeight and swimUpTime, so inspector values are overwritten.
    /// </summary>
    public float normalGravity;
    /// <summary>
    /// Awake solves the jump so the apex is swimUpHeight, reached after swimUpTime. With 5 and 1:
    /// gravity = -2*5/1 = -10 and start velocity = 10, so y = 10t - 5t², which peaks at t = 1 at
    /// height 5.
    /// </summary>
    public float swimUpHeight = 5.0f;
    public float swimUpTime = 1.0f;
    private float swimUpVelocityY;

    public float inGameTime = 0;

    /// <summary>
    /// Vertical velocity, integrated by Update. Zeroed whenever a lerp, slope or swim-down takes
    /// over.
    /// </summary>
    public float velocityY;

    public bool alive;

    /// <summary>
    /// While either is set, swipes are ignored (the X is restored instead) and Y is clamped to
    /// HEIGHT_DOWN or HEIGHT_UP.
    /// </summary>
    public bool downFactorSwitch,
    upFactorSwitch;

    private bool startFly;

    private float jumpTime;
    private float constraintPositionDifference = 2f;        // This is the distance between the player AddConstraintBounds
    // and the top keeper such that middle layer lerping effect will be applied to the player
    private float constraintTime = -1f,                     // This is the time the player takes to lerp middle
    constraintPassedTime,
    constraintLerpTime,
    constraintLerpStartY;
    /// <summary>
    /// Floor height of the current box or slope target. Slopes end here and fallOnTop copies it
    /// into currentGroundLevel.
    /// </summary>
    private float topFloorLevelY;                           // This contains the y distance between the top keeper and the waypoint
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, which makes sharedPlayer() a single-instance
    /// accessor.
    /// </summary>
    private static Player _sharedPlayer;

    private bool isHeightUp;                                // if the player is at top lane (and swims up again)
    private bool isHeightDown;                              // if the player is at bottom lane (and swims down again)
    private bool isHeightMiddle = true;                     // if the player is at middle lane
    /// <summary>
    /// While set, Update moves Y at slopingVelocityY instead of velocityY, and swim up and swim
    /// down are refused.
    /// </summary>
    private bool isSlopingUp;
    private bool isSlopingDown;
    /// <summary>
    /// When a lane change finishes during a slope down and this is true, the slope ends at once
    /// through slopeDownOver.
    /// </summary>
    private bool shouldFallUponLeftRightTurn;

    public LeftRightStatus leftRightStatus = LeftRightStatus.MIDDLE;        // if the player is at left-right: LEFT(0),RIGHT(1),MIDDLE(2)
    /// <summary>
    /// Lane held before the current move. moveBackLeftRight restores it when the player bounces off
    /// a side wall.
    /// </summary>
    public LeftRightStatus lastLeftRightStatus = LeftRightStatus.MIDDLE;
    /// <summary>
    /// Vertical slope speed as a fraction of road speed. With speed 20 and ratio 1, Y changes by 20
    /// per second.
    /// </summary>
    public float slopingVelocityYRatio = 1.0f;
    private float slopingVelocityY;
    /// <summary>
    /// Read-write access to isSlopingUp, unlike the read-only IsSlopingUp().
    /// </summary>
    public bool GetIsSlopingUp
    {
        get
        {
            return isSlopingUp;
        }
        set
        {
            isSlopingUp = value;
        }
    }

    /// <summary>
    /// Number of top keepers the player currently overlaps. Above 0 means the floor is a box top
    /// rather than the road; it is raised in fallOnTop and lowered in exitTop.
    /// </summary>
    private int topLevelCount = 0;

    /// <summary>
    /// Nesting count of slope triggers. Only the first slopeUp starts a slope, and slopeOver runs
    /// when the count drops back to 0.
    /// </summary>
    private int slopeBoxCount = 0;

    /// <summary>
    /// Cleared by Update five frames after TransmitToRoad sets it.
    /// </summary>
    public bool justReturnedToRoad = false;
    private int justReturnedFrameCount = 0;
    /// <summary>
    /// Looping camera bob started after a crash death and killed in RebirthFromDeath.
    /// </summary>
    private Holoville.HOTween.Tweener cameraUpDownTween;

    public bool fallDie = false;
    /// <summary>
    /// While set, Update stops right after the landing lerp, so no input, physics or scoring
    /// happens during the crash.
    /// </summary>
    public bool crashDie = false;
    /// <summary>
    /// ReturnGame checks this to decide whether resuming is a rebirth.
    /// </summary>
    public bool inDieAnimation = false;
    private bool rebirthChangeLane = false;

    #endregion

    #region Whale
    /// <summary>
    /// While set, Die and fallDown return at once. Update clears it after invincibleTotalTime
    /// seconds, counted by invinciblePassedTime, unless a death rush is running.
    /// </summary>
    public bool invincibleBuff;
    public float invincibleTotalTime = 3000f;
    private float invinciblePassedTime;

    /// <summary>
    /// Elapsed time of a death rush, or -1 when none is running.
    /// </summary>
    public float deathRushDuration = -1;
    /// <summary>
    /// Set in Start from the tool duration divided by 55.
    /// </summary>
    private float deathRushTotalTime;

    private InvincibleFlash flashScript;

    public bool flashBuff = false;
    public float flashPassedTime = 0;

    public float duration = 0.25f;

    private GameObject whale;

    public bool whaleBuff = false;
    private float whaleRushTime = 1f;
    public float whalePassedTime = 0;
    #endregion

    #region SkipState
    /// <summary>
    /// Skip component fetched in Start. Update calls UpdateSkip on it each frame while skipReady is
    /// set.
    /// </summary>
    private Skip skipScript;
    public bool skipReady;
    #endregion

    /// <summary>
    /// Multiplies every frame step, so 0 freezes the timed motions. endIntroIfNecessary tweens it
    /// back to 1 over 0.2 s.
    /// </summary>
    public float clockScale = 1;
    // Manual lerp
    public float swimDownCameraTargetY;
    public float swimDownCameraHeight;
    /// <summary>
    /// Added to the camera target Y and the camera height every frame, so the swim-down camera
    /// shift is just these tweened values.
    /// </summary>
    public float swimDownCameraTargetYOffset = 0;
    public float swimDownCameraHeightOffset = 0;
    /// <summary>
    /// Seconds after which Update ends a swim down on its own.
    /// </summary>
    public float swimDownTotalTime = 2;
    /// <summary>
    /// Elapsed time of a swim down, or -1 when not swimming down.
    /// </summary>
    public float swimDownDuration = -1;

    public float swimDownTransitionTime = 0.2f;

    /// <summary>
    /// Local Y given to the collider child while swimming down. EndSwimDown puts back a fixed
    /// value.
    /// </summary>
    public float swimDownHeight = -1;

    private bool useFixedDt = false;

    #region items
    public bool magnetBuff = false;

    /// <summary>
    /// While set, input cannot swim up or down, lerpToMiddle does nothing, and distance counts as
    /// flight for stats.
    /// </summary>
    public bool isFlight = false;

    public bool isStop = false;

    public bool coinCreateSwitch = true;

    /// <summary>
    /// Coins added per pickup in UpdateCoin. A value of 2 also counts those coins as double coins.
    /// </summary>
    public int coinMultiplier = 1;
    #endregion

    #region Enlarge
    public Enlarge enlarge;
    #endregion

    // Difficulty system
    public float cameraLeftRightDelay = 0.2f;
    /// <summary>
    /// Passed as the total time of a lane move, so it is a duration in seconds: 0.6 means a lane
    /// change takes 0.6 s.
    /// </summary>
    public float leftRightSpeed = 0.6f;
    /// <summary>
    /// A touch counts as a swipe only if it moves more than minSwipeDist pixels within maxSwipeTime
    /// seconds of touching down.
    /// </summary>
    public float maxSwipeTime = 0.3f;
    public float minSwipeDist = 10f;

    #endregion

    #region Public Fields

    //internal
    private bool dtFixed;
    /// <summary>
    /// Stored times 1000 through the coin property: coin = 3 keeps 3000 here, and reading divides
    /// back to 3.
    /// </summary>
    private float _coin;

    /// <summary>
    /// Coins collected while flying, doubled or enlarged. SetGetCoinInGame multiplies them by skill
    /// percentages, adds them to the total, then zeroes them.
    /// </summary>
    public int coinGetInFligth;
    public int doubleCoinGetCoins;
    public int enlargeGetCoins;


    /// <summary>
    /// Stored divided by 100 through the score property: score = 250 keeps 2.5 here.
    /// </summary>
    private float _score;

    /// <summary>
    /// Stored times 100 through currentScoreMultiplier: setting 1.5 keeps 150 here.
    /// </summary>
    private float _currentScoreMultiplier;
    /// <summary>
    /// Flat points added into score on every UpdateScore.
    /// </summary>
    public float scoreFromTaskSkills;
    public float scoreFromNarrowlyDodge;
    /// <summary>
    /// Multiplier bonus collected from jieli skills. It is held back until OnJieLiOver adds it to
    /// currentScoreMultiplier.
    /// </summary>
    public float SkillScoreMultiplier;
    /// <summary>
    /// Raised by UpdataScoreFromTaskSkill when addType is false.
    /// </summary>
    public float scoreUpPercent = 1f;
    //Magnet Score

    public float magnetScore = 0f;
    public float disMagnetScore = 0f;
    public float differenceScore = 0f;
    /// <summary>
    /// Static copy of the score before the latest UpdateScore.
    /// </summary>
    public static float lastFrameScore = 0;
    /// <summary>
    /// Progress of the current event's mileage task, read in Awake.
    /// </summary>
    public static int lastMileageScore = 0;
    /// <summary>
    /// Best score read in Awake. The new-record notification fires once when the run's score passes
    /// it, unless it is 0.
    /// </summary>
    public static int lastHistoryScore = 0;

    public bool isNewRecordShow = false;

    public int currentGameMode;

    #endregion

    #region Properties

    public float currentGroundLevel
    {
        set { _currentGroundLevel = value; }
        get { return _currentGroundLevel; }
    }

    public float cameraGroundLevel
    {
        set { _cameraGroundLevel = value; }
        get { return _cameraGroundLevel; }
    }

    public float gravity
    {
        set { _gravity = value; }
        get { return _gravity; }
    }

    [HideInInspector]
    public bool isPause = false;

    /// <summary>
    /// Integer view of _coin. Fractions below 1 of the stored value are dropped on read.
    /// </summary>
    public int coin
    {
        set { _coin = value * 1000f; }
        get { return (int)(_coin / 1000f); }
    }

    public float score
    {
        set { _score = value / 100f; }
        get { return _score * 100f; }
    }

    public float currentScoreMultiplier
    {
        set { _currentScoreMultiplier = value * 100f; }
        get { return _currentScoreMultiplier / 100f; }
    }

    /// <summary>
    /// Gate for player input. Update ignores lane, up and down input unless this is true or an
    /// intro is waiting for a specific input.
    /// </summary>
    public bool isControl
    {
        set
        {
            _isControl = value;
        }
        get { return _isControl; }
    }

    public int extraExpInSkills = 0;
    #endregion

    #region NotificationFields

    // Notification Center
    private NotificationCenter pauseCenter;
    private NotificationCenter deleteRoadCenter;

    #endregion

    #region UIReference

    public GameObject summary;

    #endregion

    #region Road Followers
    // These scripts will find the camera and let the camera follow itself
    private GameObject flashGameObject;
    /// <summary>
    /// Two road followers found by name in Init, one for the underwater road and one for the sea
    /// road. Only one is active at a time, and roadFollower points at it.
    /// </summary>
    private RoadFollower underRoadFollower;
    private RoadFollower seaRoadFollower;

    // This points to the current main road follower
    public RoadFollower roadFollower;
    #endregion

    #region Camera manager
    //---------------------------Camara Manager-------------------------//

    public GameObject cameraTarget;                 // the xyz of cameraTarget will affact how the viewmatrix is build
    /// <summary>
    /// When set, the camera target Y scales with the player's height above the waypoint relative to
    /// playerLocalYUponAdjustHeightUp. constraintLerp clears it when a landing finishes.
    /// </summary>
    private bool manualCameraTargetY;               // This indicates if Lerping manually
    private float playerLocalYUponAdjustHeightUp;
    private float cameraTargetHeightSurplusUponAdjustHeightUp;

    #endregion

    #region Left Right Car Simulation Variables

    /// <summary>
    /// Blocks turns through canTurnLeftRight. The auto-turn methods lift it for a single turn.
    /// </summary>
    private bool freezeLeftRight = false;
    #endregion

    #region Swiping fields
    public bool onLeftTwoLanePath = false;

    /// <summary>
    /// Set on touch down and cleared on cancel. A move is a swipe only while this is set.
    /// </summary>
    private bool isSwipe = false;	// if we are swiping right now
    private float fingerStartTime = 0f;			// the time we start touching the screen
    private Vector2 fingerStartPos = Vector2.zero;    // the touching position ^^
    private float fingerDownX = 0f;					// the finger's x value now

    /// <summary>
    /// When not -1, the player's X is replaced by xFingerOffest every frame.
    /// </summary>
    private int touchedFingerInput = -1;
    /// <summary>
    /// X restored when a swipe happens while up/down clamping is active.
    /// </summary>
    private float playerXBackup = 0f;
    private float xFingerOffest = 0f;

    /// <summary>
    /// Startup frame-time sampling: skip dtBeginSample frames, then average the next dtTotalSample
    /// frame times.
    /// </summary>
    private float avgDt = 0f;
    private float dtBeginSample = 200f;
    private float dtBeginSampleCount = 0f;
    private float dtTotalSample = 200f;
    private float dtSampleCount = 0f;
    #endregion

    #region Special Tool designated attributes

    // 藏宝潮汐盒
    private MaterialColorModifier xiaobaoguang,
    xiaobaoguang2;
    private MaterialColorModifier xiaobaoguangCover;
    private GameObject showzhezhaoBaba,
             shouzhezhaobaba2;
    #endregion

    private float screenScale;

    #region UserInput
    /// <summary>
    /// Static flag set by SwimDown when playerDodgeControllOther.canXiaZuan is true.
    /// </summary>
    public static bool isAlreadySwimDown = false;
    /// <summary>
    /// Allows one swipe per touch. It is set when a swipe is recognised and cleared on
    /// TouchPhase.Ended.
    /// </summary>
    private bool userInputDetected;

    /// <summary>
    /// Pitch the music had at start, restored by SetBackMusicToDefaultPitch.
    /// </summary>
    private float backMusicPitch;
    #endregion

    #region Sea Level
    /// <summary>
    /// Found by name in Init. Its first child's Path is the first road used after TransmitToSea.
    /// </summary>
    private GameObject seaRoadStart;

    /// <summary>
    /// Endpoints and timing for startRising. Update interpolates the local position between them
    /// and then hands control back.
    /// </summary>
    private Vector3 playerRisingStart;
    private Vector3 playerRisingEnd;

    private float playerRisingDuration = -1,
              playerRisingTotalTime = -1;
    #endregion

    /// <summary>
    /// Set only by Init. Update does nothing until then.
    /// </summary>
    private bool inited = false;

    /// <summary>
    /// Distance travelled this run, added as dt times road speed. It drives mileage milestones, the
    /// score and the latest distance saved in ActualDie.
    /// </summary>
    private float totalDist = 0, totaldistall = 0;
    #region Top Level and Slope upon top level

    /// <summary>
    /// Each top keeper the player is inside, mapped to gameTimeElapsed at entry. It catches double
    /// entries and feeds CheckTopKeeperIntegrity.
    /// </summary>
    private IDictionary<GameObject, float> topKeeperDict = new Dictionary<GameObject, float>();

    #endregion

    /// <summary>
    /// First child of the scene object named "jieliEffect". It is shown for 2 s by OnJieLi.
    /// </summary>
    private GameObject jieliEffect;

    public bool isInSideBounceBox = false;
    /// <summary>
    /// Camera jump ratios saved in Init and in Superjump. lerpToMiddle tweens the camera back to
    /// them after a superjump lands.
    /// </summary>
    private float jumpCameraTargetHeightRatioBackup,
            jumpCameraHeightRatioBackup;

    /// <summary>
    /// A shield hit in Die consumes this flag instead of killing the player.
    /// </summary>
    public bool inShield = false;

    #region xiang level
    public string xiangLevelName;
    public Path xiangPath;
    /// <summary>
    /// True during the 0.2 s tween into the xiang path. Update skips road following while it is
    /// set.
    /// </summary>
    private bool isSwitchingToXiang = false;
    #endregion

    #region cameraGround
    /// <summary>
    /// Linear tween of cameraGroundLevel run by Update; a duration of -1 means idle.
    /// </summary>
    private float cameraGroundLevelStart,
             cameraGroundLevelEnd,
             cameraGroundLevelTotalTime,
             cameraGroundLevelDuration = -1;

    /// <summary>
    /// Floor height applied to the camera when shouldChangeCameraGround is pending at a jump, and
    /// used as the rebirth height.
    /// </summary>
    public float nextGroundLevel = 0f;
    public bool isInChangeCameraGroundTrigger = false;		// bugfix, because player can swim up before entering trigger, causing imme bounce
    /// <summary>
    /// Pending camera-ground change. SwimUp or Superjump applies it, and lerpToMiddle drops it when
    /// the player lands outside the change trigger.
    /// </summary>
    public bool shouldChangeCameraGround = false;
    public bool shouldChangeCameraGroundOnExitTop = false;

    /// <summary>
    /// Time spent with near-zero vertical velocity. It builds up across frames and is reset only
    /// when the camera-ground check below fires.
    /// </summary>
    private float yFreezeDuration = 0;
    #endregion

    #region LevelManager

    public LevelManager levelManager;
    #endregion

    private bool justSlopeUp = false;
    /// <summary>
    /// Set by slopeUp and cleared by fallOnTop. If a lane move ends while it is still set and no
    /// slope is running, gravity is restored so the player does not hover.
    /// </summary>
    private bool slopeUpBeforeEnterTopkeeper = false;

    #region localY
    /// <summary>
    /// Linear tween of the player's local Y run by Update; a duration of -1 means idle.
    /// </summary>
    private float localYStart,
                 localYEnd,
                 localYDuration = -1,
                 localYTotalTime;
    #endregion

    #region die

    /// <summary>
    /// Y recorded by fallDown. A fall-death rebirth puts the player back at this height.
    /// </summary>
    private float fallFromY = 0;

    #endregion

    #region jieli
    /// <summary>
    /// Scale pulse built in Awake: child 3 grows to 1.2 and returns to 1, 0.12 s each. It is kept
    /// alive so OnJieLi can restart it.
    /// </summary>
    private Sequence jieliSeq;
    #endregion

    public bool hasSwitchedToXiang = false,
       rebirthSwitchingToXiang = false,
       introPause = false;
    /// <summary>
    /// Time since the last coin. After 2 s the coin pitch sequence starts over.
    /// </summary>
    private float lastCoinEatDuration = 0;
    /// <summary>
    /// Set by Superjump. lerpToMiddle clears it and restores the camera ratios.
    /// </summary>
    private bool isSuperjumping = false;
    private Shield shield;

    public GameObject superJumpEffect;

    /// <summary>
    /// While set, Die and SwimDown return at once, and the landing check runs even during fallDie.
    /// lerpToMiddle clears it.
    /// </summary>
    public bool isJumpingByAutoPilot = false;
    /// <summary>
    /// Set when the last top keeper is left. It holds off the camera-ground snap until the player
    /// lands or ends a swim down.
    /// </summary>
    private bool justExitTop;

    /// <summary>
    /// Looping sideways sway of the player's parent during death, killed in RebirthFromDeath.
    /// </summary>
    private Tweener momoTweener;

    /// <summary>
    /// Set by the autoTurn methods and cleared when the lane move finishes. It blocks further turns
    /// meanwhile.
    /// </summary>
    public bool isAutoTurning = false;

    public GameObject lastTopKeeperObject;
    private SpeedManager speedManager;
    public BossSpeedManager bossSpeedManager;
    /// <summary>
    /// Set by reverseLeftRightMovement and cleared when the move or camera move finishes. It stops
    /// repeated same-direction turns during a bounce.
    /// </summary>
    private bool isBouncingFromSide = false;
    private bool isCameraBouncingFromSide = false;
    /// <summary>
    /// Set after a side-wall bounce; any new turn clears it.
    /// </summary>
    public bool shouldNotBounce = false;

    /// <summary>
    /// Advances only while the road is being followed. It is the clock for topKeeperDict entries.
    /// </summary>
    private float gameTimeElapsed = 0f;

    #region SuperJump
    /// <summary>
    /// Armed by ReadyToSuperJump. Update fires the jump once the player's proportion along
    /// superJumpPath reaches superjumpZProportion.
    /// </summary>
    public bool isReadySuperJump = false;
    private float superJumpHeight,
                  superJumpHalfTime;
    private Vector3 superJumpPosition;
    private float superjumpZProportion = 0;
    private Path superJumpPath;
    /// <summary>
    /// How far past the trigger point the player was when the superjump fired. Reset to 0 by
    /// startFixedDt and endFixedDt.
    /// </summary>
    private float superjumpZPropDelta = 0;
    #endregion

    #region 任务系统相关
    public InGameStats inGameStats;
    public FlightStatus flightStatus;

    /// <summary>
    /// Next distance milestone. The sequence is 500, 1000, 1500, 2000, then steps of 1000.
    /// </summary>
    private int nextDistance;

    /// <summary>
    /// Flight stat timers. Both use unscaled Time.deltaTime and report every full second.
    /// </summary>
    private float flighttime;
    private bool isdofly;
    private float starttonow;
    #endregion

    /// <summary>
    /// The ObstacleFlyaway component added in Awake. Die uses it to throw obstacles away while
    /// enlarged.
    /// </summary>
    private ObstacleFlyaway flyaway;
    private bool isBossMod = false, isQTEMod = false,
        isNeedPuaseDodgeStatus = false, isNeedPuseDodgeInFligth = false;

    /// <summary>
    /// Fetched with GetComponent in Init, after Awake has added the component.
    /// </summary>
    private ObstacleFlyaway flyway;
    #region Boss 模式相关

    public bool isGroundTargetlock = false;
    public bool isMidairTargetlock = false;
    public bool isReadyAttack = false;
    /// <summary>
    /// While set, score updates and coin pickups are skipped.
    /// </summary>
    public bool isSuccessMode = false;
    /// <summary>
    /// Cleared for 20 s after boss mode ends, through DealyCreate.
    /// </summary>
    private bool isBossAttackerCanCreate = true;
    #endregion

    #region 超级跳变量 
    /// <summary>
    /// Scene object found in Init. Its collider is turned off once a superjump starts falling and
    /// when it lands.
    /// </summary>
    private GameObject superJumpMagnetTrigger;
    private Tweener jumpCameraTargetHeightRatioTweener;
    private Tweener jumpCameraHeightRatioTweener;
    #endregion

    /// <summary>
    /// Lane handed to AutoTurner.PutOnCorrectLane on rebirth, unless it equals
    /// AutoDlhua.myPosition.newpos.
    /// </summary>
    public int autoTurnerGivenPos = -2;

    private float illegalFlyDuration = -1f;

    #region Properties and Methods
    public Tweener GetMomoTweener()
    {
        return momoTweener;
    }

    private bool canSwimDown = true;
    public bool CanSwimDown()
    {
        return canSwimDown;
    }

    public void SetCanSwimDown(bool _canSwimDown)
    {
        canSwimDown = _canSwimDown;
    }

    public bool GetIsBossMod()
    {
        return isBossMod;
    }

    /// <summary>
    /// Also stops the new-record notification while true. Setting true hides the in-game UI and
    /// refreshes the dodge tween; false brings the UI back.
    /// </summary>
    public void SetIsNeedPuaseDodgeStatus(bool isNeedPuase)
    {
        isNeedPuaseDodgeStatus = isNeedPuase;
        if (isNeedPuase)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_NARROWLY_DODGE_TWEEN_REFRESH);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_UI_OUTOF_SCREEN);
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_UI_INTO_SCREEN);
        }
    }
    /// <summary>
    /// 设置一只角色的斜坡下滑延迟时间
    /// </summary>
    private float slopeDownDelayDuration = -1;


    public bool GetIsNeedPuaseDodgeStatus()
    {
        return isNeedPuaseDodgeStatus;
    }

    /// <summary>
    /// Same UI notifications as SetIsNeedPuaseDodgeStatus, for the in-flight case. TransmitToRoad
    /// clears it.
    /// </summary>
    public void SetISneedPuaseDodgeFligth(bool isneedPuse)
    {
        isNeedPuseDodgeInFligth = isneedPuse;
        if (isneedPuse)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_NARROWLY_DODGE_TWEEN_REFRESH);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_UI_OUTOF_SCREEN);
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_UI_INTO_SCREEN);
        }
    }

    public bool GetISneedPuaseDodgeFligth()
    {
        return isNeedPuseDodgeInFligth;
    }

    /// <summary>
    /// Leaving boss mode starts DealyCreate, which blocks boss attacker creation for 20 s.
    /// </summary>
    public void SetIsBossMod(bool thisIsbossMod)
    {
        isBossMod = thisIsbossMod;
        if (!thisIsbossMod)
        {
            StartCoroutine(DealyCreate());
        }
    }

    public bool GetIsQTEMod()
    {
        return isQTEMod;
    }

    public void SetIsQTEMod(bool isqte)
    {
        isQTEMod = isqte;
    }

    /// <summary>
    /// Waits normalSpeed (20) seconds between the two flag changes.
    /// </summary>
    IEnumerator DealyCreate()
    {
        SetIsBossAttackerCanCreate(false);
        yield return new WaitForSeconds(normalSpeed);
        SetIsBossAttackerCanCreate(true);
    }
    public bool GetBossAttackerCanCreate()
    {
        return isBossAttackerCanCreate;
    }

    public void SetIsBossAttackerCanCreate(bool can)
    {
        isBossAttackerCanCreate = can;
    }

    public ObstacleFlyaway GetFlyAway()
    {
        return flyaway;
    }

    /// <summary>
    /// Clears the singleton so sharedPlayer() does not return a destroyed object.
    /// </summary>
    protected virtual void OnDestroy()
    {
        _sharedPlayer = null;
    }

    /// <summary>
    /// Last milestone reached. With nextDistance 1500 and interval 500 it returns 1000; after the
    /// switch, 3000 - 1000 gives 2000. Before the first milestone it returns 0.
    /// </summary>
    public int GetLastDistance()
    {
        return nextDistance - DISTANCE_INTERVAL;
    }

    public bool isFixedDt()
    {
        return useFixedDt;
    }

    public void startFixedDt()
    {
        useFixedDt = true;

        superjumpZPropDelta = 0;
    }

    public void endFixedDt()
    {
        useFixedDt = false;

        superjumpZPropDelta = 0;
    }

    /// <summary>
    /// Also resets the camera ground level directly, with no tween.
    /// </summary>
    public void setHeightAboveWaypoint(float height)
    {
        heightAboveWaypoint = height;
        cameraGroundLevel = heightAboveWaypoint;
    }

    public float getHeightAboveWaypoint()
    {
        return heightAboveWaypoint;
    }

    public bool IsBouncingFromSide()
    {
        return isBouncingFromSide;
    }

    public bool IsSuperJumping()
    {
        return isSuperjumping;
    }

    /// <summary>
    /// Resets the player to the plain road floor and also clears the static TopKeeper.dict, which
    /// ClearTopLevelCountForTLS leaves alone.
    /// </summary>
    public void ClearTopLevelCount()
    {
        topLevelCount = 0;
        topKeeperDict.Clear();
        TopKeeper.dict.Clear();
        currentGroundLevel = heightAboveWaypoint;
        gravity = normalGravity;
    }
    public int GetTopLevel()
    {
        return topLevelCount;
    }

    /// <summary>
    /// 用于清除大章结尾时候剩余的箱子
    /// </summary>
    public void ClearTopLevelCountForTLS()
    {
        // Same reset as ClearTopLevelCount, except TopKeeper.dict is kept.
        topLevelCount = 0;
        gravity = normalGravity;
        topKeeperDict.Clear();
        currentGroundLevel = heightAboveWaypoint;
    }

    public bool IsAutoTurning()
    {
        return isAutoTurning;
    }

    public bool isFreezeLeftRight()
    {
        return freezeLeftRight;
    }

    public void setFreezeLeftRight(bool value)
    {
        freezeLeftRight = value;
    }

    // 引导判断
    private float introType = -1f,
              lastIntroType = -1f;
    private int lastUserInput = -1;
    private int userInput = -1;


    /// <summary>
    /// Ends an active intro only when this frame's input matches the type it waits for. It then
    /// restores clockScale to 1 over 0.2 s, hides the intro, unpauses and resumes the tool timer.
    /// </summary>
    private void endIntroIfNecessary()
    {
        if (introType >= 0)
        {
            if (userInput == introType)
            {
                lastIntroType = introType;
                introType = -1f;
                HOTween.To(sharedPlayer(), 0.2f, new TweenParms().Prop("clockScale", 1f));
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_HIDE);
                sharedPlayer().introPause = false;
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_TIMER_PLAY);
            }
        }
    }

    public float getLastIntroType()
    {
        return lastIntroType;
    }

    public float getIntroType()
    {
        return introType;
    }

    /// <summary>
    /// While introType is at least 0, Update accepts input even without isControl, but only input
    /// equal to introType.
    /// </summary>
    public void setIntroType(float _type)
    {
        introType = _type;
    }

    /// <summary>
    /// Starts a linear local-Y move from the current Y, advanced by Update. Setting the duration to
    /// 0 is what marks it active.
    /// </summary>
    public void startTweenLocalY(float _localYEnd, float __localYTotalTime)
    {
        localYStart = transform.localPosition.y;
        localYEnd = _localYEnd;
        localYDuration = 0;
        localYTotalTime = __localYTotalTime;
    }

    /// <summary>
    /// Starts a linear cameraGroundLevel move from its current value, advanced by Update. Update
    /// writes the exact end value once t reaches 1.
    /// </summary>
    public void startTweenCameraGroundLevel(float _cameraGroundLevelEnd, float _cameraGroundLevelTotalTime)
    {
        cameraGroundLevelStart = cameraGroundLevel;
        cameraGroundLevelEnd = _cameraGroundLevelEnd;
        cameraGroundLevelDuration = 0;
        cameraGroundLevelTotalTime = _cameraGroundLevelTotalTime;
    }

    public void abortTweenCameraGroundLevel()
    {
        cameraGroundLevelDuration = -1;
    }

    /// <summary>
    /// When this interpolation finishes, Update releases isStop, restores control, shows child 3
    /// and resets the path's particles.
    /// </summary>
    public void startRising(Vector3 _playerRisingStart, Vector3 _playerRisingEnd, float _playerRisingTotalTime)
    {
        playerRisingStart = _playerRisingStart;
        playerRisingEnd = _playerRisingEnd;
        playerRisingDuration = 0;
        playerRisingTotalTime = _playerRisingTotalTime;
    }

    #region LeftRight

    public float PositionX
    {
        set
        {
            transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z);
        }
        get { return transform.localPosition.x; }
    }

    public float CameraPositionX
    {
        set
        {
            cameraTarget.transform.localPosition = new Vector3(value, cameraTarget.transform.localPosition.y, cameraTarget.transform.localPosition.z);
        }
        get { return cameraTarget.transform.localPosition.x; }
    }

    public float CameraPositionY
    {
        set
        {
            cameraTarget.transform.localPosition = new Vector3(cameraTarget.transform.localPosition.x, value, cameraTarget.transform.localPosition.z);
        }
        get { return cameraTarget.transform.localPosition.y; }
    }

    /// <summary>
    /// variables for track start left right movement
    /// </summary>
    public float leftRightDuration = -1;

    private float _leftRightXStart = -1,
         _leftRightXEnd = -1,
         leftRightTotalTime = -1;

    private float leftRightXStart
    {
        set { _leftRightXStart = value; }
        get { return _leftRightXStart; }
    }

    private float leftRightXEnd
    {
        set { _leftRightXEnd = value; }
        get { return _leftRightXEnd; }
    }

    /// <summary>
    /// variables for camera lefright movement
    /// </summary>
    private float camLeftRightDuration = -1;

    private float camLeftRightXStart = -1,
        camLeftRightXEnd = -1,
        camLeftRightTotalTime = -1;


    /// <summary>
    /// Jumps straight to the lane move's target and stops the move.
    /// </summary>
    public void completeLeftRightMovement()
    {
        PositionX = leftRightXEnd;
        leftRightDuration = -1;
    }

    /// <summary>
    /// Bounces a lane move back. Moving right toward X &gt; 0 retargets the centre; moving right
    /// toward X ≤ 0 retargets the left lane, and the reverse holds for moving left. Elapsed time is
    /// mirrored so X carries on from where it is: 0→2.9 over 0.6 s, bounced at 0.2 s (X = 0.967),
    /// becomes 2.9→0 with 0.4 s elapsed, still X = 0.967.
    /// </summary>
    private void reverseLeftRightMovement()
    {
        isBouncingFromSide = true;
        isCameraBouncingFromSide = true;
        Debug.Log("current leftRightXStart " + leftRightXStart + " " + leftRightXEnd);
        float lastLeftRightXStart = leftRightXEnd;


        if (leftRightXEnd > (leftRightXStart))
        {
            if (leftRightXEnd > 0)
            {
                leftRightXEnd = 0;

            }
            else
            {
                leftRightXEnd = WIDTH_LEFT;
            }

        }
        else
        {

            if (leftRightXEnd < 0)
            {
                leftRightXEnd = 0;
            }
            else
            {
                leftRightXEnd = WIDTH_RIGHT;
            }
        }
        leftRightXStart = lastLeftRightXStart;
        leftRightDuration = leftRightTotalTime - leftRightDuration;
    }



    /// <summary>
    /// Starts from the current X, so a move begun mid-transition carries on smoothly from the
    /// present position.
    /// </summary>
    private void startLeftRightMovement(float _leftRightXEnd, float _leftRightTotalTime)
    {
        leftRightXStart = PositionX;
        leftRightXEnd = _leftRightXEnd;
        leftRightTotalTime = _leftRightTotalTime;
        leftRightDuration = 0;
    }

    public void completeCamLeftRightMovement()
    {
        CameraPositionX = camLeftRightXEnd;
        camLeftRightDuration = -1;
    }

    /// <summary>
    /// Camera version of the bounce. The mirror keeps the delay in the count: total 0.6, delay 0.2,
    /// elapsed 0.4 (t = 1/3) becomes 0.6 + 0.2 - 0.2 = 0.6, so t = (0.6 - 0.2)/0.6 = 2/3 from the
    /// far end, the same X.
    /// </summary>
    private void reverseCamLeftRightMovement()
    {

        float lastCamLeftRightXStart = camLeftRightXEnd;

        if (camLeftRightXEnd > (camLeftRightXStart))
        {
            if (camLeftRightXEnd > 0)
            {
                camLeftRightXEnd = 0;

            }
            else
            {
                camLeftRightXEnd = WIDTH_LEFT * cameraLeftRightRatio;
            }
        }
        else
        {

            if (camLeftRightXEnd < 0)
            {
                camLeftRightXEnd = 0;
            }
            else
            {
                camLeftRightXEnd = WIDTH_RIGHT * cameraLeftRightRatio;
            }
        }
        camLeftRightXStart = lastCamLeftRightXStart;
        camLeftRightDuration = camLeftRightTotalTime + cameraLeftRightDelay - (camLeftRightDuration - cameraLeftRightDelay);
    }

    private void startCamLeftRightMovement(float _camLeftRightXEnd, float _camLeftRightTotalTime)
    {
        camLeftRightXStart = CameraPositionX;
        camLeftRightXEnd = _camLeftRightXEnd;
        camLeftRightTotalTime = _camLeftRightTotalTime;
        camLeftRightDuration = 0;
    }

    #endregion

    /// <summary>
    /// Finds the road followers, sea start, effects and triggers by name; those objects must exist.
    /// Road following starts with speed 0 on the underwater follower, with the sea follower
    /// disabled.
    /// </summary>
    public void Init()
    {
        inited = true;
        underRoadFollower = GameObject.Find("RoadFollowerTrigger").GetComponent<RoadFollower>();
        underRoadFollower.transform.localPosition = Vector3.zero;
        seaRoadFollower = GameObject.Find("SeaFollowerTrigger").GetComponent<RoadFollower>();
        seaRoadFollower.transform.localPosition = Vector3.zero;
        seaRoadFollower.gameObject.SetActive(false);
        roadFollower = underRoadFollower;
        roadFollower.speed = 0f;
        seaRoadStart = GameObject.Find("road-sea-start");

        // Base score multiplier from user info. The helper also reports it to the task service and
        // the UI.
        UpdatacurrentScoreMultiplier(ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier(false));
        Camera.main.farClipPlane = roadFollower.followCamera.cameraFarClip;

        jieliEffect = GameObject.Find("jieliEffect").transform.GetChild(0).gameObject;

        cameraGroundLevel = heightAboveWaypoint;

        // Saved so lerpToMiddle can restore them after a superjump.
        jumpCameraTargetHeightRatioBackup = roadFollower.followCamera.jumpCameraTargetHeightRatio;
        jumpCameraHeightRatioBackup = roadFollower.followCamera.jumpCameraHeightRatio;

        if (!RenderSettings.fog)
            RenderSettings.fog = true;

        flightStatus = GetComponent<FlightStatus>();

        flyway = GetComponent<ObstacleFlyaway>();

        superJumpMagnetTrigger = GameObject.Find("SuperjumpMagnetTrigger").gameObject;
    }

    #region Unity Event Functions

    /// <summary>
    /// Sets up the singleton, physics constants, audio sources and helper components. It runs
    /// before Init, which the surrounding game calls later.
    /// </summary>
    void Awake()
    {
        // Temporary step until Update starts writing dt each frame.
        dt = 1.0f / 60.0f;
        isControl = false;
        screenScale = Screen.width / Screen.height / 0.5633803f;

        _sharedPlayer = this;

        playerCollider = gameObject.transform.GetChild(0).gameObject;

        // Player init state
        isStop = false;

        alive = true;
        isDodge = false;
        isNewRecordShow = false;

        DISTANCE_INTERVAL = 500;
        nextDistance = DISTANCE_INTERVAL;
        currentGameMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();

        lastHistoryScore = ServiceFactory.SharedFactory.GetUserInfoService().GetMaxScore(-1);

        // The camera target is the first sibling under the player's parent.
        cameraTarget = transform.parent.GetChild(0).gameObject;

        // The scene placement of the player defines the normal road floor height.
        heightAboveWaypoint = transform.localPosition.y;
        currentGroundLevel = heightAboveWaypoint;

        // Same jump formula as in Superjump. The defaults give gravity -10 and a start velocity of
        // 10.
        normalGravity = -2f * swimUpHeight / (swimUpTime * swimUpTime);
        swimUpVelocityY = -normalGravity * swimUpTime;

        Application.targetFrameRate = 45;

        transform.localPosition = new Vector3(
            transform.localPosition.x,
            currentGroundLevel,
            transform.localPosition.z);

        swimDownCameraTargetYOffset = 0;
        swimDownCameraHeightOffset = 0;

        // Index 0 is the background music and 1 to 56 are effects, in the order the fields are
        // assigned below.
        var auds = sharedPlayer().gameObject.GetComponents<AudioSource>();
        coinAudio = auds[1];
        enlargeAudio = auds[2];
        eatToolAudio = auds[3];
        shieldAudio = auds[4];
        magnetAudio = auds[5];
        dieRushAudio = auds[6];
        obstacleFlyawayAudio = auds[7];
        fallDieAudio = auds[8];
        smallJump = auds[9];
        magnetLoopAudio = auds[10];
        dieRushLoopAudio = auds[11];
        shieldCrushAudio = auds[12];
        superJumpAudio = auds[13];
        obstacleFlyawayBoomAudio = auds[14];
        hitDieAudio = auds[15];
        acceleratorAudio = auds[16];
        jieliAudio = auds[17];
        numberIncreaseAudio = auds[18];
        recordBrokenAudio = auds[19];
        playerCrashAudio = auds[20];
        diamonRevivedAudio = auds[21];
        sharkBiteAudio = auds[22];
        obstacleUpAudio = auds[23];
        obstacleDownAudio = auds[24];
        hitDie1Audio = auds[25];
        playerUpgradeAudio = auds[26];
        goToFlyAudio = auds[27];
        playerGetExpAudio = auds[28];
        fireWorkAudio = auds[29];
        goAudio = auds[30];
        leftRightAudio = auds[31];
        downAudio = auds[32];
        BossWarningAudio = auds[33];
        BossLaughingAudio = auds[34];
        BossBombCreateAudio = auds[35];
        BossHitBombAudio = auds[36];
        BossBombFlyingAudio = auds[37];
        BossBombExplodeAudio = auds[38];
        BossQTECreateAudio = auds[39];
        BossQTEClickAudio = auds[40];
        BossQTEHitBossSuccessAudio = auds[41];
        BossQTECoinCollectAudio = auds[42];
        BossDieAudio = auds[43];
        BossEscapeAudio = auds[44];
        PushMapSuccessAudio = auds[45];
        InGameUIButtonAudio = auds[46];
        InGameGetWaterAudio = auds[47];
        InGameGetDiamondAudio = auds[48];
        NarrowlyDodgeAudio = auds[49];
        QianZijiaAudio = auds[50];
        ChallengeSuccessAudio = auds[51];
        SkillActiveAudio = auds[52];
        DaojishiAudio = auds[53];
        JiasulaAudio = auds[54];
        EventTargetSuccessAudio = auds[55];
        NewRewardAudio = auds[56];

        // A setting of 0 means off. Music off mutes only auds[0]; sound off mutes every other
        // source.
        int isOpenAudioStutas = ServiceFactory.SharedFactory.GetUserInfoService().GetAudioStutas();
        int isOpenMusicStutas = ServiceFactory.SharedFactory.GetUserInfoService().GetMusicStutas();
        if (isOpenMusicStutas == 0)
        {
            auds[0].volume = 0;
        }
        if (isOpenAudioStutas == 0)
        {
            for (int i = 1; i < auds.Length; i++)
            {
                auds[i].volume = 0;
            }
        }
        backMusicPitch = auds[0].pitch;
        backMusicSource = auds[0];

        // Register for pause
        pauseCenter = NotificationCenter.DefaultCenter;
        pauseCenter.AddObserver(this, NotificationConstant.INGAME_PAUSE_GAME);
        pauseCenter.AddObserver(this, NotificationConstant.INGAME_RETURN_GAME);

        // Helper components are created at runtime. Later methods reach several of them through
        // GetComponent on this object.
        speedManager = gameObject.AddComponent<SpeedManager>();
        enlarge = gameObject.AddComponent<Enlarge>();
        gameObject.AddComponent<DoubleCoinManager>();
        shield = gameObject.AddComponent<Shield>();
        gameObject.AddComponent<TunnelSideGameManager>();
        flyaway = gameObject.AddComponent<ObstacleFlyaway>();
        gameObject.AddComponent<MagnetManager>();
        gameObject.AddComponent<ToolParticleActiveManager>();
        levelManager = gameObject.AddComponent<LevelManager>();
        gameObject.AddComponent<SwitchLaneParticleForcer>();
        inGameStats = gameObject.AddComponent<InGameStats>();
        bossSpeedManager = gameObject.AddComponent<BossSpeedManager>();

        GameObject.Find("Tianguang").transform.parent.gameObject.AddComponent<TianguangHeight>();

        // The pulse targets child 3 of the player.
        jieliSeq = new Sequence();
        jieliSeq.autoKillOnComplete = false;
        jieliSeq.Append(
            HOTween.To(
                sharedPlayer().transform.GetChild(3),
                0.12f,
                new TweenParms()
                    .Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f))
            )
        );
        jieliSeq.Append(
            HOTween.To(
                sharedPlayer().transform.GetChild(3),
                0.12f,
                new TweenParms()
                    .Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f))
            )
        );

        gameObject.AddComponent<TailPositionFix>();
        gameObject.AddComponent<PetPositionFix>();
        gameObject.AddComponent<ElfPositionFix>();
        // Reads the progress of task type 3 of the last event still underway.
        int eventTaskId = ServiceFactory.SharedFactory.GetEventLocalService().GetEventTaskIdByEventId(
            ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId(), 3);
        lastMileageScore = ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(eventTaskId);

    }

    /// <summary>
    /// Toggles every child of the main camera except the last one.
    /// </summary>
    void ShowUnderSeaEffect()
    {
        for (int i = 0; i < Camera.main.transform.childCount - 1; i++)
        {
            Camera.main.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    void HideUnderSeaEffect()
    {
        for (int i = 0; i < Camera.main.transform.childCount - 1; i++)
        {
            Camera.main.transform.GetChild(i).gameObject.SetActive(false);
        }
    }


    // Use this for initialization
    void Start()
    {
        // The tool duration is divided by 55 to give the death-rush length used by Update.
        deathRushTotalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DIE_RUSH);
        deathRushTotalTime = deathRushTotalTime / 55;
        speed = normalSpeed;
        leftRightStatus = LeftRightStatus.MIDDLE;
        whale = GameObject.Find("Player/Whale");
        skipScript = gameObject.GetComponent<Skip>();
        if (whale != null)
            whale.SetActive(false);

        ShowUnderSeaEffect();
    }

    /// <summary>
    /// Counts stat "6", shows the effect and pulses the model unless enlarging. The score
    /// multiplier rises 2 s later in OnJieLiOver.
    /// </summary>
    public void OnJieLi()
    {
        inGameStats.UpdateStats("6", 1);
        jieliEffect.SetActive(true);
        jieliEffect.ResetAllParticles();
        if (!enlarge.isEnlarging())
        {
            jieliSeq.Restart();
        }
        StartCoroutine(OnJieLiOver());
    }

    /// <summary>
    /// Applies held skill multiplier and then the team delta: multiplier 2.0 with
    /// SkillScoreMultiplier 0.3 becomes 2.0 + 0.3 + 0.5 = 2.8.
    /// </summary>
    private IEnumerator OnJieLiOver()
    {
        yield return new WaitForSeconds(2);
        jieliEffect.SetActive(false);
        if (SkillScoreMultiplier != 0)
        {
            currentScoreMultiplier += SkillScoreMultiplier;
            SkillScoreMultiplier = 0;
        }
        currentScoreMultiplier += TEAM_SCORE_MULTIPLIER_DELTA;
        UpdatacurrentScoreMultiplier(currentScoreMultiplier);
    }

    /// <summary>
    /// True when the player counts as on a top keeper, sits above the road floor, yet has no
    /// gravity, so it hovers with nothing pulling it down.
    /// </summary>
    public bool IsIllegalFlying()
    {
        if (topLevelCount > 0 && transform.localPosition.y > heightAboveWaypoint && Mathf.Abs(gravity) < 0.001)
        {
            return true;
        }
        return false;
    }

    public void SetBackMusicToBossPitch()
    {
        backMusicSource.pitch = 1.2f;
    }

    public void SetBackMusicToDefaultPitch()
    {
        backMusicSource.pitch = backMusicPitch;
    }

    /// <summary>
    /// Drops all top keeper state and returns the player to the road floor with normal gravity, so
    /// it falls back down.
    /// </summary>
    public void StopIllegalFlying()
    {
        //在Boss空中位置上升跳的时候  滑动就会复位
        topLevelCount = 0;
        topKeeperDict.Clear();
        gravity = normalGravity;
        currentGroundLevel = heightAboveWaypoint;
    }

    // Update is called once per frame
    void Update()
    {
        if (!inited)
        {
            return;
        }

        // Startup sampling: after 200 frames, the next 200 frame times are averaged and dt =
        // 0.02²/avg; an average of 0.025 gives 0.016.
        if (!dtFixed)
        {
            if (dtBeginSampleCount < dtBeginSample)
            {
                dtBeginSampleCount++;
            }
            else
            {
                dt = Time.deltaTime;
            }
        }
        if (dtBeginSampleCount >= dtBeginSample && !dtFixed && dtSampleCount < dtTotalSample)
        {
            dtSampleCount++;
            avgDt += Time.deltaTime;
            if (dtSampleCount == dtTotalSample)
            {
                avgDt /= dtSampleCount;
                float baseDt = 0.02f;
                dt = baseDt * baseDt / avgDt;
                dtFixed = true;
            }
        }

        // Frame time is capped at 0.03 s so one long frame cannot push timed motions or physics
        // far, then scaled by clockScale.
        float playerDt = Time.deltaTime;
        if (playerDt > 0.03f)
        {
            playerDt = 0.03f;
        }
        dt = playerDt * clockScale;

        // The landing lerp runs before the alive/pause check, so it completes even while paused,
        // dead or crashed.
        if (constraintTime >= 0.0f && !isSlopingUp)
        {
            constraintLerp();
        }

        if (!alive || isPause || crashDie)
            return;

        inGameTime += dt;

        // Road following and the superjump trigger run only when not switching to xiang, not in
        // intro pause, and while the camera follows.
        if (!isSwitchingToXiang && !introPause && roadFollower.followCamera.shouldFollowCamera)
        {
            roadFollower.UpdatePosition();
            if (isReadySuperJump)
            {
                // Proportions run 0 to 1 along each path. A jump of more than 0.8 from the trigger
                // point means a path boundary lies between them. Example: trigger 0.95 on a path
                // that is neither current nor next, player now at 0.05, so 0.05 + 1 ≥ 0.95 fires
                // with overshoot 0.1.
                float curProportion = roadFollower.getCurrentProportion() - superjumpZPropDelta;
                bool shouldSuperJump = false;

                if (Mathf.Abs(curProportion - superjumpZProportion) > 0.8)
                {
                    if (superJumpPath == roadFollower.GetNextPathScript() && curProportion >= superjumpZProportion + 1)
                    {
                        shouldSuperJump = true;
                        superjumpZPropDelta = curProportion - (superjumpZProportion + 1);
                    }
                    else if (superJumpPath != roadFollower.GetNextPathScript() && superJumpPath != roadFollower.pathScript && curProportion + 1 >= superjumpZProportion)
                    {
                        shouldSuperJump = true;
                        superjumpZPropDelta = (curProportion + 1) - superjumpZProportion;
                    }
                }
                else if (curProportion >= superjumpZProportion && roadFollower.pathScript == superJumpPath)
                {
                    superjumpZPropDelta = curProportion - superjumpZProportion;
                    shouldSuperJump = true;
                }

                if (shouldSuperJump)
                {
                    // Control is restored and any pending fall death is cancelled before the jump.
                    isControl = true;
                    fallDie = false;
                    Superjump(superJumpHeight, superJumpHalfTime);
                    isReadySuperJump = false;
                }
            }
            gameTimeElapsed += dt;
        }

        if (slopeDownDelayDuration >= 0)
        {
            slopeDownDelayDuration += dt;
            if (slopeDownDelayDuration > 0.2f)
            {
                StartActualSlopeDown();
            }
        }

        // Linear cameraGroundLevel tween. At t ≥ 1 it writes the exact end value and goes idle.
        if (cameraGroundLevelDuration >= 0)
        {
            cameraGroundLevelDuration += dt;
            float t = cameraGroundLevelDuration / cameraGroundLevelTotalTime;
            cameraGroundLevel = cameraGroundLevelStart + (cameraGroundLevelEnd - cameraGroundLevelStart) * t;

            if (t >= 1)
            {
                cameraGroundLevel = cameraGroundLevelEnd;
                cameraGroundLevelDuration = -1;
            }
        }

        if (localYDuration >= 0)
        {
            localYDuration += dt;
            float t = localYDuration / localYTotalTime;
            // Linear local-Y tween, finished the same way. The landing check further down can
            // cancel it.
            transform.localPosition = new Vector3(
                        transform.localPosition.x,

                        localYStart + (localYEnd - localYStart) * t,
                        transform.localPosition.z
                    );
            if (t >= 1)
            {
                transform.localPosition = new Vector3(
                            transform.localPosition.x,
                            localYEnd,
                            transform.localPosition.z);
                localYDuration = -1;
            }

        }

        // Rising interpolates the full local position, not just Y.
        if (playerRisingDuration >= 0)
        {
            playerRisingDuration += dt;
            float t = playerRisingDuration / playerRisingTotalTime;
            transform.localPosition = Vector3.Lerp(playerRisingStart, playerRisingEnd, t);
            Debug.Log("flight rising t " + t);

            if (t >= 1)
            {
                transform.localPosition = playerRisingEnd;
                playerRisingDuration = -1;
                isStop = false;
                isControl = true;

                transform.GetChild(3).gameObject.SetActive(true);
                Debug.LogError("name " + roadFollower.pathScript.transform.parent.GetChild(5).GetChild(0).gameObject.name);
                roadFollower.pathScript.transform.parent.GetChild(5).GetChild(0).gameObject.ResetAllParticles();

            }

        }

        // Linear lane move. The branches after it decide what the end of a lane change does to a
        // running slope.
        if (leftRightDuration >= 0)
        {
            leftRightDuration += dt;
            float t = leftRightDuration / leftRightTotalTime;

            PositionX = leftRightXStart + (leftRightXEnd - leftRightXStart) * t;

            if (t >= 1f)
            {
                PositionX = leftRightXEnd;
                leftRightDuration = -1;
                if (isSlopingUp && !isBouncingFromSide && shouldFallUponLeftRightTurn)
                {
                }
                else if (isSlopingDown && !isBouncingFromSide && shouldFallUponLeftRightTurn)
                {
                    // A lane change finishing during a slope down, not caused by a bounce, ends
                    // the slope and takes its floor.
                    slopeDownOver();
                }
                else if (!isSlopingUp && slopeUpBeforeEnterTopkeeper)
                {
                    Debug.Log("switch to side at the same time before entering top box");
                    gravity = normalGravity;
                }
                // lastLeftRightStatus catches up only when a move completes, so a bounce mid-move
                // can return to the lane the move started from.
                lastLeftRightStatus = leftRightStatus;
                isAutoTurning = false;
                isBouncingFromSide = false;
            }
        }

        // The camera lags the player by cameraLeftRightDelay before it interpolates.
        if (camLeftRightDuration >= 0)
        {
            camLeftRightDuration += dt;
            if (camLeftRightDuration > cameraLeftRightDelay)
            {
                float t = (camLeftRightDuration - cameraLeftRightDelay) / camLeftRightTotalTime;
                CameraPositionX = camLeftRightXStart + (camLeftRightXEnd - camLeftRightXStart) * t;
                if (t >= 1.0f)
                {
                    CameraPositionX = camLeftRightXEnd;
                    camLeftRightDuration = -1;
                    isCameraBouncingFromSide = false;
                }
            }
        }

        // swim down animation
        if (swimDownDuration >= 0)
        {
            swimDownDuration += dt;

            if (swimDownDuration > swimDownTotalTime)
            {
                EndSwimDown();
            }
        }

        // When the rush ends, speed and particles go back to normal and a blinking flashTotalTime
        // invincibility follows. invincibleBuff is cleared first, and InvincibleStart sets it
        // again with the new length.
        if (deathRushDuration >= 0)
        {
            deathRushDuration += dt;
            if (deathRushDuration >= deathRushTotalTime)
            {
                transform.GetComponent<SpeedManager>().OnDieRushEnd();
                transform.GetComponent<ToolParticleActiveManager>().RecycleRushParticle();
                dieRushLoopAudio.Stop();
                deathRushDuration = -1;
                invincibleBuff = false;
                InvincibleStart(flashTotalTime);
            }
        }

        lastCoinEatDuration += dt;
        // Counts time at the top coin pitch. UpdateCoin restarts the pitch sequence after 0.15 s.
        if (topCoinPitchDuraiton >= 0)
        {
            topCoinPitchDuraiton += dt;
        }

        // Score is not updated while an intro waits for input.
        if (introType == -1 && alive && roadFollower.followCamera.shouldFollowCamera && !isSuccessMode)
        {
            UpdateScore();
        }

        // Fires once per run, in normal mode only, when a previous best exists and the dodge pause
        // is off.
        if (currentGameMode == GameModeService.NORMAL_MODE && lastHistoryScore != 0 && isNewRecordShow == false && score > lastHistoryScore && !isNeedPuaseDodgeStatus)
        {
            isNewRecordShow = true;
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_NEW_RECORD_SHOW);
        }


        // Input codes: 0 left, 1 right, 2 up, 3 down, -1 none. They are compared with
        // LeftRightStatus.LEFT and RIGHT cast to int, so those enum values must be 0 and 1.
        userInput = -1;

        // swipe detection

        bool returnFromSwipe = false;
        if (Input.touchCount > 0)
        {
            // Only the first touch is read.
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    isSwipe = true;
                    fingerStartTime = Time.time;
                    fingerStartPos = touch.position;

                    // Taps not over a UI item post a left or right click notification by screen
                    // half, and only while the player has control.
                    tk2dUIItem tempItem = tk2dUIManager.Instance.RaycastForUIItem(Input.mousePosition);
                    Debug.Log("bbbbbbbbbbbbbb");

                    if (tempItem == null)
                    {
                        Debug.Log("aaaaaaaaaaaaaaaaaaaaaa");

                        if (touch.position.x >= Screen.width / 2 && isControl == true)
                        {
                            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.TOUCH_CLICK_RIGHT);
                        }
                        else if (touch.position.x < Screen.width / 2 && isControl == true)
                        {
                            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.TOUCH_CLICK_LEFT);
                        }
                    }
                    break;
                case TouchPhase.Canceled:
                    Debug.Log("touch cancled");
                    isSwipe = false;
                    break;
                case TouchPhase.Moved:
                    // Direction comes from the larger axis of the move. A move of (30, -5) pixels
                    // within maxSwipeTime gives right (1); a move mostly upward in screen
                    // coordinates gives 2.
                    if (!userInputDetected)
                    {
                        float touchTimeDiff = Time.time - fingerStartTime;
                        float touchDistance = (touch.position - fingerStartPos).magnitude;
                        if ((isSwipe) && (touchTimeDiff < maxSwipeTime) && (touchDistance > minSwipeDist) && (!downFactorSwitch) && (!upFactorSwitch))
                        {
                            Vector2 dir = touch.position - fingerStartPos;
                            if (Mathf.Abs(dir.y) < Mathf.Abs(dir.x))
                            {
                                userInput = dir.x < 0 ? 0 : 1;
                            }
                            else
                            {
                                userInput = dir.y > 0 ? 2 : 3;
                            }
                            // this has to be taken care of, otherwise double dipping will occur
                            userInputDetected = true;
                        }
                        else if (upFactorSwitch || downFactorSwitch)
                        {
                            // Quick fix for unity delay problem
                            touchedFingerInput = -1;
                            // A swipe while clamping is active is dropped, and X is restored from
                            // playerXBackup.
                            returnFromSwipe = true;
                            transform.localPosition = new Vector3(
                            playerXBackup,
                            transform.localPosition.y,
                            transform.localPosition.z);
                        }
                    }
                    break;
                case TouchPhase.Ended:
                    // reset swipe info
                    userInputDetected = false;
                    break;
            }
        }

        // Arrow keys are checked after touch, so a key pressed in the same frame overrides the
        // swipe code.
        if (Input.GetKeyDown("left"))
        {
            userInput = 0;
        }
        else if (Input.GetKeyDown("right"))
        {
            userInput = 1;
        }
        else if (Input.GetKeyDown("up"))
        {
            userInput = 2;
        }
        else if (Input.GetKeyDown("down"))
        {
            userInput = 3;
        }

        if ((userInput == (int)LeftRightStatus.LEFT) ||
            (userInput == (int)LeftRightStatus.RIGHT))
        {
            // When a left/right input arrives while no lane move is running, the current lane is
            // saved as the bounce-back lane.
            if (leftRightDuration < 0)
            {
                lastLeftRightStatus = leftRightStatus;
            }
        }

        // With a xiang path pending, an input toward the side the player already holds (or any
        // such input while lanes are frozen) marks hasSwitchedToXiang. Update then returns,
        // skipping physics and camera for that frame; the left case counts only before the switch
        // is marked.
        if (xiangPath != null)
        {
            if (isControl || introType >= 0)
            {
                if (userInput == introType || introType == -1)
                {
                    // 转向胭脂
                    if ((!hasSwitchedToXiang && userInput == 0 &&
                            (freezeLeftRight || leftRightStatus == LeftRightStatus.LEFT)) ||
                        (userInput == 1 &&
                            (freezeLeftRight || leftRightStatus == LeftRightStatus.RIGHT)))
                    {
                        Debug.Log("set hasSwitchedToXiang to true");
                        endIntroIfNecessary();
                        hasSwitchedToXiang = true;
                        return;
                    }
                    if (hasSwitchedToXiang)
                    {
                        if ((introType == 0 && leftRightStatus == LeftRightStatus.LEFT) ||
                            (introType == 1 && leftRightStatus == LeftRightStatus.RIGHT))
                        {
                            endIntroIfNecessary();
                        }
                    }

                }
            }
        }

        // From the middle either side is allowed. From a side only the move back to the middle is.
        // Each accepted move also ends a matching intro.
        if (leftRightStatus == LeftRightStatus.MIDDLE)
        {
            if (isControl || introType >= 0)
            {
                if (userInput == 0)
                {
                    if (userInput == introType || introType == -1)
                    {
                        turnLeft();
                        endIntroIfNecessary();

                    }


                }
                else if (userInput == 1)
                {

                    if (userInput == introType || introType == -1)
                    {
                        turnRight();
                        endIntroIfNecessary();

                    }
                }
            }


        }
        else if (leftRightStatus == LeftRightStatus.LEFT)
        {
            if (isControl || introType >= 0)
            {
                if (userInput == 1)
                {
                    if (userInput == introType || introType == -1)
                    {
                        turnMiddle();

                        endIntroIfNecessary();

                        // Moving from left to middle posts the switch-right notification here,
                        // because turnMiddle posts none of its own.
                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
                    }

                }

            }
        }
        else if (leftRightStatus == LeftRightStatus.RIGHT)
        {
            if (isControl || introType >= 0)
            {
                if (userInput == 0)
                {
                    if (userInput == introType || introType == -1)
                    {
                        turnMiddle();

                        endIntroIfNecessary();

                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);

                    }


                }

            }
        }

        // Swim down needs control, no flight, no slope and down input. In boss mode with a ground
        // lock, down becomes an attack that takes control away.
        if (!downFactorSwitch)
        {
            if (isControl || introType >= 0)
            {
                if (!isFlight)
                {
                    if (userInput == 3)
                    {
                        if (!isSlopingUp && !isSlopingDown)
                        {
                            if (userInput == introType || introType == -1)
                            {
                                if (isGroundTargetlock && isBossMod)
                                {
                                    endIntroIfNecessary();
                                    isReadyAttack = true;
                                    bossSpeedManager.OnAttack();
                                    isControl = false;
                                }
                                else
                                {
                                    SwimDown();
                                    endIntroIfNecessary();
                                }
                            }
                        }
                    }
                }
            }
        }
        // Swimming up is allowed only near the floor or during the landing lerp (isInMiddleLayer),
        // or in an intro pause.
        bool canSwimUp = isInMiddleLayer() || introPause;
        bool swimUpHandled = false;

        if (!upFactorSwitch && canSwimUp)
        {
            if (isControl || introType >= 0)
            {
                if (!isFlight)
                {
                    swimUpHandled = true;
                    if (userInput == 2)
                    {
                        if (userInput == introType || introType == -1)
                        {
                            // can cancel swimdown
                            if (swimDownDuration != -1)
                            {
                                EndSwimDown();
                            }
                            // With a target lock in boss mode, up becomes an attack with 2 s of
                            // invincibility and no blink, instead of a jump.
                            bool bossAttack = false;
                            if (isGroundTargetlock || isMidairTargetlock)
                            {
                                if (isBossMod)
                                {
                                    endIntroIfNecessary();
                                    isControl = false;
                                    InvincibleStart(2f, false);
                                    isReadyAttack = true;
                                    bossSpeedManager.OnAttack();
                                    bossAttack = true;
                                }
                            }
                            if (!bossAttack)
                            {
                                SwimUp();
                                endIntroIfNecessary();
                            }
                        }
                    }
                }
            }
        }

        // Second path for up input: when not near the floor but swimming down, the dive is
        // cancelled and the player jumps.
        if (!swimUpHandled && (!upFactorSwitch) && (userInput == 2))
        {
            // can cancel swimdown
            if (swimDownDuration != -1)
            {
                if (isControl || introType >= 0)
                {
                    EndSwimDown();
                    SwimUp();
                }
            }
        }

        if (userInput != -1)
        {
            lastUserInput = userInput;
        }
        // During an intro pause with no input, the frame stops before physics, so the player holds
        // still until the requested swipe.
        if (userInput == -1 && introPause)
        {
            return;
        }



        float tmp_dt;
        if (useFixedDt)
        {
            tmp_dt = fixedDt;
        }
        else
        {
            tmp_dt = dt;
        }

        // Velocity is updated before position, and the position step below uses the new velocity.
        velocityY += gravity * tmp_dt;


        // The magnet trigger is switched off once a superjump starts falling.
        if (isSuperjumping && velocityY < 0)
        {
            superJumpMagnetTrigger.collider.enabled = false;
        }

        float magnetPositionX = transform.localPosition.x;

        if (touchedFingerInput != -1)
        {
            magnetPositionX = xFingerOffest;
        }

        // While sloping, Y changes at road speed times slopingVelocityYRatio and velocityY is
        // ignored. QTE mode skips the position write entirely.
        slopingVelocityY = roadFollower.speed * slopingVelocityYRatio;
        if (!GetIsQTEMod())
        {
            transform.localPosition = new Vector3(magnetPositionX, transform.localPosition.y + (isSlopingUp || isSlopingDown ? slopingVelocityY * tmp_dt : velocityY * tmp_dt), transform.localPosition.z);
        }

        #region checking top

        if (isSlopingUp)
        {
            // A slope up ends once Y is within the margin of the top floor or past it. The floor
            // becomes the top, and a short lerp settles the player exactly on it.
            if (Mathf.Abs(transform.localPosition.y - topFloorLevelY) < middleLayerLerpMargin || transform.localPosition.y - topFloorLevelY >= middleLayerLerpMargin)
            {
                isSlopingUp = false;
                currentGroundLevel = topFloorLevelY;
                lerpToMiddle();
            }
        }

        if (isSlopingDown)
        {
            // Same end test for a slope down, mirrored for movement downward.
            if (Mathf.Abs(transform.localPosition.y - topFloorLevelY) < middleLayerLerpMargin || topFloorLevelY - transform.localPosition.y >= middleLayerLerpMargin)
            {
                isSlopingDown = false;
                currentGroundLevel = topFloorLevelY;
                lerpToMiddle();
            }
        }

        #endregion

        // Example: player at Y 2 with camera ground at 8 gives -6, clamped to -5 unless falling to
        // death or flying, which keeps the camera from following a deep drop.
        float offsetFromCameraGround = transform.localPosition.y - cameraGroundLevel;

        if (offsetFromCameraGround < minCamHeightOffset &&
            !fallDie && !isFlight)
        {
            offsetFromCameraGround = minCamHeightOffset;
        }

        // camera lerp
        if (roadFollower.followCamera != null)
        {
            float tempTargetY = -9999;
            if (manualCameraTargetY)
            {
                Debug.Log("manual mode !!!!!!!!!!!!!!!!! " + cameraTargetHeightSurplusUponAdjustHeightUp + " " + (transform.localPosition.y - heightAboveWaypoint) / (playerLocalYUponAdjustHeightUp - heightAboveWaypoint));
                // Manual mode scales the extra height linearly: at the saved Y the target sits
                // cameraTargetHeightSurplusUponAdjustHeightUp above the base height, and at the
                // road floor the surplus is 0.
                tempTargetY = heightAboveWaypoint + roadFollower.followCamera.cameraBaseHeight + cameraTargetHeightSurplusUponAdjustHeightUp * (transform.localPosition.y - heightAboveWaypoint) / (playerLocalYUponAdjustHeightUp - heightAboveWaypoint);
            }
            else
            {
                // This reduces to cameraGroundLevel + base + offset × jumpCameraTargetHeightRatio
                // when unclamped. With ratio 0.8, a 5-unit jump lifts the target by 4.
                tempTargetY = transform.localPosition.y + roadFollower.followCamera.cameraBaseHeight - offsetFromCameraGround * (1 - roadFollower.followCamera.jumpCameraTargetHeightRatio);
            }

            tempTargetY += swimDownCameraTargetYOffset;

            cameraTarget.transform.localPosition = new Vector3(
                cameraTarget.transform.localPosition.x,
                tempTargetY,
                transform.localPosition.z + roadFollower.followCamera.cameraBaseFront
                );
            // Camera height changes by offset × (heightRatio - targetRatio). Superjump sets both
            // to 0.8, so the height stays put during it.
            roadFollower.followCamera.height = roadFollower.followCamera.heightBackUp
                - offsetFromCameraGround * roadFollower.followCamera.jumpCameraTargetHeightRatio
                + offsetFromCameraGround * roadFollower.followCamera.jumpCameraHeightRatio;

            roadFollower.followCamera.height += swimDownCameraHeightOffset;
        }
        else
        {
            Debug.Log("road follower follow camera is NULL");
        }

        // A local-Y tween is cancelled if the player has dropped more than the margin below the
        // floor, unless falling to death.
        if (localYDuration >= 0)
        {
            if (transform.localPosition.y < currentGroundLevel - middleLayerLerpMargin)
            {
                if (!fallDie)
                    localYDuration = -1;
            }
        }

        // Landing: below the floor while not descending a slope, not already lerping and not
        // rising starts the lerp. A fall death skips it so the player keeps falling, except during
        // an autopilot jump.
        if ((!isSlopingDown) && (constraintTime < 0))
        {
            if (transform.localPosition.y < currentGroundLevel)
            {
                if (!fallDie || isJumpingByAutoPilot)
                {
                    if (velocityY <= 0)
                    {
                        lerpToMiddle();
                    }
                }

            }
        }

        if ((transform.localPosition.y >= HEIGHT_UP) && upFactorSwitch)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, HEIGHT_UP, transform.localPosition.z);
        }

        if ((transform.localPosition.y <= HEIGHT_DOWN) && downFactorSwitch)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, HEIGHT_DOWN, transform.localPosition.z);
        }

        #region Buff
        // Ordinary invincibility ends on time, but not during a death rush; the rush end handles
        // that case itself.
        if (invincibleBuff)
        {
            invinciblePassedTime += dt;
            if (invinciblePassedTime >= invincibleTotalTime && deathRushDuration < 0)
            {
                EndInviceble();
            }
        }

        if (skipReady)
        {
            skipScript.UpdateSkip();
        }
        #endregion

        // extra part do extra scoring
        if (clockScale > 0 &&
            !isSuccessMode &&
            roadFollower.followCamera.shouldFollowCamera && !sharedPlayer().introPause)
        {

            // Distance for this frame is the scaled step times road speed. At speed 20 and dt 0.02
            // that is 0.4 units.
            float distIncrementInSeconds = dt * roadFollower.speed;
            totalDist += distIncrementInSeconds;

            if (!isFlight)
            {
                inGameStats.UpdateStats(TaskService.TARGET_TYPE_GAME_METERS, distIncrementInSeconds);
            }
            if (isFlight)
            {
                isdofly = true;
                flighttime += Time.deltaTime;
                if (flighttime > 1f)
                {
                    inGameStats.UpdateStats(TaskService.TARGET_TYPE_TIME, 1);
                    flighttime = 0;
                }
                inGameStats.UpdateStats(TaskService.TARGET_TYPE_GAME_METERS, distIncrementInSeconds);
            }
            else if (isdofly)
            {
                flighttime = 0;
                isdofly = false;
                // Leaving flight resets one-time condition tasks in the task service.
                ServiceFactory.SharedFactory.GetTaskService().ResetOneTimeConditionTask();
            }

            starttonow += Time.deltaTime;
            if (starttonow > 1f)
            {
                inGameStats.UpdateStats(TaskService.TARGET_TYPE_TIME, starttonow);
                starttonow = 0;
            }

            // At most one milestone is posted per frame. At 2000 the interval grows, so the next
            // target after 2000 is 3000.
            if (totalDist >= nextDistance)
            {
                Hashtable replacementTable = new Hashtable();
                replacementTable.Add(MileageLabelControl.REFRESH_NEW_DISTANCE_TIMES_KEY, nextDistance);
                if (nextDistance >= 2000)
                {
                    DISTANCE_INTERVAL = 1000;
                }
                nextDistance = nextDistance + DISTANCE_INTERVAL;
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_NEW_DISTANCE_REACHED, replacementTable);
            }

        }

        if (justReturnedToRoad)
        {
            justReturnedFrameCount++;
            if (justReturnedFrameCount > 4)
            {
                justReturnedToRoad = false;
            }
        }

        #region 下落时候的toplevel消除
        // After at least 0.05 s of accumulated still time, with no camera tween running, not just
        // off a top and not flying, the camera ground is tweened to the player's floor over 0.2 s.
        // If the player sits at or past the lower bound, the camera ground is first snapped to Y +
        // 5.
        if (Mathf.Abs(velocityY) < 0.001)
        {
            yFreezeDuration += dt;
        }


        if (yFreezeDuration > 0.05f && cameraGroundLevelDuration < 0 && !justExitTop && !isFlight)
        {
            yFreezeDuration = 0;
            if (Mathf.Abs(currentGroundLevel - cameraGroundLevel) > 0.001)
            {
                if (offsetFromCameraGround <= minCamHeightOffset)
                {
                    cameraGroundLevel = transform.localPosition.y - minCamHeightOffset;
                }
                startTweenCameraGroundLevel(currentGroundLevel, 0.2f);
            }
        }
        #endregion

        // A fall death becomes a real death once local Y drops below -6 while the camera still
        // follows. The model (child 3) is hidden first.
        if (fallDie)
        {
            if (transform.localPosition.y < -6 && roadFollower.followCamera.shouldFollowCamera)
            {
                transform.GetChild(3).gameObject.SetActive(false);
                Die(null, false);
            }
        }
    }
    #endregion

    #region Other Methods

    #region Invincibility

    // Invincibility for skills
    public void EndInviceble()
    {
        invincibleBuff = false;
        invinciblePassedTime = 0;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_END_BLINK);
    }

    public bool isInvincible()
    {
        return invincibleBuff;
    }
    #endregion

    /// <summary>
    /// player falls down
    /// </summary>
    public void fallDown(float fromY)
    {
        Debug.Log("fall down");

        if (invincibleBuff)
        {
            return;
        }

        fallFromY = fromY;

        if (gravity == 0)
        {
            Debug.Log("fall down gravity " + transform.position);
            velocityY = 0;
            gravity = 2.5f * normalGravity * (1 + (roadFollower.speed - 25) / 25);
        }

        // While enlarged the player keeps control during the fall.
        if (!enlargeInvincible)
        {
            isControl = false;

        }


        fallDie = true;
    }

    public void ResetInGameTime()
    {
        inGameTime = 0f;
    }

    /// <summary>
    /// Starts a 0.1 s lerp from the current Y to currentGroundLevel with gravity and velocity
    /// zeroed, which is the landing. Ignored while flying.
    /// </summary>
    private void lerpToMiddle()
    {
        if (isFlight)
        {
            return;
        }
        float middleLane = currentGroundLevel;
        constraintLerpStartY = transform.localPosition.y;
        float distDiff = Mathf.Abs(middleLane - transform.localPosition.y);
        constraintTime = 0.1f;

        gravity = 0;
        velocityY = 0;

        #region 恢复按下超级跳之后的镜头状态
        // A superjump landing tweens the camera ratios back to their saved values over 0.6 s and
        // ends the superjump.
        if (isSuperjumping && !isReadySuperJump)
        {
            jumpCameraTargetHeightRatioTweener = HOTween.To(roadFollower.followCamera, 0.6f,
                                                       new TweenParms().Prop("jumpCameraTargetHeightRatio", jumpCameraTargetHeightRatioBackup)
                                                      );
            jumpCameraHeightRatioTweener = HOTween.To(roadFollower.followCamera, 0.6f,
                                                      new TweenParms().Prop("jumpCameraHeightRatio", jumpCameraHeightRatioBackup)
                                                     );

            isSuperjumping = false;
            superJumpMagnetTrigger.collider.enabled = false;

        }
        #endregion
        isJumpingByAutoPilot = false;
        justExitTop = false;

        if (!isInChangeCameraGroundTrigger)
        {
            if (shouldChangeCameraGround)
            {
                shouldChangeCameraGround = false;
            }
        }
    }

    /// <summary>
    /// Ignored while sloping up. Cancels any landing lerp and launches with swimUpVelocityY under
    /// normal gravity, applying a pending camera-ground change over 0.2 s.
    /// </summary>
    public void SwimUp()
    {
        if (isSlopingUp)
        {
            return;
        }

        constraintTime = -1f;
        smallJump.Play();
        gravity = normalGravity;
        velocityY = swimUpVelocityY;


        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMUP);

        if (shouldChangeCameraGround)
        {
            shouldChangeCameraGround = false;
            startTweenCameraGroundLevel(nextGroundLevel, 0.2f);
        }
        sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_JUMP, 1);
    }

    /// <summary>
    /// Only stores the jump. Update fires it once the player reaches the trigger proportion on the
    /// given path.
    /// </summary>
    public void ReadyToSuperJump(float mySuperJumpHeight, float mySuperJumpTime, Vector3 myPointPosition
        , float mySuperjumpZProportion, Path mySuperjumpPath)
    {
        superJumpHeight = mySuperJumpHeight;
        superJumpHalfTime = mySuperJumpTime;
        superJumpPosition = myPointPosition;
        superjumpZProportion = mySuperjumpZProportion;
        superJumpPath = mySuperjumpPath;

        isReadySuperJump = true;
    }

    /// <summary>
    /// Ends any swim down, then launches so the apex is mySuperJumpHeight after mySuperJumpTime:
    /// height 10 and time 1 give gravity -20 and velocity 20. Gravity above 0 is logged as an
    /// error.
    /// </summary>
    public void Superjump(float mySuperJumpHeight, float mySuperJumpTime)
    {
        if (swimDownDuration >= 0)
        {
            this.EndSwimDown();
            Debug.Log("end swimdown " + swimDownDuration);
        }
        Debug.Log("superjump height " + mySuperJumpHeight + "          time " + mySuperJumpTime + " " + transform.localPosition.y);
        float mySuperjumpGravity = -2 * mySuperJumpHeight / (mySuperJumpTime * mySuperJumpTime);
        float mySuperjumpVelocity = -mySuperjumpGravity * mySuperJumpTime;
        gravity = mySuperjumpGravity;
        if (gravity > 0)
        {
            Debug.LogError("gravity " + gravity + " " + mySuperJumpHeight + " " + mySuperJumpTime);
        }
        velocityY = mySuperjumpVelocity;



        Debug.Log("gravity=" + gravity + " velocityY=" + velocityY);

        jumpCameraTargetHeightRatioBackup = roadFollower.followCamera.jumpCameraTargetHeightRatio;
        jumpCameraHeightRatioBackup = roadFollower.followCamera.jumpCameraHeightRatio;

        // Old restore tweens are killed so they cannot overwrite the 0.8 ratios set next.
        // lerpToMiddle always creates both tweens together.
        if (jumpCameraHeightRatioTweener != null)
        {
            jumpCameraHeightRatioTweener.Kill();
            jumpCameraTargetHeightRatioTweener.Kill();
        }

        roadFollower.followCamera.jumpCameraTargetHeightRatio = 0.8f;
        roadFollower.followCamera.jumpCameraHeightRatio = 0.8f;

        if (shouldChangeCameraGround)
        {
            shouldChangeCameraGround = false;
            startTweenCameraGroundLevel(nextGroundLevel, 0.2f);
        }

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMUP);
        // 记录超级跳跳台
        isSuperjumping = true;
    }

    /// <summary>
    /// Refused while sloping, above the cliff (sea follower active), during an autopilot jump or
    /// when swim down is disabled. The collider drops to swimDownHeight unless enlarged.
    /// </summary>
    private void SwimDown()
    {
        if (isSlopingUp || isSlopingDown)
        {
            Debug.Log("sloping when swim down");
            return;
        }
        if (!roadFollower.Equals(underRoadFollower))
        {
            //断崖以上的逻辑
            return;
        }
        if (isJumpingByAutoPilot)
            return;
        if (!enlarge.isEnlarging() && canSwimDown)
        {
            playerCollider.transform.localPosition = new Vector3(playerCollider.transform.localPosition.x, swimDownHeight, playerCollider.transform.localPosition.z);
        }

        if (!canSwimDown)
        {
            Debug.Log("can't swim down when swim down");
            return;
        }

        if (playerDodgeControllOther.canXiaZuan)
        {
            isAlreadySwimDown = true;
        }

        downAudio.Play();

        swimDownDuration = 0;
        velocityY = 0;
        gravity = 0;

        // Eases to the floor in 0.02 × (height above floor + 1) seconds: 2 units above takes 0.06
        // s, and already on the floor takes 0.02 s.
        startTweenLocalY(currentGroundLevel, 0.02f * (transform.localPosition.y - currentGroundLevel + 1));
        //manual lerp code
        HOTween.To(this, swimDownTransitionTime,
                   new TweenParms().Prop("swimDownCameraTargetYOffset", swimDownCameraTargetY));
        HOTween.To(this, swimDownTransitionTime,
                   new TweenParms().Prop("swimDownCameraHeightOffset", swimDownCameraHeight));

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMDOWN_START);
    }

    /// <summary>
    /// Reverses every swim-down effect: camera offsets tween back, both timers stop, the collider
    /// returns to its normal local Y and justExitTop is cleared.
    /// </summary>
    private void EndSwimDown()
    {
        HOTween.To(this, swimDownTransitionTime,
                   new TweenParms().Prop("swimDownCameraTargetYOffset", 0));
        HOTween.To(this, swimDownTransitionTime,
                   new TweenParms().Prop("swimDownCameraHeightOffset", 0));
        swimDownDuration = -1;
        localYDuration = -1;
        playerCollider.transform.localPosition = new Vector3(playerCollider.transform.localPosition.x, 0.02845287f, playerCollider.transform.localPosition.z);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWIMDOWN_END);
        justExitTop = false;
    }

    private bool isInMiddleLayer()
    {
        // Near the floor means within 0.101 of currentGroundLevel, or inside a landing lerp.
        return constraintTime >= 0.0f || Mathf.Abs(transform.localPosition.y - currentGroundLevel) <= middleLayerMargin + 0.1f;
    }

    private bool isOnTop()
    {
        return false;
    }

    /// <summary>
    /// Restarts the timer from 0 with a new length, even if invincibility was already running.
    /// </summary>
    public void InvincibleStart(float totalTime, bool shouldBlink = true)
    {
        invinciblePassedTime = 0;
        invincibleBuff = true;
        invincibleTotalTime = totalTime;
        if (shouldBlink)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_START_BLINK);
        }
    }

    /// <summary>
    /// Has an effect only with a relive object. That object relives the players and flags the next
    /// rebirth to skip restoring fallFromY.
    /// </summary>
    public void RelivePointRestart(GameObject trasformPostion, GameObject reliveGameObj)
    {
        if (reliveGameObj != null)
        {
            Debug.LogError(reliveGameObj.name);
            reliveGameObj.GetComponent<RelivePointObject>().RelivePlayers();
            rebirthFromRelivePoint = true;
        }
    }

    /// <summary>
    /// Re-sends the current multiplier and plays a pooled effect under child 4, returned to the
    /// pool after 0.5 s.
    /// </summary>
    public void StartScoreMultiplierBonus()
    {
        UpdatacurrentScoreMultiplier(currentScoreMultiplier);
        GameObject stateUpEffect = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/chidaoju", null, null);
        stateUpEffect.transform.parent = (sharedPlayer().transform.GetChild(4));
        stateUpEffect.transform.localScale = Vector3.one;
        stateUpEffect.transform.localPosition = Vector3.zero;
        stateUpEffect.transform.localRotation = Quaternion.identity;
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(stateUpEffect, 0.5f);
    }

    #region invincibility tools

    /// <summary>
    /// Speeds up and shows rush particles, and makes the player invincible for the whole rush.
    /// Update ends the rush and adds flash invincibility.
    /// </summary>
    public void DeathRush()
    {
        transform.GetComponent<ToolParticleActiveManager>().CreateRushParticle();
        transform.GetComponent<SpeedManager>().OnDieRush();
        deathRushDuration = 0;
        InvincibleStart(deathRushTotalTime, true);
        dieRushAudio.Play();
        dieRushLoopAudio.Play();
    }

    public void FlashStart()
    {
        flashBuff = true;
        flashPassedTime = 0;
    }

    public void WhaleStart()
    {
        whaleBuff = true;
        startFly = false;
        Debug.Log("Get whale123!");
    }

    public void SkipStart()
    {
        skipScript.StartSkip();
        isControl = false;
        skipReady = true;
    }

    public void MagnetStart()
    {
    }


    /// <summary>
    /// Resumes 0.8 s after a shield absorbs a death. It shows the model, kills tools, restores
    /// control and may move onto the pending xiang path before lane correction.
    /// </summary>
    IEnumerator ResumeAfterShieldCrash()
    {
        yield return new WaitForSeconds(0.8f);

        transform.GetChild(3).gameObject.SetActive(true);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_KILL_ALL_TOOLS);


        isPause = false;
        Debug.Log("resume after shield crash");
        fallDie = false;
        isControl = true;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_REBIRTH);

        if (xiangPath != null)
        {
            if (roadFollower.pathScript == null || roadFollower.pathScript.freezeLeftRight)
            {
                rebirthSwitchingToXiang = true;
                Debug.Log("transfer to xiang from rebirth");
                TransferToXiang();
                yield break;
            }
        }

        if (autoTurnerGivenPos != (int)AutoDlhua.myPosition.newpos)
        {
            AutoTurner.PutOnCorrectLane(autoTurnerGivenPos);
        }

    }

    #endregion

    #region DIE!

    /// <summary>
    /// Checks run in order: the dodge always ends, then invincibility, then the enlarge fly-away,
    /// then the shield, then a UI-state guard. Only past all of these does the crash or fall death
    /// start.
    /// </summary>
    public void Die(GameObject obstacle, bool _rebirthChangeLane)
    {
        #region narrowly dodge
        isDodge = false;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_NARROWLY_DODGE_END);
        #endregion

        Debug.Log("enter die " + invincibleBuff + " " + transform.position);
        if (invincibleBuff)
        {
            return;
        }

        if (enlargeInvincible && !fallDie)
        {
            if (isJumpingByAutoPilot)
            {
                Debug.Log("don't fly away because of isJumpingByAutoPilot");
                return;
            }
            // Walks to the obstacle's root, stops its road follower and throws it away unless the
            // root is named "road-split". The fall path calls Die with null, but fallDie keeps it
            // out of this branch.
            Transform curTransform = obstacle.transform;
            while (curTransform.parent != null)
            {
                curTransform = curTransform.parent;
            }
            if (curTransform.GetComponentInChildren<RoadFollower>() != null)
            {
                curTransform.GetComponentInChildren<RoadFollower>().enabled = false;
            }
            if (!curTransform.gameObject.name.Equals("road-split"))
                flyaway.Flyaway(curTransform.gameObject);
            return;
        }

        if (inShield)
        {
            inShield = false;
            shield.OnShieldCrashed();
            isPause = true;

            StartCoroutine(ResumeAfterShieldCrash());
            return;
        }

        GameObject playing = GameObject.Find("PlayingUI");

        // While that nested PlayingUI child is active, deaths are ignored.
        if (playing.transform.GetChild(0).GetChild(0).GetChild(7).GetChild(0).gameObject.activeSelf)
        {
            return;
        }

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_KILL_ALL_TOOLS);
        hasSwitchedToXiang = false;
        #region 生成烟尘
        GameObject yanchen = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/juesexuanyun", null, null);
        yanchen.transform.parent = transform;
        yanchen.transform.localPosition = new Vector3(0, 0, -1);
        yanchen.transform.localRotation = Quaternion.identity;

        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(yanchen, 2f);
        #endregion
        inDieAnimation = true;
        rebirthChangeLane = _rebirthChangeLane;
        crashDie = true;
        isControl = false;
        roadFollower.followCamera.shouldFollowCamera = false;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_EXPRESSION_DIE);

        GetComponent<MagnetManager>().KillMagnet();
        GetComponent<DoubleCoinManager>().KillDoubleCoin();

        // Crash deaths play a camera animation by side: X ≤ -1.45 uses the left one, X ≥ 1.45 the
        // right, anything else the middle. One of two hit sounds is picked at random.
        if (!fallDie)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_DIE);

            transform.GetChild(3).GetComponent<Animation>().Play();
            if (transform.localPosition.x <= WIDTH_LEFT / 2)
            {
                Camera.main.GetComponent<Animation>().Play("playerCrashDieCameraLeft");
            }
            else if (transform.localPosition.x >= WIDTH_RIGHT / 2)
            {
                Camera.main.GetComponent<Animation>().Play("playerCrashDieCameraRight");
            }
            else
            {
                Camera.main.GetComponent<Animation>().Play("playerCrashDieCameraMiddle");
            }
            int temp = UnityEngine.Random.Range(0, 2);
            if (temp == 0)
            {
                hitDieAudio.Play();
            }
            else
            {
                hitDie1Audio.Play();
            }
            lerpToMiddle();
        }
        else
        {

            Debug.Log("fall die " + transform.position);
            fallDieAudio.Play();
            Camera.main.GetComponent<Animation>().Play("playerFallDieCamera");

        }
        GameObject ghostObject = GameObject.Find("GhostContainer");
        ghostObject.transform.GetChild(0).gameObject.SetActive(false);
        ghostObject.transform.GetChild(0).gameObject.SetActive(true);

        // Relative yoyo sway of 0.05 on the parent that loops forever until RebirthFromDeath kills
        // it.
        momoTweener = HOTween.To(transform.parent, 1f, new TweenParms().Prop("position", new Vector3(0.05f, 0, 0), true).Loops(-1, LoopType.Yoyo));
        int gamemode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();

        // Challenge mode goes straight to the defeat page. Other modes play the die animation and
        // then open the rebirth page.
        if (gamemode == GameModeService.CHALLANGE_MODE)
        {
            PreviewLabs.PlayerPrefs.Flush();
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_PAGE_HIDE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CHALLENGE_DEFEAT_PAGE_SHOW);
        }
        else
        {
            StartCoroutine(finishDieAnimation());
        }

        if ((ServiceFactory.SharedFactory.GetTailService().GetUsedTail() != null))
        {
            sharedPlayer().transform.GetChild(3).FindChild("tailContainer").gameObject.SetActive(false);
        }

        // Analytics event "dead" carrying the current level.
        Dictionary<string, object> paramsDict = new Dictionary<string, object>();
        paramsDict["current level"] = levelManager.GetCurrentLevel();
        TalkingDataGA.OnEvent("dead", paramsDict);
    }

    /// <summary>
    /// The camera rig moves 0.3 along the player's up direction over 1 s and then starts the
    /// looping bob. The rebirth page follows 1.8 s after the start.
    /// </summary>
    private IEnumerator finishDieAnimation()
    {
        yield return new WaitForSeconds(0.0f);
        HOTween.To(Camera.main.transform.parent, 1, new TweenParms().
                   Prop("position",
                        sharedPlayer().transform.parent.up.normalized * 0.3f, true)
             .OnComplete(LoopCameraUpDown));
        yield return new WaitForSeconds(1f);
        StartCoroutine(GotoRebirthPage());
    }

    private IEnumerator GotoRebirthPage()
    {
        yield return new WaitForSeconds(0.8f);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_GAME);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_PAGE_SHOW);
    }

    void LoopCameraUpDown()
    {
        cameraUpDownTween = HOTween.To(Camera.main.transform.parent, 2f, new TweenParms().Prop("position", sharedPlayer().transform.parent.up.normalized * -0.3f * 2f, true).Loops(-1, LoopType.Yoyo));
    }

    /// <summary>
    /// Saves the run's coin total with skill bonuses and clears the bonus counters. Example: 100
    /// coins plus 20 flight coins at 0.5 gives 100 + 10 = 110.
    /// </summary>
    public void SetGetCoinInGame()
    {
        int totalCoin = coin
                        + (int)(coinGetInFligth * ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusCoinGetAddPercent())
                        + (int)(enlargeGetCoins * ServiceFactory.SharedFactory.GetSkillService().GetEnlargeCoinExtraIncrease())
                        + (int)(doubleCoinGetCoins * ServiceFactory.SharedFactory.GetSkillService().GetDoubleCoinExtraPercent());
        ServiceFactory.SharedFactory.GetUserInfoService().SetLatestCoinGain(totalCoin);
        coinGetInFligth = 0;
        doubleCoinGetCoins = 0;
        enlargeGetCoins = 0;
    }

    /// <summary>
    /// Different from Die() because it provides the scene transition
    /// </summary>
    public void ActualDie()
    {
        // Final score is (score + magnetScore), boosted by the score tool's value as a percent
        // when isUseGradeUp is set: 1000 + 50 with 20 gives 1050 × 1.2 = 1260.
        alive = false;
        float ScoreMultiplierTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SCORE_MULTIPLIER_UP);

        IUserInfoService userInfoService = ServiceFactory.SharedFactory.GetUserInfoService();
        int tempScore = 0;
        int tempShowScore = 0;
        if (isUseGradeUp)
        {
            userInfoService.SetLatestScore((int)((score + magnetScore) * (ScoreMultiplierTime / 100 + 1)));
            tempScore = (int)((score + magnetScore) * (ScoreMultiplierTime / 100 + 1));
        }
        else
        {
            userInfoService.SetLatestScore((int)(score + magnetScore));
            tempScore = (int)(score + magnetScore);
        }
        tempShowScore = (int)(tempScore - lastFrameScore);
        userInfoService.SetLatestDist((int)totalDist);
        userInfoService.SetLatestInGameScoreMultiplier(currentScoreMultiplier);

        int gamemode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();


        // Outside challenge mode it shows the result UI and hides the main camera and the playing
        // UI.
        if (gamemode != GameModeService.CHALLANGE_MODE)
        {
            GameObject resultRoot = GameObject.Find("ResultRoot");

            GameObject resultUIPrefab = resultRoot.transform.GetChild(0).GetChild(0).gameObject;
            resultUIPrefab.transform.GetChild(0).gameObject.SetActive(true);
            resultUIPrefab.GetComponent<ResultControl>().enabled = true;


            Camera.main.gameObject.SetActive(false); // block main camera input
            GameObject playingUIRoot = GameObject.Find("PlayingUI");
            playingUIRoot.gameObject.SetActive(false);
        }
        PreviewLabs.PlayerPrefs.Flush();

    }

    /// <summary>
    /// Score is rebuilt each frame: distance × multiplier + task points + dodge points + 50 per
    /// coin. 300 × 2 + 50 + 20 + 10 coins gives 1170. The local lastFrameScore shadows the static
    /// one.
    /// </summary>
    public void UpdateScore()
    {
        float lastFrameScore = score;
        Player.lastFrameScore = score;
        score = totalDist * currentScoreMultiplier + scoreFromTaskSkills + scoreFromNarrowlyDodge + coin * 50;

        float differenceScore = score - lastFrameScore;
        inGameStats.UpdateStats(TaskService.TARGET_TYPE_SCORE, differenceScore);
        if (gameObject.GetComponent<MagnetManager>().GetDuration() > 0)
        {
            // While the magnet runs, this frame's score gain times the skill percentage is added
            // to magnetScore.
            magnetScore += differenceScore * ServiceFactory.SharedFactory.GetSkillService().GetMagnetScoreExtraIncrease();
        }
    }

    /// <summary>
    /// Sets the multiplier, reports it to tasks as an int (2.8 becomes 2) and tells the UI to
    /// refresh.
    /// </summary>
    private void UpdatacurrentScoreMultiplier(float ScoreMultiplier)
    {
        currentScoreMultiplier = ScoreMultiplier;
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_SCORE_ADDITION, (int)currentScoreMultiplier);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SCORE_MULTIPLIER_CONTROLLER);
    }

    public void UpdataScoreFromTaskSkill(float num, bool addType)
    {
        if (addType)
            scoreFromTaskSkills += num;
        else
            scoreUpPercent += num;
    }

    public void UpdataScoreFromNarrowlyDodge(float num)
    {
        scoreFromNarrowlyDodge += num;
    }

    public void UpdataCoinFromTaskSkill(float num)
    {
        coin += (int)num;
        inGameStats.UpdateStats(TaskService.TARGET_TYPE_COLLECT_COIN, (int)num);
        Debug.LogError("devget" + num + "        " + coin);
    }

    public void UpdataExtraExp(int number)
    {
        extraExpInSkills += number;
        Debug.LogError("devtestExp  " + number);
    }

    public void ResetExtraExp()
    {
        extraExpInSkills = 0;
    }

    /// <summary>
    /// Jieli gains go to SkillScoreMultiplier and wait for OnJieLiOver. Others apply now. addType
    /// false adds a share of the current value: multiplier 2 with num 0.5 becomes 3.
    /// </summary>
    public void UpdataCurrentScoreMultiplier(float num, bool addType, bool isJieLi)
    {
        if (isJieLi)
        {
            if (addType)
                SkillScoreMultiplier += num;
            else
                SkillScoreMultiplier += num * currentScoreMultiplier;
        }
        else
        {
            if (addType)
                currentScoreMultiplier += num;
            else
                currentScoreMultiplier += num * currentScoreMultiplier;


            GameObject effect = GameObject.Find("paishoubomb_controller");
            effect.transform.GetChild(0).gameObject.SetActive(false);
            effect.transform.GetChild(0).gameObject.SetActive(true);
            // The popup label shows the added amount with one decimal, for example "x0.5".
            effect.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.transform.GetComponent<UILabel>().text = "x" + num.ToString("f1");

            UpdatacurrentScoreMultiplier(currentScoreMultiplier);
        }
        Debug.LogError("jieli de renwu fenshu jiacheng" + currentScoreMultiplier);
    }

    private float topCoinPitchDuraiton = -1;

    /// <summary>
    /// Ignored in success mode. Coin pitch rises with each quick pickup up to step 12; once there
    /// it holds for 0.15 s, then restarts from 0. A gap over 2 s also restarts it.
    /// </summary>
    public void UpdateCoin()
    {
        if (isSuccessMode)
        {

            return;
        }
        // decide pitch
        if (lastCoinEatDuration > 2)
        {
            coinEatCount = 0;
        }
        lastCoinEatDuration = 0;
        if (topCoinPitchDuraiton > 0.15f)
        {
            coinEatCount = 0;
            topCoinPitchDuraiton = -1;
        }
        if (coinEatCount > 12)
        {
            coinEatCount = 12;
            topCoinPitchDuraiton = 0;
        }
        coinAudio.pitch = PitchCalculator.calculatePitch(coinEatCount) * 0.8f;
        coinEatCount++;

        coin += coinMultiplier;
        if (coinMultiplier == 2)
        {
            doubleCoinGetCoins += coinMultiplier;
        }
        inGameStats.UpdateStats(TaskService.TARGET_TYPE_COLLECT_COIN, coinMultiplier);

        coinAudio.Play();
        GameObject coinEffect = ObjectPool.DefaultObjectPool.GetObjectFromPool("coinEffect", null, null);
        // The coin effect is parented to a nested child of the model and returned to the pool
        // after 0.5 s by returnCoin.
        coinEffect.transform.parent = transform.GetChild(3).GetChild(0).GetChild(0).GetChild(2);
        coinEffect.transform.localPosition = Vector3.zero;
        coinEffect.transform.localRotation = Quaternion.identity;
        ParticleSystem coinParticle = coinEffect.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();

        coinParticle.Play();
        if (isFlight)
        {
            coinGetInFligth += coinMultiplier;
        }
        if (enlarge.isEnlarging())
        {
            enlargeGetCoins += coinMultiplier;
        }
        StartCoroutine(returnCoin(coinEffect));
    }
    IEnumerator returnCoin(GameObject coinEffect)
    {
        yield return new WaitForSeconds(0.5f);
        ObjectPool.DefaultObjectPool.returnObjectToPool(coinEffect);
    }

    /// <summary>
    /// Starts at -1, so the first pickup uses pitch step -1 before counting up.
    /// </summary>
    private int coinEatCount = -1;
    #endregion

    #region New Left Right Input
    /// <summary>
    /// Side tests use the sign of X only, so any X left of 0, even mid-move, counts as the left
    /// lane.
    /// </summary>
    public bool isOnLeftLane()
    {
        return transform.localPosition.x < 0;
    }

    public bool isOnRightLane()
    {
        return transform.localPosition.x > 0;
    }

    public void centerCamera()
    {
        CameraPositionX = WIDTH_MID;
    }
    #endregion

    #endregion

    #region Camera Related

    public bool IsSlopingUp()
    {
        return isSlopingUp;
    }

    public bool IsSlopingDown()
    {
        return isSlopingDown;
    }

    /// <summary>
    /// Every second it drops top keepers held longer than 4 s of gameTimeElapsed and logs them as
    /// errors.
    /// </summary>
    IEnumerator CheckTopKeeperIntegrity()
    {
        while (true)
        {
            List<GameObject> objsToRemove = new List<GameObject>();
            foreach (GameObject topKeeper in topKeeperDict.Keys)
            {
                if (gameTimeElapsed - topKeeperDict[topKeeper] > 4.0f)
                {
                    objsToRemove.Add(topKeeper);
                    Debug.LogError("found illegal top keeper " + topKeeper.name + " " + topKeeper.transform.position);
                }
            }
            foreach (GameObject topKeeper in objsToRemove)
            {
                topKeeperDict.Remove(topKeeper);
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Counts the keeper and records entry time. A keeper entered twice pauses the game. The floor
    /// rises to topY if this is the first keeper or a higher one, unless a slope up is heading for
    /// a higher floor.
    /// </summary>
    public void fallOnTop(float topY, GameObject topKeeperObjectRoot, GameObject topKeeper)
    {
        topLevelCount++;
        lastTopKeeperObject = topKeeperObjectRoot;
        if (topKeeperDict.ContainsKey(topKeeper))
        {
            Debug.LogError("topkeeper is recycled prematurally!!!!!! " +
                           topKeeperObjectRoot.name + " " + topKeeper.transform.position + " " + transform.position);
            isPause = true;
        }
        else
        {
            topKeeperDict[topKeeper] = gameTimeElapsed;
        }
        slopeUpBeforeEnterTopkeeper = false;
        if (!isSlopingDown)
        {
            if (topLevelCount == 1 || topY > currentGroundLevel)
            {
                if (topY < topFloorLevelY && isSlopingUp)
                {
                    Debug.LogError("skip top y");
                    return;
                }

                justSlopeUp = false;
                topFloorLevelY = topY;
                currentGroundLevel = topFloorLevelY;

                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_BOSS_CHANGE_GROUND_LEVEL);
            }
        }
    }

    /// <summary>
    /// Unknown keepers are ignored. When the last keeper is left, the floor returns to the road and
    /// gravity comes back if it was off, so the player drops. A negative count pauses and removes
    /// control.
    /// </summary>
    public void exitTop(GameObject topKeeperObjectRoot, GameObject topKeeper)
    {
        if (!topKeeperDict.ContainsKey(topKeeper))
        {
            Debug.LogError("topKeeper is not entered when exited, skip it!");
            return;
        }
        topLevelCount--;
        if (topLevelCount < 0)
        {
            Debug.LogError("top level count < 0!!! " + topLevelCount + " " + transform.position);
            isPause = true;
            isControl = false;
        }
        topKeeperDict.Remove(topKeeper);
        if (topLevelCount == 0)
        {
            justExitTop = true;
            if (!isSlopingDown && !isFlight)
            {
                currentGroundLevel = heightAboveWaypoint;
                if (Mathf.Abs(gravity) < 0.001f)
                {
                    gravity = normalGravity;
                }
                constraintPassedTime = 0;
                constraintTime = -1f;
            }
        }
    }

    /// <summary>
    /// Only the first overlapping slope box starts the slope. It stops vertical physics, cancels
    /// tweens and any swim down, and targets topY.
    /// </summary>
    public void slopeUp(float topY, bool _shouldFallUponLeftRightTurn = true)
    {

        Debug.Log("slope start " + transform.position);

        slopeBoxCount++;

        if (slopeBoxCount == 1)
        {
            shouldFallUponLeftRightTurn = _shouldFallUponLeftRightTurn;
            isSlopingUp = true;
            topFloorLevelY = topY;
            gravity = 0;
            velocityY = 0;
            justSlopeUp = true;
            slopeUpBeforeEnterTopkeeper = true;
            if (localYDuration >= 0)
            {
                localYDuration = -1;
            }
            if (swimDownDuration >= 0)
            {
                EndSwimDown();
            }
            isBouncingFromSide = false;
        }
    }

    /// <summary>
    /// Leave slopebox：斜道离开次数
    /// </summary>
    public void leaveSlopeBox()
    {
        // The slope ends when the last box is left. A negative count pauses the game.
        slopeBoxCount--;

        if (slopeBoxCount == 0)
        {
            slopeOver();
        }
        if (slopeBoxCount < 0)
        {
            Debug.LogError("error slope box count < 0!!!");
            isPause = true;
        }
    }

    /// <summary>
    /// Starts right away, unlike slopeUp's counting. The camera ground tweens to topY over height ÷
    /// slope speed: 3 units at 20 × 0.5 gives 0.3 s, or 0.2 s when the height is unchanged.
    /// </summary>
    public void slopeDown(float topY, bool _shouldFallUponLeftRightTurn = true)
    {
        shouldFallUponLeftRightTurn = _shouldFallUponLeftRightTurn;
        isSlopingDown = true;
        float tempCameraSPeed = Mathf.Abs((currentGroundLevel - topY) / (roadFollower.speed * slopingVelocityYRatio));
        if (Mathf.Abs(currentGroundLevel - topY) > 0.001f)
        {
            Debug.Log(" (currentGroundLevel - topY) " + (currentGroundLevel - topY) + " " + roadFollower.speed * slopingVelocityYRatio + " " + tempCameraSPeed + " " + currentGroundLevel + " " + topY);
            startTweenCameraGroundLevel(topY, tempCameraSPeed);
        }
        else
        {
            startTweenCameraGroundLevel(topY, 0.2f);
        }
        topFloorLevelY = topY;
        gravity = 0;
        velocityY = 0;

        if (localYDuration >= 0)
        {
            localYDuration = -1;
        }

        if (swimDownDuration >= 0)
        {
            EndSwimDown();
        }
        isBouncingFromSide = false;
    }

    public void StartActualSlopeDown()
    {
        isSlopingDown = true;
        slopeDownDelayDuration = -1;
    }

    /// <summary>
    /// Ends a slope up and turns gravity back on if it was off, so the player falls if nothing
    /// holds it.
    /// </summary>
    public void slopeOver()
    {
        Debug.Log("slope over");
        isSlopingUp = false;
        if (Mathf.Abs(gravity) < 0.001f)
        {
            gravity = normalGravity;
        }
    }

    /// <summary>
    /// Ends a slope down on its floor and turns gravity back on if it was off.
    /// </summary>
    public void slopeDownOver()
    {
        Debug.Log("slope down over");
        isSlopingDown = false;
        currentGroundLevel = topFloorLevelY;
        if (Mathf.Abs(gravity) < 0.001f)
        {
            gravity = normalGravity;
        }
    }

    #endregion

    #region Player AI

    /// <summary>
    /// A repeated same-direction input is refused while the player or camera is bouncing off a
    /// side. All turns are refused while frozen or auto-turning.
    /// </summary>
    private bool canTurnLeftRight()
    {
        if ((userInput == 0 && lastUserInput == 0) || (userInput == 1 && lastUserInput == 1))
        {
            if (isCameraBouncingFromSide || isBouncingFromSide)
            {
                return false;
            }
        }

        return !freezeLeftRight && !isAutoTurning;
    }

    /// <summary>
    /// 角色AI载触发任务道具的效果时候触发的  主要是播放特效使用本接口
    /// </summary>
    public void PlayerSkillEffect()
    {
        Debug.LogError("diaolelejici");

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.SKILL_FIRE_EFFECT);
    }

    public void PlayerSkillExpUp(SkillFiredType myskillFired, float count)
    {

    }


    public void TrigerSkillsFeedBack(List<FireDSkillsData> firedSkillsList)
    {
        SkillFireEffectmanager.GetFireSkillsInstance().FeedBackDo(firedSkillsList);
    }

    /// <summary>
    /// Places the player and camera on the left lane at once, cancelling both moves, and ends any
    /// slope up.
    /// </summary>
    public void putOnLeft()
    {
        leftRightDuration = -1;

        camLeftRightDuration = -1;
        PositionX = WIDTH_LEFT;
        leftRightStatus = LeftRightStatus.LEFT;
        lastLeftRightStatus = leftRightStatus;
        CameraPositionX = WIDTH_LEFT * cameraLeftRightRatio;
        isAutoTurning = false;
        slopeOver();
    }

    public void putOnRight()
    {
        leftRightDuration = -1;
        camLeftRightDuration = -1;
        PositionX = WIDTH_RIGHT;
        leftRightStatus = LeftRightStatus.RIGHT;
        lastLeftRightStatus = leftRightStatus;
        CameraPositionX = WIDTH_RIGHT * cameraLeftRightRatio;
        isAutoTurning = false;
        slopeOver();
    }

    /// <summary>
    /// Freeze is lifted only for the turn check. isAutoTurning, set afterward, blocks other turns
    /// until the move completes.
    /// </summary>
    public void autoTurnLeft()
    {
        bool originalFreeze = freezeLeftRight;
        freezeLeftRight = false;
        turnLeft();
        isAutoTurning = true;
        freezeLeftRight = originalFreeze;
    }

    public void autoTurnRight()
    {
        bool originalFreeze = freezeLeftRight;
        freezeLeftRight = false;
        turnRight();
        isAutoTurning = true;
        freezeLeftRight = originalFreeze;
    }

    public void autoTurnMiddle()
    {
        bool originalFreeze = freezeLeftRight;
        freezeLeftRight = false;
        turnMiddle();
        isAutoTurning = true;
        freezeLeftRight = originalFreeze;
    }

    public void turnLeft()
    {

        if (!canTurnLeftRight())
        {
            Debug.Log("can't turn");
            return;
        }
        // Player and camera start together, both lasting leftRightSpeed seconds. The camera's own
        // delay makes it trail the player.
        startLeftRightMovement(WIDTH_LEFT, leftRightSpeed);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);

        startCamLeftRightMovement(WIDTH_LEFT * cameraLeftRightRatio, leftRightSpeed);

        leftRightStatus = LeftRightStatus.LEFT;

        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CHANGE_WAYS, 1);
        leftRightAudio.Play();
        shouldNotBounce = false;
    }

    public void turnRight()
    {
        if (!canTurnLeftRight())
        {
            return;
        }
        startLeftRightMovement(WIDTH_RIGHT, leftRightSpeed);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);

        startCamLeftRightMovement(WIDTH_RIGHT * cameraLeftRightRatio, leftRightSpeed);

        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CHANGE_WAYS, 1);
        leftRightAudio.Play();
        leftRightStatus = LeftRightStatus.RIGHT;
        shouldNotBounce = false;
    }

    public void turnMiddle()
    {
        if (!canTurnLeftRight())
        {
            return;
        }
        // Already in the middle: no move, sound or task count.
        if (leftRightStatus == LeftRightStatus.MIDDLE)
        {
            return;
        }
        startLeftRightMovement(WIDTH_MID, leftRightSpeed);

        startCamLeftRightMovement(WIDTH_MID, leftRightSpeed);

        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_CHANGE_WAYS, 1);
        leftRightAudio.Play();
        leftRightStatus = LeftRightStatus.MIDDLE;
        shouldNotBounce = false;
    }

    /// <summary>
    /// Snaps the player and camera to the centre and clears all lane movement state.
    /// </summary>
    public void setToMiddle()
    {
        if (camLeftRightDuration >= 0)
        {
            completeCamLeftRightMovement();
        }

        leftRightDuration = -1;
        camLeftRightDuration = -1;
        PositionX = WIDTH_MID;
        CameraPositionX = WIDTH_MID;
        leftRightStatus = LeftRightStatus.MIDDLE;
        lastLeftRightStatus = leftRightStatus;
        isAutoTurning = false;
    }

    public void moveBackLeftRight(GameObject sideWall)
    {
        // If a crossing move from one side toward the other is bounced before passing 0, the
        // bounce goes back to the middle instead.
        if (leftRightStatus == LeftRightStatus.LEFT && lastLeftRightStatus == LeftRightStatus.RIGHT && PositionX < 0)
        {
            lastLeftRightStatus = LeftRightStatus.MIDDLE;
        }
        else if (leftRightStatus == LeftRightStatus.RIGHT && lastLeftRightStatus == LeftRightStatus.LEFT && PositionX > 0)
        {
            lastLeftRightStatus = LeftRightStatus.MIDDLE;
        }

        Vector3 sideWallPtLocalSpace = sharedPlayer().transform.parent.InverseTransformPoint(sideWall.transform.position);
        bool movingFromWithinBox = false;
        // Bounces only when the move started on the far side of the wall's local X from the
        // direction of travel. A move that begins inside the wall's box is left alone.
        if (leftRightXEnd > leftRightXStart)
        {
            if (leftRightXStart < sideWallPtLocalSpace.x)
            {
                movingFromWithinBox = true;
            }
        }
        else if (leftRightXEnd < leftRightXStart)
        {
            if (leftRightXStart > sideWallPtLocalSpace.x)
            {
                movingFromWithinBox = true;
            }
        }
        if (!movingFromWithinBox)
        {
            Debug.LogError("moving from within side box, no bounce!");
            return;
        }


        reverseLeftRightMovement();
        reverseCamLeftRightMovement();
        leftRightStatus = lastLeftRightStatus;

        shouldNotBounce = true;
    }



    #endregion

    #region Singleton
    public static Player sharedPlayer()
    {
        return _sharedPlayer;
    }
    #endregion

    #region Delete

    private void MotificationDelete()
    {

        deleteRoadCenter.PostNotification(this, "DeleteRoad", null);
    }
    #endregion

    #region 主角相关方法

    // Rebirth
    private void RebirthFromDeath()
    {
        if ((ServiceFactory.SharedFactory.GetTailService().GetUsedTail() != null))
        {
            sharedPlayer().transform.GetChild(3).FindChild("tailContainer").gameObject.SetActive(true);
        }

        transform.GetChild(3).gameObject.SetActive(true);

        momoTweener.Kill();
        inDieAnimation = false;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_REBIRTH);
        roadFollower.followCamera.shouldFollowCamera = true;
        // reset camera
        cameraUpDownTween.Kill();
        Debug.Log("rebirth from death");
        // reset player
        isControl = true;
        if (fallDie)
        {
            fallDie = false;
            velocityY = 0;
            gravity = 0;
            if (!rebirthFromRelivePoint)
            {
                if (!shouldChangeCameraGround)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, fallFromY, transform.localPosition.z);
                }
                else
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, nextGroundLevel, transform.localPosition.z);
                }
            }
            else
            {
                rebirthFromRelivePoint = false;
            }
        }

        if (crashDie)
        {
            transform.GetChild(3).localRotation = Quaternion.identity;
            transform.GetChild(3).localPosition = Vector3.zero;
            Camera.main.transform.localPosition = Vector3.zero;
            crashDie = false;
            if (shouldChangeCameraGround)
            {
                Debug.Log("shouldChangexxxxxxxxxxxxxxxx " + rebirthChangeLane);
                velocityY = 0;
                gravity = 0;
                transform.localPosition = new Vector3(transform.localPosition.x, nextGroundLevel, transform.localPosition.z);
            }


            // reset state according to current Lane
            if (rebirthChangeLane)
            {
                Debug.Log("rebirth change lane " + autoTurnerGivenPos);
                if (autoTurnerGivenPos != (int)AutoDlhua.myPosition.newpos)
                {
                    AutoTurner.PutOnCorrectLane(autoTurnerGivenPos);
                }

            }

            if (xiangPath != null)
            {
                if (roadFollower.pathScript == null || roadFollower.pathScript.transform.parent.gameObject.name.Contains("xiang"))
                {
                    rebirthSwitchingToXiang = true;
                    Debug.Log("transfer to xiang from rebirth");
                    TransferToXiang();
                }
            }
        }
    }

    /// <summary>
    /// Resuming during a death animation means the player was revived.
    /// </summary>
    private void ReturnGame()
    {
        isPause = false;
        if (inDieAnimation)
        {
            RebirthFromDeath();
        }
    }

    private void PauseGame()
    {
        isPause = true;
    }
    #endregion

    #region Player physics

    /// <summary>
    /// Lerp the player to its constrainted height
    /// </summary>
    private void constraintLerp()
    {
        // Linear ease from constraintLerpStartY to the current floor over constraintTime. It ends
        // exactly on the floor and drops manual camera mode.
        constraintPassedTime += dt;
        constraintLerpTime = constraintPassedTime / constraintTime;
        transform.localPosition = Vector3.Lerp(
            new Vector3(transform.localPosition.x,
                        constraintLerpStartY,
                        transform.localPosition.z),
            new Vector3(transform.localPosition.x,
                        currentGroundLevel,
                        transform.localPosition.z),
            constraintLerpTime);

        if (constraintLerpTime >= 1.0f)
        {
            transform.localPosition = new Vector3(transform.localPosition.x,
                                                  currentGroundLevel,
                                                  transform.localPosition.z);
            constraintPassedTime = 0f;
            constraintTime = -1;
            manualCameraTargetY = false;
        }
    }

    #endregion



    #region Sea Level

    /// <summary>
    /// Transition from main road to the sea level
    /// </summary>
    public void TransmitToSea()
    {
        sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);

        if (speedManager.isInAccelerator())
        {
            speedManager.EndAccelerator();
        }

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_KILL_ALL_TOOLS);
        transform.parent.FindChild("fish-far").GetChild(1).gameObject.SetActive(false);
        HideUnderSeaEffect();

        setToMiddle();

        transform.localPosition = Vector3.zero;
        underRoadFollower.gameObject.SetActive(false);
        seaRoadFollower.gameObject.SetActive(true);
        seaRoadFollower.Reset(true);
        roadFollower = seaRoadFollower;
        // The player's parent is moved to a fixed world position before the sea path is set.
        transform.parent.position = new Vector3(4000, 4000, 0);

        Hashtable dict = new Hashtable();
        dict[ObstacleManager.NEXT_ROAD_KEY] = seaRoadStart.gameObject.transform.GetChild(0).GetComponent<Path>();
        NotificationCenter.DefaultCenter.PostNotification(new Notification(this, NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD, dict));
        roadFollower.setPath((Path)dict[ObstacleManager.NEXT_ROAD_KEY]);
        roadFollower.followCamera.AdjustCamera();

        Debug.LogError("after transmit to sea " + transform.localPosition);
        gravity = 0;
        velocityY = 0;
    }
    public bool isBelowSea()
    {
        // True while the underwater follower is the active one.
        return roadFollower.Equals(underRoadFollower);
    }
    /// <summary>
    /// transmit to the flight level
    /// </summary>
    public void TransmitToRoad()
    {
        sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);

        sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_STAR_FLIGHT_MODE, 1);
        ShowUnderSeaEffect();
        turnMiddle();
        isControl = true;
        transform.parent.FindChild("fish-far").GetChild(1).gameObject.SetActive(true);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_RESET_OBSTACLE_MANAGER);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_REMOVE_ROAD);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_REMOVE_AUTOGENERATED_COIN);
        seaRoadFollower.gameObject.SetActive(false);
        underRoadFollower.gameObject.SetActive(true);
        roadFollower = underRoadFollower;

        roadFollower.followCamera.AdjustCamera();

        justReturnedToRoad = true;
        justReturnedFrameCount = 0;
        InvincibleStart(flashTotalTime);
        SetISneedPuaseDodgeFligth(false);
    }


    /// <summary>
    /// Lowers the player and the camera ground by the same amount, so the camera offset stays the
    /// same across the path change.
    /// </summary>
    public void AdjustHeightUp()
    {
        // pathEnd Adjust
        transform.localPosition -= Vector3.up.normalized * RoadConnector.ROAD_OFFSET_UP_Y * roadFollower.pathScript.height;
        cameraGroundLevel -= RoadConnector.ROAD_OFFSET_UP_Y * roadFollower.pathScript.height;
        Debug.Log("adjust height up!!!! " + roadFollower.pathScript.height + " " + cameraGroundLevel);
    }

    /// <summary>
    /// Same shift using the down offset. It also makes sure gravity pulls downward afterward.
    /// </summary>
    public void AdjustHeightDown()
    {
        // pathEnd Adjust
        transform.localPosition -= Vector3.up.normalized * RoadConnector.ROAD_OFFSET_DOWN_Y * roadFollower.pathScript.height;
        cameraGroundLevel -= RoadConnector.ROAD_OFFSET_DOWN_Y * roadFollower.pathScript.height;
        if (gravity >= 0)
        {
            gravity = normalGravity;
        }
    }
    #endregion
    void SwitchToXiang()
    {
        hasSwitchedToXiang = true;
    }

    /// <summary>
    /// Needs a marked switch or invincibility or enlarge. Without a marked switch, the current path
    /// must also freeze lanes. It tweens the parent to 10% along the xiang path over 0.2 s and,
    /// outside special levels, switches level and clears roads.
    /// </summary>
    public void TransferToXiang()
    {
        if (!hasSwitchedToXiang && !isInvincible() && !enlargeInvincible)
        {
            return;
        }
        if (!hasSwitchedToXiang && roadFollower.pathScript != null && !roadFollower.pathScript.freezeLeftRight)
        {
            return;
        }

        hasSwitchedToXiang = false;
        PositionAndRotation xiangStartPos = RoadFollower.getPositionByProportion(xiangPath, 0.1f);
        isSwitchingToXiang = true;
        turnMiddle();
        freezeLeftRight = true;
        HOTween.To(transform.parent, 0.2f, new TweenParms().Prop("position", xiangStartPos.position));
        HOTween.To(transform.parent, 0.2f, new TweenParms().Prop("rotation", xiangStartPos.rotation).OnComplete(SwitchTweenComplete));


        if (!levelManager.isSpecialLevel)
        {
            Debug.LogError("switch to xiang");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_RESET_OBSTACLE_MANAGER);
            levelManager.SwitchToLevel(xiangLevelName);

            RoadSelector rs = roadFollower.GetComponent<RoadSelector>();
            rs.OnSwitchToXiang();
            roadFollower.GetComponent<PatternManager>().OnNextRoadReady(xiangPath);

            roadFollower.deleteAllRoads();
        }

    }

    /// <summary>
    /// Runs when the rotation tween completes. It puts the follower on the xiang path at proportion
    /// 0.1 and clears the pending path so the switch happens only once.
    /// </summary>
    void SwitchTweenComplete()
    {
        isSwitchingToXiang = false;
        roadFollower.setPath(xiangPath);
        roadFollower.setCurrentProportion(0.1f);
        rebirthSwitchingToXiang = false;
        xiangPath = null;
    }

    /// <summary>
    /// Distance travelled this run.
    /// </summary>
    public float GetTotalDist()
    {
        return totalDist;
    }
    #endregion
}
