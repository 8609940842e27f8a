/*
 * Changes the player's road speed in timed linear ramps, and runs a short accelerator boost that
 * also pulls the follow camera in. Each event handler saves the current speed into speedBackup if
 * nothing is saved yet, then calls StartSpeedTween. Update advances both the ramp and the 0.4s
 * boost timer by Player.dt. Durations and the backup use -1 to mean inactive. Each On... call is
 * expected to be followed by its matching end call, which restores and clears the backup.
 */
using UnityEngine;
using Holoville.HOTween;

public class SpeedManager : MonoBehaviour
{

    public int destroyTime;
    public GameObject fx;
    public GameObject fx2;

    /// <summary>
    /// Seconds into the current ramp, or -1 when no ramp is running.
    /// </summary>
    float speedTweenDuration = -1;
    float endTweenSpeed;
    float startTweenSpeed;
    float speedTweenTotalTime;
    float acceleratorTotalTime = 0.4f;
    float acceleratorDuration = -1;
    /// <summary>
    /// Written only while it is -1, so a death rush started during an accelerator still restores
    /// the speed from before the accelerator.
    /// </summary>
    float speedBackup = -1;
    float transitionTime = 0.1f;

    float heightBackup;
    float diatance;
    Tweener cameraTween1;
    Tweener cameraTween2;
    Tweener cameraTween3;
    Tweener cameraTween4;

    public static Tweener nothing;        


    public bool isInAccelerator()
    {
        return acceleratorDuration >= 0;
    }

    public void OnAccelerator()
    {
        // Only a fresh boost spawns the particle. The tween drives destroyTime to 0 after a 0.75s
        // delay purely as a timer, and its completion recycles the particle.
        if (acceleratorDuration < 0)
        {
            transform.GetComponent<ToolParticleActiveManager>().CreatAcceleratorParticle();
            nothing = HOTween.To(this,//这个物体就是this
                   0.1f, new TweenParms()
                       .Prop("destroyTime", 0)              //destroy time                               
                       .Ease(EaseType.Linear)//差值样式
                       .Delay(0.75f)
                       .OnComplete(DestroyPartice));//动画结束调用
        }
        if (speedBackup < 0)
        {
            speedBackup = Player.sharedPlayer().roadFollower.speed;
        }

        StartSpeedTween(70, transitionTime);
        
        // Resetting to 0 gives a repeated trigger a full 0.4s from now.
        acceleratorDuration = 0;
        heightBackup = Player.sharedPlayer().roadFollower.followCamera.finalHeightBackup;                
        diatance = Player.sharedPlayer().roadFollower.followCamera.distanceBackUp;
        // Both return tweens are created together in Update. Killing them keeps an earlier boost's
        // return from fighting this pull-in.
        if (cameraTween3 != null) 
        { 
            cameraTween3.Kill();
            cameraTween4.Kill();
        }

        cameraTween1 = HOTween.To(Player.sharedPlayer().roadFollower.followCamera,        
            0.2f,
            new TweenParms().Prop("heightBackUp", heightBackup - 1));
        cameraTween2 = HOTween.To(Player.sharedPlayer().roadFollower.followCamera,
            0.2f,
            new TweenParms().Prop("distance",  diatance - 5));     
        
    }


	//第一个参数：动画需要作用的对象
	//第二个参数：动画持续时间
	//第三个参数：TweenParms里面是一些参数，比如Prop：可以设置对象的某个属性的u值，Ease是差值样式
	//第四个参数：动画结束调用的函数

    public void OnDieRush()
    {
        if (speedBackup < 0)
        {
            speedBackup = Player.sharedPlayer().roadFollower.speed;
        }

        StartSpeedTween(55, transitionTime);
    }

    public void OnDieRushEnd()
    {
        StartSpeedTween(speedBackup, 0.2f);
        speedBackup = -1;
        
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 52)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_GUIDE_PUSHMAP_COVER_SHOW);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_SCORE_PANEL_HIDE);                                    
        }
    }

    public void OnSlopeDeaccelerator()
    {
        if (speedBackup < 0)
        {
            speedBackup = Player.sharedPlayer().roadFollower.speed;
        }

        StartSpeedTween(speedBackup * 0.9f, transitionTime);
    }

    public void OnSlopeDeacceleratorEnd()
    {
        // Restores only if a speed was saved, and clears the backup either way.
        if (speedBackup >= 0)
            StartSpeedTween(speedBackup, 0.2f);
        speedBackup = -1;
    }

    /// <summary>
    /// A new ramp replaces any ramp in progress and starts from the current speed.
    /// </summary>
    void StartSpeedTween(float _endTweenSpeed, float _speedTweenTotalTime)
    {
        startTweenSpeed = Player.sharedPlayer().roadFollower.speed;
        endTweenSpeed = _endTweenSpeed;
        speedTweenTotalTime = _speedTweenTotalTime;
        speedTweenDuration = 0;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (acceleratorDuration >= 0 && !Player.sharedPlayer().isPause)
        {
            acceleratorDuration += Player.dt;
            if (acceleratorDuration >= acceleratorTotalTime)
            {
                acceleratorDuration = -1;                                
                // While a death rush runs, the speed and backup are left for OnDieRushEnd to
                // restore.
                if (Player.sharedPlayer().deathRushDuration == -1)
                {    
                    StartSpeedTween(speedBackup, transitionTime);
                    speedBackup = -1;
                } 

                cameraTween1.Kill();
                cameraTween2.Kill();
                cameraTween3 = HOTween.To(Player.sharedPlayer().roadFollower.followCamera,        
                    0.5f,
                    new TweenParms().Prop("heightBackUp", heightBackup));
                cameraTween4 = HOTween.To(Player.sharedPlayer().roadFollower.followCamera,
                    0.5f,
                    new TweenParms().Prop("distance", diatance));     
            }
        }

        // The ramp freezes while the player is in flight. Example: a ramp from 40 to 70 over 0.1s
        // gives 55 at 0.05s (t = 0.5); when t reaches 1 the speed snaps to exactly 70.
        if (speedTweenDuration >= 0 && !Player.sharedPlayer().isFlight)
        {
            speedTweenDuration += Player.dt;

            float t = speedTweenDuration / speedTweenTotalTime;
            Player.sharedPlayer().roadFollower.speed = startTweenSpeed + (endTweenSpeed - startTweenSpeed) * t;
            if (t >= 1)
            {
                Player.sharedPlayer().roadFollower.speed = endTweenSpeed;
                speedTweenDuration = -1;
            }
        }
    }

    public void EndAccelerator()
    {
        // Pushing the timer past the total lets the next unpaused Update run the usual ending
        // path, which restores speed and camera.
        acceleratorDuration = acceleratorTotalTime + 1f; // Put an end to it.
        this.StopCoroutine("delayDstroy");
    }    


    void DestroyPartice()
    {
        Debug.LogError("comeHere  particle");
        transform.GetComponent<ToolParticleActiveManager>().RecycleAcceleratorParticle();        
    }

   

}
