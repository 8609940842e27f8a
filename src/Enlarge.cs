using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// Runs the enlarge power-up: the runner's model grows to 2.5 times its size and obstacles it hits
/// fly away instead of killing it. duration is -1 while it is off and counts up from 0 while it is
/// on, ending at the tool's configured duration.
/// </summary>
public class Enlarge : MonoBehaviour
{
    private float duration = -1;
    float totalTime;

    void Start()
    {
        totalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);
    }

    public void OnEnlarge()
    {
        transform.GetComponent<ToolParticleActiveManager>().CreateGetToolParticle();
        if (duration < 0)
        {
            transform.GetComponent<ToolParticleActiveManager>().CreateEnlargeParticle();
            HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.3f, new TweenParms().Prop("localScale", new Vector3(2.5f, 2.5f, 2.5f)));
        }
        Player.sharedPlayer().enlargeInvincible = true;
        duration = 0;
        Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_ENLARGE_EFFECTION, 1);
        Hashtable userInfo = new Hashtable();
        userInfo.Add("ToolType", TOOL_TYPE.ENLARGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN, userInfo);
        Player.sharedPlayer().enlargeAudio.Play();
    }

    public bool isEnlarging()
    {
        return duration >= 0;
    }

    void Update()
    {
        if (duration >= 0 && !Player.sharedPlayer().isPause && !Player.sharedPlayer().GetIsNeedPuaseDodgeStatus() && !Player.sharedPlayer().introPause)
        {
            duration += Time.deltaTime * Player.sharedPlayer().clockScale;
            if (duration >= totalTime)
            {
                duration = -1;
                Player.sharedPlayer().enlargeInvincible = false;
                HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.3f, new TweenParms().Prop("localScale", Vector3.one));
                transform.GetComponent<ToolParticleActiveManager>().RecycleEnlargeParticle();
                Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_ENLARGE_OVER, 1);
            }
        }
    }

    /// <summary>
    /// Pushes duration past totalTime so the next Update runs the normal shut-down path.
    /// </summary>
    public void KillEnlarge()
    {
        if (duration >= 0)
        {
            duration = totalTime + 1;
        }
    }
}
