/*
 * Drives one countdown icon for a timed in-game item. StartCountDown builds linear HOTween tweens
 * that all last the given time: they fade a mask to transparent, slide a marker line and a time
 * label downward, count a displayed value to zero, and change the line's width. Alongside them,
 * Update counts down totalTime and spawns an ending particle effect once less than 2.6 remains.
 * Notifications pause, resume, hide or complete the tweens. When the mask fade completes, the icon
 * posts its numeric name as an id and deactivates, and higher-numbered icons shift up into the
 * gap.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ToolTimerSelfControl : MonoBehaviour
{
    /// <summary>
    /// The line marker tweens from y 47.5 to y -47.5, a 95-unit drop spread over the whole
    /// countdown.
    /// </summary>
    private float lineStart = 47.5f;
    private float lineEnd = -47.5f;
    private const float spaceY = 140f;

    /// <summary>
    /// The time label slides from y 56 to y -40 while the countdown runs.
    /// </summary>
    private float TimeValuePostionStart = 56f;
    private float TimeValuePostionEnd = -40f;

    /// <summary>
    /// StartCountDown creates all five tweens together, so a null toolTimerTweener means none exist
    /// yet; the pause, play and kill paths test only this one.
    /// </summary>
    private Tweener toolTimerTweener;
    private Tweener toolTimerLine;
    private Tweener toolTimervalueTweener;
    private Tweener toolTimerValue;

    private Sequence propLineTweenerSeq;

    private Vector3 originPostion = Vector3.zero;

    private IconCutOffBlendModifier mask;
    private GameObject line;
    private UILabel shieldTimeValueLabel;
    private GameObject ToolOverParicle;
    private GameObject test;

    /// <summary>
    /// Makes the ending particle effect spawn only once per countdown; StartCountDown resets it.
    /// </summary>
    private bool isPlayer;

    /// <summary>
    /// Remaining time; nonzero means a countdown is active. StartCountDown sets it to the full
    /// time, and it goes back to exactly 0 only when the mask fade completes.
    /// </summary>
    private float totalTime = 0f;
    private float timeBackup;

    private float _propTimeValue;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_COUNTDOWN_OVER);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_TIMER_DELETE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_TIMER_KILL);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_TIMER_PAUSE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TOOL_TIMER_PLAY);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.PAUSE_PARTICEL);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.PLAY_PARTICEL);
    }

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_UI_OUTOF_SCREEN);
        isPlayer = false;

        this.originPostion = this.transform.localPosition;
    }

    void Update()
    {
        // Ticks by Player.dt only while neither the player pause nor the dodge pause status is
        // set.
        if (this.totalTime != 0f && !Player.sharedPlayer().isPause && !Player.sharedPlayer().GetIsNeedPuaseDodgeStatus())
        {
            this.totalTime -= Player.dt;
            // Example: with a 10 second countdown, the effect spawns on the first frame totalTime
            // drops below 2.6, roughly 7.4 into the countdown.
            if (this.totalTime < 2.6f && !isPlayer)
            {
                CreateToolOverParicle();
                isPlayer = true;
            }
        }
    }

    public bool GetIsDuringToolTime()
    {
        if (totalTime != 0f)
            return true;
        else
            return false;
    }



    public void InGameUiIntoScreen()
    {
        // Acts only while a countdown runs and the dodge pause status is clear;
        // InGameUiOutOfScreen is its counterpart and needs that status to be set.
        if( !Player.sharedPlayer().GetIsNeedPuaseDodgeStatus() && this.totalTime > 0f)
        {
            this.transform.localPosition = this.originPostion;

            toolTimerTweener.Play();
            toolTimerTweener.Play();
            
            toolTimerLine.Play();

            this.toolTimervalueTweener.Play();
            this.toolTimerValue.Play();

            this.propLineTweenerSeq.Play();
        }
    }

    public void InGameUiOutOfScreen()
    {
        if(Player.sharedPlayer().GetIsNeedPuaseDodgeStatus() && this.totalTime > 0f)
        {
            // Saves the on-screen position before shifting 1000 units left, so that
            // InGameUiIntoScreen can put the icon back exactly where it was.
            this.originPostion = this.transform.localPosition;
            this.transform.localPosition += new Vector3(-1000f , 0 , 0);

            toolTimerTweener.Pause();
            toolTimerTweener.Pause();

            toolTimerLine.Pause();

            this.toolTimervalueTweener.Pause();
            this.toolTimerValue.Pause();

            this.propLineTweenerSeq.Pause();
        }
    }

    public void ToolTimerPause()
    {
        // The tweens do not exist before the first StartCountDown, so there is nothing to pause.
        if (this.toolTimerTweener == null)
        {
            return;
        }

        toolTimerTweener.Pause();
        toolTimerLine.Pause();

        this.toolTimervalueTweener.Pause();
        this.toolTimerValue.Pause();

        this.propLineTweenerSeq.Pause();
    }

    public void ToolTimerPlay()
    {
        if (this.toolTimerTweener == null)
        {
            return;
        }

        this.toolTimerTweener.Play();
        this.toolTimerLine.Play();

        this.toolTimervalueTweener.Play();
        this.toolTimerValue.Play();

        this.propLineTweenerSeq.Play();
    }

    public void StartCountDown(float time)
    {
        // The position is captured on every start, so a later off-screen shift restores the icon
        // to this spot.
        this.originPostion = this.transform.localPosition;

        this.timeBackup = time;

        // Restarting an active timer kills the old tweens first, so two sets never drive the same
        // mask, line and label.
        if (this.toolTimerTweener != null)
        {
            toolTimerTweener.Kill();
            this.toolTimerLine.Kill();

            this.toolTimervalueTweener.Kill();
            this.toolTimerValue.Kill();

            this.propLineTweenerSeq.Kill();
        }
        totalTime = time;

        isPlayer = false;

        // Depends on child order: child 1 holds the fade mask, child 2 the line sprite and child 4
        // the time label.
        this.mask = transform.GetChild(1).GetComponent<IconCutOffBlendModifier>();
        mask.alpha = 1f;

        this.line = transform.GetChild(2).gameObject;
        this.test = line;
        this.line.transform.localPosition = new Vector3(1f, this.lineStart, 0);

        this.shieldTimeValueLabel = transform.GetChild(4).GetComponent<UILabel>();
        this.shieldTimeValueLabel.transform.localPosition = new Vector3(0, TimeValuePostionStart, 0);
        this.shieldTimeValueLabel.text = time.ToString();
        // The label stays hidden until ShowTimeValue turns it on 1.5 seconds later.
        this.shieldTimeValueLabel.gameObject.SetActive(false);

        this.propLineTweenerSeq = new Sequence();

        // Only this tween has a completion callback, so the mask reaching alpha 0 is what ends the
        // countdown, through PostChangePositionNotif.
        toolTimerTweener = HOTween.To(mask, time, new TweenParms().Prop("alpha", 0, false).Ease(EaseType.Linear).OnComplete(PostChangePositionNotif));//if this time over in exectue

        this.toolTimerLine = HOTween.To(this.line.transform, time, new TweenParms().Prop("localPosition", new Vector3(1f, this.lineEnd, 0), false).Ease(EaseType.Linear));

        this.toolTimervalueTweener = HOTween.To(this.shieldTimeValueLabel.transform, time, new TweenParms().Prop("localPosition", new Vector3(0, TimeValuePostionEnd , 0), false).Ease(EaseType.Linear));

        propTimeValue = time;

        // HOTween sets the property by its name, so renaming propTimeValue breaks this tween; each
        // value it sets also rewrites the label.
        this.toolTimerValue = HOTween.To(this, time, new TweenParms().Prop("propTimeValue", 0, false).Ease(EaseType.Linear));

        StartCoroutine(ShowTimeValue());

        // The width sequence splits the countdown 11%/78%/11%: grow to 98, hold at 98, then narrow
        // to 80. With time 10 the three steps last 1.1, 7.8 and 1.1.
        this.propLineTweenerSeq.Append(HOTween.To(this.line.GetComponent<UISprite>(), time * 0.11f, new TweenParms().Prop("width", 98, false).Ease(EaseType.Linear)));
        this.propLineTweenerSeq.Append(HOTween.To(this.line.GetComponent<UISprite>(), time * 0.78f, new TweenParms().Prop("width", 98, false).Ease(EaseType.Linear)));
        this.propLineTweenerSeq.Append(HOTween.To(this.line.GetComponent<UISprite>(), time * 0.11f, new TweenParms().Prop("width", 80, false).Ease(EaseType.Linear)));

        this.propLineTweenerSeq.Play();

    }

    public void PostChangePositionNotif()
    {
        Debug.Log("tool timer icon end " + timeBackup);
        Hashtable d = new Hashtable();
        // The GameObject's name serves as the icon's slot id and must parse as an integer;
        // int.Parse throws if it does not.
        int type = int.Parse(name);
        d.Add("id", type);
        // Zeroing totalTime stops Update's countdown and makes GetIsDuringToolTime return false.
        this.totalTime = 0f;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_COUNTDOWN_OVER, d);
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// When a lower-numbered icon finishes, every icon with a higher number moves up by spaceY (140)
    /// to close the gap.
    /// </summary>
    public void ToolCountdownOver(Notification notif)
    {
        // The id is parsed from its string form, so both a boxed int and a numeric string work.
        // Example: for icons named 1, 2 and 3, when 2 finishes only 3 moves up.
        int type = int.Parse(notif.data["id"].ToString());
        if (int.Parse(name) > type)
        {
            this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + spaceY, transform.localPosition.z);
        }

    }

    public void ToolTimerKill()
    {
        if (transform.childCount > 2 && this.toolTimerTweener != null)
        {
            // Complete jumps each tween straight to its end value instead of waiting out the
            // countdown.
            this.toolTimerTweener.Complete();
            toolTimerTweener.Complete();
            toolTimerLine.Complete();

            this.toolTimervalueTweener.Complete();
            this.toolTimerValue.Complete();

            this.propLineTweenerSeq.Complete();
        }
    }

    IEnumerator ShowTimeValue()
    {
        // WaitForSeconds runs on scaled time, so the label stays hidden longer while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(1.5f);
        this.shieldTimeValueLabel.gameObject.SetActive(true);
    }

    private void CreateToolOverParicle()
    {
        // The effect comes from the shared pool, is reparented under this icon with an identity
        // local transform, and is handed back to the pool after a delay of 5.
        ToolOverParicle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/daojuanniuxiaoshi");
        ToolOverParicle.ResetAllParticles();
        ToolOverParicle.transform.parent = this.transform;
        ToolOverParicle.transform.localScale = Vector3.one;
        ToolOverParicle.transform.localPosition = Vector3.zero;
        ToolOverParicle.transform.localRotation = Quaternion.identity;
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(ToolOverParicle, 5);
    }

    private void PauseParticle()
    {
        // Stays null until the first ending effect spawns, so pausing before then does nothing.
        if (this.ToolOverParicle != null)
        {
            ParticleSystem[] tt = ToolOverParicle.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < tt.Length; i++)
            {
                tt[i].Pause();
            }
            Debug.LogError("STOP TX");
        }
    }
    private void PlayParticle()
    {
        if (this.ToolOverParicle != null)
        {
            ParticleSystem[] tt = ToolOverParicle.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < tt.Length; i++)
            {
                tt[i].Play();
            }
            Debug.LogError("PLAY TX");
        }
    }

    public float propTimeValue
    {
        get
        {
            return _propTimeValue;
        }
        set
        {
            this._propTimeValue = value;
            // Looks up child 4 on every set; for example, a value of 3.27 shows as "3.3 s".
            this.transform.GetChild(4).GetComponent<UILabel>().text = value.ToString("f1") + " s" ;
        }
    }
}
