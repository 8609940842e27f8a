/*
 * Runs the magnet power-up timer on the player. OnMagnet starts or restarts it, Update advances it
 * in scaled, unpaused time and ends the effect, and KillMagnet forces that end on the next counted
 * frame.
 */
using UnityEngine;
using System.Collections;

public class MagnetManager : MonoBehaviour
{
    /// <summary>
    /// -1 means inactive; otherwise it holds elapsed effect time in seconds.
    /// </summary>
    private float duration = -1;
    float totalTime;
    GameObject fx;
    GameObject magnetTrigger;
    public void Start()
    {
        totalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);
    }
    public void OnMagnet()
    {
        if (magnetTrigger == null)
        {
            magnetTrigger = GameObject.Find("MagnetTrigger").gameObject;
        }
        transform.GetComponent<ToolParticleActiveManager>().CreateGetToolParticle();
        // The magnet particle is created only when no magnet is active, so a second pickup
        // restarts the timer without adding a second particle.
        if (duration < 0)
        {
            transform.GetComponent<ToolParticleActiveManager>().CreateMagnetParticle();
        }
        magnetTrigger.collider.enabled = true;
        Player.sharedPlayer().magnetBuff = true;
        duration = 0;
        Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_MAGNET_EFFECTION, 1);
        Hashtable userInfo = new Hashtable();
        userInfo.Add("ToolType", TOOL_TYPE.MAGNET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN, userInfo);
        Player.sharedPlayer().magnetAudio.Play();
        StartCoroutine(startLoopMagnetAudio());
    }

    System.Collections.IEnumerator startLoopMagnetAudio()
    {
        // The loop sound starts 0.4 seconds after the pickup sound.
        yield return new WaitForSeconds(0.4f);
        Player.sharedPlayer().magnetLoopAudio.Play();
    } 
    public float GetDuration()
    {
        float report = duration;
        return report;
    }
    void Update()
    {
        // Time does not advance during pause, dodge pause or intro pause, and it is scaled by
        // clockScale.
        if (duration >= 0 && !Player.sharedPlayer().isPause && ! Player.sharedPlayer().GetIsNeedPuaseDodgeStatus() && !Player.sharedPlayer().introPause)
        {
            duration += Time.deltaTime * Player.sharedPlayer().clockScale;
            if (duration >= totalTime)
            {
                duration = -1;
                Player.sharedPlayer().magnetBuff = false;
                transform.GetComponent<ToolParticleActiveManager>().RecycleMagnetParticle();
                magnetTrigger.collider.enabled = false;
                Player.sharedPlayer().magnetLoopAudio.Stop();
                Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_MANGET_OVER, 1);
            }
        }
    }
    public void KillMagnet()
    {
        Player.sharedPlayer().magnetAudio.Stop();
        if (duration >= 0)
        {
            // Pushing duration past totalTime lets the next counted Update run the normal teardown
            // and stats; while paused, that waits until play resumes.
            duration = totalTime +1;
        }
    }
}
