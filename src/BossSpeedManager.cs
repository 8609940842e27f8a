/*
 * Gives the player a short speed burst on OnAttack. The roadFollower speed ramps to 65 over 0.1 s,
 * is held until 0.35 s after the call, then ramps back over 0.1 s to the speed saved before the
 * burst. Meanwhile the follow camera moves lower and closer, then is restored. Each timer is idle
 * at -1: speedTweenDuration drives the linear ramp in Update and acceleratorDuration times the
 * hold. When a ramp ends, delayDstroy recycles the accelerator particle 0.75 s later unless it is
 * stopped first.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class BossSpeedManager : MonoBehaviour {
    private float speedTweenDuration = -1f;
    private float endTweenSpeed;
    private float startTweenSpeed;
    private float speedTweenTotalTime;
    private float acceleratorTotalTime = 0.35f;
    private float acceleratorDuration = -1f;
    private float speedBackup = -1f;
    private float transitionTime = 0.1f;

    private float heightBackup;
    private float diatance;

    public GameObject fx;
    public GameObject fx2;
    private Tweener cameraTween1;
    private Tweener cameraTween2;
    private Tweener cameraTween3;
    private Tweener cameraTween4;
    /// <summary>
    /// Cleared only when a speed ramp finishes, so any OnAttack during a running ramp is ignored.
    /// </summary>
    private bool isAttacking = false;

    public bool isInAccelerator()
    {
        return acceleratorDuration >= 0;
    }

    public void OnAttack()
    {
        if (isAttacking)
        {
            return;
        }
        isAttacking = true;
        Debug.Log("<color=blue>coming count???????-----</color> ");
        StopCoroutine("delayDstroy");
        // The accelerator particle is created only when no hold is running.
        if (acceleratorDuration < 0)
        {
            GetComponent<ToolParticleActiveManager>().CreatAcceleratorParticle();   
        }
        // Stays set for the whole burst, so an attack during the hold still restores the pre-burst
        // speed. If a ramp is in progress, its target is saved instead of the mid-ramp speed.
        if (speedBackup < 0)
        {
            speedBackup = speedTweenDuration >= 0 ? endTweenSpeed : Player.sharedPlayer().roadFollower.speed;

        }

        //吸能相机镜头
        heightBackup = Player.sharedPlayer().roadFollower.followCamera.finalHeightBackup;
        diatance = Player.sharedPlayer().roadFollower.followCamera.distanceBackUp;


        StartSpeedTween(65f, transitionTime);
        // The hold timer starts here and overlaps the 0.1 s ramp-up. A new attack during the hold
        // resets it to 0, which extends the hold.
        acceleratorDuration = 0;

        // cameraTween3 and cameraTween4 are always created together, so checking one covers both.
        // Killing them stops a restore from a previous burst that is still running.
        if (cameraTween3 != null)
        {
            cameraTween3.Kill();
            cameraTween4.Kill();
        }

        // Moves the camera 1 lower and 5 closer than the values saved above; Update restores those
        // values over 0.5 s.
        cameraTween1 = HOTween.To(Player.sharedPlayer().roadFollower.followCamera, 0.2f, new TweenParms().Prop("heightBackUp", heightBackup - 1));
        cameraTween2 = HOTween.To(Player.sharedPlayer().roadFollower.followCamera, 0.2f, new TweenParms().Prop("distance", diatance - 5));
    }

    private void StartSpeedTween(float _endTweenSpeed, float _speedTweenTotalTime)
    {

        startTweenSpeed = Player.sharedPlayer().roadFollower.speed;
        endTweenSpeed = _endTweenSpeed;
        Debug.Log("<color=teal endTweenSpeed===>" + _endTweenSpeed + "-----------" + endTweenSpeed + "</color> ");
        speedTweenTotalTime = _speedTweenTotalTime;
        speedTweenDuration = 0;
    }
    void Update()
    {
        if (acceleratorDuration >= 0)
        {
            acceleratorDuration += Player.dt;
            if (acceleratorDuration >= acceleratorTotalTime)
            {
                acceleratorDuration = -1;

                StartSpeedTween(speedBackup, 0.1f);
                speedBackup = -1;

                cameraTween1.Kill();
                cameraTween2.Kill();
                cameraTween3 = HOTween.To(Player.sharedPlayer().roadFollower.followCamera, 0.5f, new TweenParms().Prop("heightBackUp", heightBackup));
                cameraTween4 = HOTween.To(Player.sharedPlayer().roadFollower.followCamera, 0.5f, new TweenParms().Prop("distance", diatance));
            }
        }

        // The ramp is frozen while the player is flying and resumes afterwards from the same
        // elapsed time.
        if (speedTweenDuration >= 0 && !Player.sharedPlayer().isFlight)
        {

            speedTweenDuration += Player.dt;
            // For example, ramping from 40 to 65 over 0.1 s gives t = 0.5 after 0.05 s, so the
            // speed is 52.5. On the last frame t can exceed 1, so the speed is then set exactly to
            // the target.
            var t = speedTweenDuration / speedTweenTotalTime;
            Debug.Log("t=" + t);
            Player.sharedPlayer().roadFollower.speed = startTweenSpeed + (endTweenSpeed - startTweenSpeed) * t;
            if (t >= 1)
            {
                Debug.LogError("speed up over!! " + endTweenSpeed);
                Player.sharedPlayer().roadFollower.speed = endTweenSpeed;
                speedTweenDuration = -1;
                StopCoroutine("delayDstroy");
                StartCoroutine("delayDstroy");
                isAttacking = false;
            }
        }
    }
    public void EndAccelerator()
    {
        // Puts the timer past acceleratorTotalTime, so the next Update ends the hold and starts
        // the ramp back and the camera restore.
        acceleratorDuration = acceleratorTotalTime + 5;
        StopCoroutine("delayDstroy");
    }

    public IEnumerator delayDstroy()
    {
        yield return new WaitForSeconds(0.75f);

        GetComponent<ToolParticleActiveManager>().RecycleAcceleratorParticle();
    }

    public float GetDuration()
    {
        // Returns the elapsed ramp time, or -1 when no ramp is running.
        float tempFloat= speedTweenDuration;

        return tempFloat;
    }
}
