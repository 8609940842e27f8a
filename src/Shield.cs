/*
 * Times the shield power-up on the player. OnShield starts or restarts the count at zero and
 * raises the player's shield flag. While the game isn't paused, Update advances the count by
 * scaled frame time. When the count reaches the tool service duration, Update drops the shield and
 * grants 3 s of invincibility. OnShieldCrashed ends the shield at once on a hit. KillShield forces
 * expiry on the next unpaused frame.
 */
using System.Collections;
using UnityEngine;
using TDTK;

public class Shield : MonoBehaviour {

    /// <summary>
    /// -1 means no shield is running; any value of 0 or more is the elapsed shield time.
    /// </summary>
    private float duration = -1;
    /// <summary>
    /// Defaults to 6 s; Start replaces it with the duration from the tool service.
    /// </summary>
    private float totalTime = 6;

	// Use this for initialization
	void Start () {
        totalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);
	}
	
	// Update is called once per frame
	void Update () {
        if (duration >= 0 && !Player.sharedPlayer().isPause && !Player.sharedPlayer().GetIsNeedPuaseDodgeStatus() && !Player.sharedPlayer().introPause)
        {
            // Time is scaled by clockScale, so with clockScale 0.5 a 6 s shield lasts 12 real
            // seconds.
            duration += Time.deltaTime * Player.sharedPlayer().clockScale;
            if (duration >= totalTime)
            {
                duration = -1;
                Player.sharedPlayer().inShield = false;

                transform.GetComponent<ToolParticleActiveManager>().RecycleShieldParticle();

                // The follow-up invincibility is skipped while enlarge invincibility is on, or
                // while deathRushDuration is 0 or more.
                if (!Player.sharedPlayer().enlargeInvincible && Player.sharedPlayer().deathRushDuration < 0)
                {
                    Player.sharedPlayer().InvincibleStart(3.0f, true);
                    Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_SHIELD_OVER, 1f);
                }
            }
        }
	}

    public void OnShieldCrashed()
    {
        Player.sharedPlayer().shieldCrushAudio.Play();
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_DIE);
        // Setting -1 stops Update from counting this shield any further.
        duration = -1;
        transform.GetComponent<ToolParticleActiveManager>().RecycleShieldParticle();

        GameObject effect2 = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/hudun_pengzhuangxiaoshi", null, null);
        effect2.transform.parent = Player.sharedPlayer().transform.GetChild(4);
        effect2.transform.localPosition = Vector3.zero;
        effect2.transform.localRotation = Quaternion.identity;
        // The crash effect is parented to the player's fifth child and returned to the pool after
        // 2 seconds.
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(effect2, 2.0f);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_TIMER_KILL);
        if (Player.sharedPlayer().deathRushDuration < 0 && !Player.sharedPlayer().enlargeInvincible)
        {
            Player.sharedPlayer().InvincibleStart(3.0f, true);
        }
    }

    public void OnShield()
    {
        transform.GetComponent<ToolParticleActiveManager>().CreateGetToolParticle();

        // The shield particle is created only when no shield is running. A second pickup restarts
        // the timer without adding a second particle.
        if (duration < 0)
        {
            transform.GetComponent<ToolParticleActiveManager>().CreateShieldParticle();

        }

        Hashtable newTool = new Hashtable();
        newTool.Add("ToolType", TOOL_TYPE.SHIELD);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN, newTool);

        Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_SHIELD_EFFECTION, 1);

        // Resetting to 0 gives a full new duration even when a shield is already active.
        duration = 0;
        Player.sharedPlayer().inShield = true;
    }

    public float GetDuration()
    {
        return duration;
    }

    public void KillShield()
    {
        Player.sharedPlayer().shieldAudio.Stop();
        if (duration >= 0)
        {
            // Pushing duration past totalTime makes the next unpaused Update run the normal
            // expiry, including the invincibility grant. With no active shield, only the audio
            // stops.
            duration = totalTime + 1;
        }
    }
}
