/*
 * Runs the revive offer shown after the player dies: a timed tool-revive button when the
 * LIFE_RELAY tool is owned, then a timed diamond-revive offer, and the real death once no offer
 * applies. Start caches child objects by fixed hierarchy indices and registers for page show/hide
 * and payment notifications. StartRebirth picks the stage and starts HOTween countdowns whose
 * completion callbacks re-enter StartRebirth to move on. The chance flags, diamondRebirthIndex and
 * isPaySuccess are shared across these callbacks; button clicks pause the countdowns, spend the
 * tool or diamonds, restore chances through Recoverchance and start the respawn coroutine. A
 * diamond revive completes only through RebirthPaySuccess, which does nothing unless
 * DiamondRebirthButtonClick armed isPaySuccess first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class RebirthPageController : MonoBehaviour
{
    /// <summary>
    /// Starting width of the tool countdown bar; StartRebirth refills the bar to this value and
    /// tweens it down to 18 over COUNT_DOWN_TIME.
    /// </summary>
    private const int BLOOD_MAX_LENGTH = 120;

    /// <summary>
    /// True while the tool revive may still be offered; cleared when its countdown ends or it is
    /// used, and restored by Recoverchance only if the tool button was never clicked.
    /// </summary>
    private bool toolRebirthChance;

    /// <summary>
    /// Cleared at the top of every StartRebirth call, so the die-rush button is hidden on each
    /// offer.
    /// </summary>
    private bool toolDieRushChance;

    /// <summary>
    /// Cleared when the diamond countdown expires or after three paid diamond revives; StartRebirth
    /// calls GotoResult when it finds this false.
    /// </summary>
    private bool diamondRebirthChance;

    /// <summary>
    /// Shrinks the tool bar width; its completion calls ToolRebirthContinue.
    /// </summary>
    private Tweener WaitTimeToolRebirth;

    private Tweener WaitTimeToolDieRush;

    /// <summary>
    /// Fades the diamond ring alpha from 1 to 0; paused while a payment is pending and resumed on
    /// payment failure or cancel.
    /// </summary>
    private Tweener WaitTimeDiamondRebirth;

    private Sequence RebirthButtonSqe1;
    private Sequence RebirthButtonSqe2;
    private Sequence RebirthButtonSqe3;
    private Sequence RebirthButtonSqe4;
    private Sequence RebirthButtonSqe5;

    /// <summary>
    /// Tweens this object's name to its current value, so it serves only as a timer; its completion
    /// re-enters StartRebirth.
    /// </summary>
    private Tweener WaitTimeNormalRebirthContinue;

    private UISprite expWidth1TRebirth;
    private UISprite expWidth2DieRush;

    //toolRebrith两复活道具可用根据toolRebirthChance和toolDieRushChance判断

    //钻石复活次数的数量
    private int[] needDiamondToRebirth = new int[4] { 20, 40, 80, 80};
    
    //教程的提示
    private int[] needDiamondToRebirthInGuide = new int[4] { 0, 0, 0, 0 };

    /// <summary>
    /// Set once the tool revive is used; only Start resets it, so after one tool revive
    /// Recoverchance never offers it again.
    /// </summary>
    private bool isClickedToolRebirth;

    private bool isClickedToolDieRush;

    private bool isClickedDiamondRebirth;

    private GameObject objToolRebirth;

    private GameObject objToolDierush;

    private GameObject objDiamondRebirth;

    private GameObject objNormalRebirth;

    private UILabel diamondRebirthNeedCount;

    private IconCutOffBlendModifier circle;

    /// <summary>
    /// Countdown length in seconds for every offer: 8 in push-map mode while the normal task step
    /// is at most 10, otherwise 3.
    /// </summary>
    private float COUNT_DOWN_TIME = 3;
    private GameObject pauseButton;
    private GameObject score;
    private GameObject rank;
    private GameObject coin;
    private GameObject beiShouController;
    private GameObject diamaondRebirthDes;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SDK_PAY_SUCCESS);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SDK_PAY_FAIL);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SDK_PAY_CANCLE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.MI_REBIRTH_SUCCESS);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.MI_REBIRTH_FAILED);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_DIAMOND_REBIRTH_PAUSE_GO_ON);

        diamondRebirthIndex = 0;

        toolRebirthChance = true;

        toolDieRushChance = true;

        diamondRebirthChance = true;

        isClickedToolRebirth = false;

        isClickedToolDieRush = false;

        isClickedDiamondRebirth = false;

        //注册常用消息通知中心弹窗页面显示 
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REBIRTH_PAGE_SHOW);
        //注册常用消息通知中心隐藏提示框页面
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REBIRTH_PAGE_HIDE);

        // These lookups rely on fixed sibling order: child 0 holds the tool buttons (0 revive, 1
        // die-rush) and child 1 is the diamond panel; reordering the prefab breaks them.
        objToolRebirth = this.transform.GetChild(0).GetChild(0).gameObject;

        objToolDierush = this.transform.GetChild(0).GetChild(1).gameObject;

        objDiamondRebirth = this.transform.GetChild(1).gameObject;

        objNormalRebirth = this.transform.GetChild(0).gameObject;

        expWidth1TRebirth = objToolRebirth.transform.GetChild(0).GetComponent<UISprite>();

        expWidth2DieRush = objToolDierush.transform.GetChild(0).GetComponent<UISprite>();

        diamondRebirthNeedCount = objDiamondRebirth.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<UILabel>();

        // Shows the price for the current diamond index, replaced by the text 免费 when the price is
        // 0.
        diamondRebirthNeedCount.text = GetDiamondCost(diamondRebirthIndex).ToString();

        if (GetDiamondCost(diamondRebirthIndex).ToString() == "0")
        {
            diamondRebirthNeedCount.text = "免费";
        }

        circle = objDiamondRebirth.transform.GetChild(0).GetComponent<IconCutOffBlendModifier>();

        // Queue 1000 is Unity's Background queue, so the ring is drawn before default geometry at
        // 2000.
        circle.gameObject.renderer.material.renderQueue = 1000;

		// Probe object reused by ReberthAtRelivePoint to find the nearest relive point; it is
		// recreated there if destroyed.
		gameobjectNewTransform = new UnityEngine.GameObject("objrelive");

        // HUD elements under the parent's child 1, hidden during the diamond offer and shown again
        // after it ends or succeeds.
        pauseButton = this.transform.parent.transform.GetChild(1).transform.GetChild(0).gameObject;
        score = this.transform.parent.transform.GetChild(1).transform.GetChild(1).gameObject;
        rank = this.transform.parent.transform.GetChild(1).transform.GetChild(2).gameObject;
        coin = this.transform.parent.transform.GetChild(1).transform.GetChild(3).gameObject;
        beiShouController = this.transform.parent.transform.GetChild(1).transform.GetChild(4).gameObject;
        diamaondRebirthDes = objDiamondRebirth.transform.GetChild(5).gameObject;

    }

    public void StartRebirth()
    {
        //以下是实现复活次数有区分的代码

        //复活继续状态
        toolDieRushChance = false;

        int toolRelayCount = ServiceFactory.SharedFactory.GetToolService().GetToolCount(TOOL_TYPE.LIFE_RELAY);

        // Early push-map stage (task step 10 or less) gets the longer 8 second countdown and shows
        // child 3 of the diamond panel's child 1.
        if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.PUSH_MAP_MODE)
        {
            if (ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() <= 10)
            {
                COUNT_DOWN_TIME = 8;

                objDiamondRebirth.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
            }
            else
            {
                COUNT_DOWN_TIME = 3;

                objDiamondRebirth.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
            }
        }
        else
        {
            COUNT_DOWN_TIME = 3;

            objDiamondRebirth.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
        }

        // Tool stage needs both an unexpired chance and at least one LIFE_RELAY tool; otherwise
        // control falls to the diamond offer.
        if (toolRebirthChance && toolRelayCount > 0)
        {

            objNormalRebirth.SetActive(true);
            objToolDierush.SetActive(false);
            objDiamondRebirth.SetActive(false);
            objToolRebirth.SetActive(false);

            if (toolRebirthChance)
            {
                objToolRebirth.SetActive(true);

                // The bar starts full at 120 and narrows linearly to 18; on completion
                // ToolRebirthContinue clears toolRebirthChance.
                expWidth1TRebirth.width = BLOOD_MAX_LENGTH;

                WaitTimeToolRebirth = HOTween.To(expWidth1TRebirth, COUNT_DOWN_TIME, new TweenParms()
                    .Prop("width", 18)
                    .Ease(EaseType.Linear)
                    .OnComplete(ToolRebirthContinue));
            }

           

            // toolDieRushChance was cleared at the top of this method, so the else branch runs and
            // both buttons sit centred.
            if (toolRebirthChance && toolDieRushChance)
            {
                objToolRebirth.transform.localPosition = new Vector3(-100, 0, 0);

                objToolDierush.transform.localPosition = new Vector3(100, 0, 0);
            }
            else
            {
                objToolRebirth.transform.localPosition = new Vector3(0, 0, 0);

                objToolDierush.transform.localPosition = new Vector3(0, 0, 0);
            }

            // Same duration as the bar tween; when it ends StartRebirth runs again, and once
            // toolRebirthChance is cleared that call takes the diamond branch.
            WaitTimeNormalRebirthContinue = HOTween.To(this, COUNT_DOWN_TIME, new TweenParms()
                .Prop("name", transform.name)
                .Ease(EaseType.Linear)
                .OnComplete(NormalRebirthContinue));
        }
        else
        {
            if(diamaondRebirthDes!=null)
            {
                // Remaining paid revives out of 3; for example index 1 shows 2/3.
                diamaondRebirthDes.GetComponent<UILabel>().text = (3 - diamondRebirthIndex) + "/" + 3 + "次";
            }

            diamondRebirthNeedCount.text = GetDiamondCost(diamondRebirthIndex).ToString();

            if (GetDiamondCost(diamondRebirthIndex).ToString() == "0")
            {
                diamondRebirthNeedCount.text = "免费";
            }

            // In the early push-map stage the counter and child 6 are hidden and the three-revive
            // limit is skipped, so the offer repeats; GetDiamondCost returns 0 in this case.
            if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.PUSH_MAP_MODE && ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() <= 10)
            {
                diamaondRebirthDes.gameObject.SetActive(false);

                objDiamondRebirth.transform.GetChild(6).gameObject.SetActive(false);
            }
            else if (diamondRebirthIndex >= 3)
            {
                diamondRebirthChance = false;
            }

            if (diamondRebirthChance)
            {
                pauseButton.SetActive(false);
                score.SetActive(false);
                rank.SetActive(false);
                coin.SetActive(false);
                beiShouController.SetActive(false);

                objToolDierush.SetActive(false);
                objToolRebirth.SetActive(false);
                objDiamondRebirth.SetActive(true);
                circle.alpha=1F;

                // On expiry DiamondRebirthContinue clears the chance and re-enters StartRebirth,
                // which ends in GotoResult unless the tool stage still applies.
                WaitTimeDiamondRebirth = HOTween.To(circle, COUNT_DOWN_TIME, new TweenParms()
                   .Prop("alpha", 0)
                   .Ease(EaseType.Linear)
                   .OnComplete(DiamondRebirthContinue));
            }
            else
            {
                GotoResult();
            }
        }
    }

    public void ToolRebirthContinue()
    {
        toolRebirthChance = false;
    }

    public void ToolDieRushContinue()
    {
        toolDieRushChance = false;
    }

    public void NormalRebirthContinue()
    {
        StartRebirth();
    }

    /// <summary>
    /// Diamond countdown expired: restores the HUD hidden by StartRebirth, then re-enters it with
    /// diamondRebirthChance false.
    /// </summary>
    public void DiamondRebirthContinue()
    {
        pauseButton.SetActive(true);
        score.SetActive(true);
        rank.SetActive(true);
        coin.SetActive(true);
        beiShouController.SetActive(true);
        diamondRebirthChance = false;
        StartRebirth();
    }

    void RebirthPageShow()
    {
        StartRebirth();
    }

    /// <summary>
    /// Hides all four panels without stopping their tweens; callers pause those themselves.
    /// </summary>
    void RebirthPageHide()
    {
        objToolRebirth.SetActive(false);
        objToolDierush.SetActive(false);
        objDiamondRebirth.SetActive(false);
        objNormalRebirth.SetActive(false);
    }

    /// <summary>
    /// Both tool-stage timers are paused first so neither completion callback re-enters
    /// StartRebirth after the revive has begun.
    /// </summary>
    public void toolRebirthButtonClick()
    {
        WaitTimeNormalRebirthContinue.Pause();

        WaitTimeToolRebirth.Pause();

        Player.sharedPlayer().fireWorkAudio.Play();

        ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.LIFE_RELAY, -1);
        Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_LIFE_JIELI_USE, 1);

        IDictionary<string, string> tmpDic = new Dictionary<string, string>();
        tmpDic.Add("TOOL_FLURRY_AGENT_USE_TOOL_TYPE", TOOL_TYPE.LIFE_RELAY.ToString());

        FlurryAgent.logEvent("TOOL_FLURRY_AGENT_USE_TOOL", tmpDic, false);

        // Recoverchance runs after this flag is set, so it restores the die-rush and diamond
        // chances but not the tool revive.
        isClickedToolRebirth = true;

        Recoverchance();

        toolRebirthChance = false;

        RebirthPageHide();

        Reberth();
    }

    public void toolDierushButtonClick()
    {
        WaitTimeToolRebirth.Pause();

        WaitTimeNormalRebirthContinue.Pause();

        isClickedToolDieRush = true;

        Recoverchance();

        toolDieRushChance = false;

        RebirthPageHide();

        DeathRush();
    }

    /// <summary>
    /// Tutorial pricing takes priority over early-stage pricing; an index past 3 is priced as index
    /// 3.
    /// </summary>
    int GetDiamondCost(int thisDiamondRebirthIndex)
    {
        thisDiamondRebirthIndex = Mathf.Min(thisDiamondRebirthIndex, needDiamondToRebirth.Length - 1);
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 0)
        {
            return needDiamondToRebirthInGuide[thisDiamondRebirthIndex];
        }

        if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.PUSH_MAP_MODE)
        {
            if (ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep() <= 10)
            {
                return 0;
            }
        }


        // Example: outside the guide and the early push-map stage, index 1 costs 40, and index 5
        // is clamped to 3 and costs 80.
        return needDiamondToRebirth[thisDiamondRebirthIndex];
    }

    public void DiamondRebirthButtonClick()
    {
        // Arms the gate checked by RebirthPaySuccess and RebirthPayFailedMiDa, then pauses the
        // ring countdown before pricing the revive.
        isPaySuccess = true;
        WaitTimeDiamondRebirth.Pause();

        RebirthSuccess();
    }

    public void DiamondRebirthPauseGoOn()
    {
        WaitTimeDiamondRebirth.Play();
    }

    public void SDKPaySuccess()
    {
        Debug.Log("in!!!!!!!!!!!!!!!!!!!!!!Rebirth!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        IDictionary<string, string> tmpDic = new Dictionary<string, string>();
        tmpDic.Add("BUY_DIAMOND_FLURRY_AGENT_SUCCESS", GetDiamondCost(diamondRebirthIndex).ToString());
        FlurryAgent.logEvent("BUY_DIAMOND_FLURRY_AGENT", tmpDic, false);

        // Success runs through DelayRebirth, which waits before reviving.
        StartCoroutine(DelayRebirth());
    }

    public void SDKPayFail()
    {
        // Resumes the paused ring countdown and unfreezes buttons so the player can retry or let
        // the offer expire.
        WaitTimeDiamondRebirth.Play();
        MyButton.isFreeze = false;

        IDictionary<string, string> tmpDic = new Dictionary<string, string>();
        tmpDic.Add("BUY_DIAMOND_FLURRY_AGENT_FAIL", "false");
        FlurryAgent.logEvent("BUY_DIAMOND_FLURRY_AGENT", tmpDic, false);

        ConmonPop.passShowSimpleMessage(this, new Vector3(0, 0, 0), "网络连接失败", false);
        Debug.LogWarning("SDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFailSDKPayFail");
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);

    }

    public void SDKPayCancel()
    {
        WaitTimeDiamondRebirth.Play();
        MyButton.isFreeze = false;
        ConmonPop.passShowSimpleMessage(this, new Vector3(0, 0, 0), "支付取消", false);
        Debug.LogWarning("Cancel Cancel Cancel CancelCancelCancelCancelCancelCancelCancelCancelCancelCancelCancelCancel");
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
    }

    /// <summary>
    /// Count of completed diamond revives; increments only in RebirthPaySuccess and selects both
    /// the price and the remaining-count label.
    /// </summary>
    private int diamondRebirthIndex = 0;

    public void RebirthSuccess()
    {
        int currentGuideIndex = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex();

        Debug.Log("xxx==" + GetDiamondCost(diamondRebirthIndex));

        {
            // Free revive: goes straight to the revive.
            if (GetDiamondCost(diamondRebirthIndex) == 0)
            {
                RebirthPaySuccess();
            }
            else
            {
                // Not enough diamonds: shows the shortage page with the needed count while the
                // ring countdown stays paused.
                if (ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount() < GetDiamondCost(diamondRebirthIndex))
                {
                    isBuyPageShow = true;
                    Hashtable ht = new Hashtable();
                    ht.Add(DiamondRebirthCheckPageController.NEED_DIAMOND_COUNT, GetDiamondCost(diamondRebirthIndex));

                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_REBIRTH_DIAMOND_SHORTAGE_CHECK_PAGE_SHOW, ht);
                }
                else
                {
                    // Enough diamonds: deducts the price, shows the loading panel and freezes
                    // buttons; this branch does not call RebirthPaySuccess.
                    isBuyPageShow = false;
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_SHOW);

                    MyButton.isFreeze = true;
                    GaltaLorService.CostType = GaltaLorService.COST_DIAMOND_TYPE.REBIETH;
                    ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-GetDiamondCost(diamondRebirthIndex));
                }
            }
        }
    }

    public void RebirthPayFailedMiDa()
    {
        // Acts only while a diamond purchase is armed by DiamondRebirthButtonClick.
        if (!isPaySuccess)
        {
            return;
        }
        // When the shortage page is not up, the ring countdown resumes and time scale returns to
        // 1.
        if (!isBuyPageShow)
        {
            WaitTimeDiamondRebirth.Play();
            Time.timeScale = 1;
        }

        ConmonPop.passShowSimpleMessage(this, new Vector3(0, 0, 0), "网络连接失败", true);

        isPaySuccess = false;

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
    }

    private void RebirthPaySuccess()
    {
        // Clearing isPaySuccess below turns repeat calls into no-ops, so one armed click gives at
        // most one revive.
        if (!isPaySuccess)
        {
            return;
        }

        Time.timeScale = 1;

        isPaySuccess = false;
        
        // Set from the index before it is incremented, so the label shows the price just paid;
        // StartRebirth refreshes it on the next offer.
        diamondRebirthNeedCount.text = GetDiamondCost(diamondRebirthIndex).ToString();

        if (GetDiamondCost(diamondRebirthIndex).ToString() == "0")
        {
            diamondRebirthNeedCount.text = "免费";
        }

        diamondRebirthIndex++;
        pauseButton.SetActive(true);
        score.SetActive(true);
        rank.SetActive(true);
        coin.SetActive(true);
        beiShouController.SetActive(true);

        WaitTimeDiamondRebirth.Pause();

        isClickedDiamondRebirth = true;

        // Re-enables the tool chances not yet used and the diamond chance for the next death.
        Recoverchance();
        RebirthPageHide();

        Reberth();

        IDictionary<string, string> tmpDic = new Dictionary<string, string>();
        tmpDic.Add("TOOL_FLURRY_AGENT_USE_TOOL_TYPE", "DIAMOND_REBERTH");
        FlurryAgent.logEvent("TOOL_FLURRY_AGENT_USE_TOOL", tmpDic, false);

        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_REVIVE_USE, 1);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
    }

    /// <summary>
    /// Time scale is set to 1 before the wait because WaitForSeconds runs on scaled time; after 3
    /// seconds RebirthPaySuccess still needs isPaySuccess set to act.
    /// </summary>
    IEnumerator DelayRebirth()
    {
        WaitTimeDiamondRebirth.Pause();
        Time.timeScale = 1;
        yield return new WaitForSeconds(3f);
        RebirthPaySuccess();
        MyButton.isFreeze = false;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_REBIRTH_DIAMOND_SHORTAGE_CHECK_PAGE_HIDE);
    }

    void Recoverchance()
    {
        if (!isClickedToolRebirth)
        {
            toolRebirthChance = true;

            // Width 18 is the empty bar; StartRebirth refills it to 120 before the next countdown.
            expWidth1TRebirth.width = 18;
        }

        if (!isClickedToolDieRush)
        {
            toolDieRushChance = true;

            expWidth2DieRush.width = 18;
        }

        diamondRebirthChance = true;
    }

    public void Reberth()
    {
        // Stopping by name before starting keeps only one respawn coroutine running; StopCoroutine
        // with a string stops only coroutines started with the string form.
        StopCoroutine("ReberthAtRelivePoint");

        StartCoroutine("ReberthAtRelivePoint");
    }

	public UnityEngine.GameObject gameobjectNewTransform;

    IEnumerator ReberthAtRelivePoint()
    {

		 Debug.LogError("topcount     "+Player.sharedPlayer().GetTopLevel());
		 Player.sharedPlayer().GetMomoTweener().Kill();

		if(gameobjectNewTransform == null)
		{
			gameobjectNewTransform = new UnityEngine.GameObject("objrelive");
		}

        // The probe takes the death position and rotation of the player's parent for the
        // relive-point search.
        gameobjectNewTransform.transform.position = Player.sharedPlayer().transform.parent.position;

        gameobjectNewTransform.transform.rotation = Player.sharedPlayer().transform.parent.rotation;

		UnityEngine.Vector3 transformPositon =new UnityEngine.Vector3();

		transformPositon = Player.sharedPlayer().transform.parent.position;

		Debug.LogError("die position     " + Player.sharedPlayer().transform.parent.position);
        // ObstacleManager at the parent's child 4 then child 1 returns the nearest relive point to
        // the probe, or null.
        GameObject reliveGameObj = Player.sharedPlayer().transform.parent.GetChild(4).GetChild(1).GetComponent<ObstacleManager>().GetNearliestRelivePoint(gameobjectNewTransform);

        // The relive point is skipped when none is found or the current path freezes left/right
        // movement; the player then revives in place.
        bool useRelivePoint = !(reliveGameObj == null || (Player.sharedPlayer().roadFollower.pathScript != null && Player.sharedPlayer().roadFollower.pathScript.freezeLeftRight));

        if (useRelivePoint)
        {
            // Lifts the player's parent 100 units on its local Y and waits three frames before
            // RelivePointRestart.
            Player.sharedPlayer().transform.parent.Translate(new Vector3(0, 100, 0), Space.Self);

            yield return null;
            yield return null;
            yield return null;
        }

		Debug.LogError("......useRelivePoint   ...  "+useRelivePoint);

        if (useRelivePoint)
        {
            Player.sharedPlayer().RelivePointRestart(gameobjectNewTransform, reliveGameObj);
        }

        // The 3 second invincibility and return-to-game notice apply whether or not a relive point
        // was used.
        Player.sharedPlayer().InvincibleStart(3f, true);
        Player.sharedPlayer().diamonRevivedAudio.Play();
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);

        
        yield return null;

		Debug.LogError("relive position     " + Player.sharedPlayer().transform.parent.position);
		Debug.LogError("relive position     " + Player.sharedPlayer().transform.localPosition);
	}

    /// <summary>
    /// Starts the player's death rush and resumes the game with player control turned off.
    /// </summary>
    public void DeathRush()
    {
        Player.sharedPlayer().DeathRush();
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_RETURN_GAME);
        Player.sharedPlayer().isControl=false;
    }

    private void GotoResult()
    {
        Player.sharedPlayer().ActualDie();
    }

    public static string PAY_FOR_REBIRTH_COUNT_KEY = "PAY_FOR_REBIRTH_COUNT_KEY";

    private bool isPaySuccess;
    private bool isBuyPageShow;
}
