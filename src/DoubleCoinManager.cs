using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the double-coin power-up timer: while it runs each coin counts twice. duration is -1 while
/// it is off and counts up from 0 while it is on, ending at the tool's configured duration.
/// </summary>
public class DoubleCoinManager : MonoBehaviour
{
    private float duration = -1;
    float totalTime;

    void Start()
    {
        totalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);
    }

    public void OnDoubleCoin()
    {
        transform.GetComponent<ToolParticleActiveManager>().CreateGetToolParticle();
        if (duration < 0)
        {
            transform.GetComponent<ToolParticleActiveManager>().CreateDoubleCoinParticle();
        }
        Player.sharedPlayer().coinMultiplier = 2;
        duration = 0;
        Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_DOUBLECOIN_EFFECTION, 1);
        Hashtable userInfo = new Hashtable();
        userInfo.Add("ToolType", TOOL_TYPE.DOULE_COIN);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN, userInfo);
        Player.sharedPlayer().eatToolAudio.Play();
    }

    public float GetDuration()
    {
        return duration;
    }

    void Update()
    {
        if (duration >= 0 && !Player.sharedPlayer().isPause && !Player.sharedPlayer().GetIsNeedPuaseDodgeStatus() && !Player.sharedPlayer().introPause)
        {
            duration += Time.deltaTime * Player.sharedPlayer().clockScale;
            if (duration >= totalTime)
            {
                duration = -1;
                Player.sharedPlayer().coinMultiplier = 1;
                transform.GetComponent<ToolParticleActiveManager>().RecycleDoubleCoinParticle();
                Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_DOUBLECION_OVER, 1);
            }
        }
    }

    /// <summary>
    /// Pushes duration past totalTime so the next Update runs the normal shut-down path.
    /// </summary>
    public void KillDoubleCoin()
    {
        if (duration >= 0)
        {
            duration = totalTime + 1;
        }
    }
}
