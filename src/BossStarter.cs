/*
 * Starts a boss encounter when the player object enters this trigger outside boss mode. It cuts
 * short any running death rush, hides the pause icon, shows the boss warning and reports a
 * boss-battle KPI to the task service. The BossComing coroutine then plays the warning sound,
 * takes control from the player and tweens the camera's side offset. After 1.65 s it adds a
 * BossController to the player and creates the boss.
 */
using UnityEngine;
using System.Collections;

public class BossStarter : MonoBehaviour {

    public float cameraX;

    private Player playerScript;

    // Use this for initialization
	void Start () {
        playerScript = Player.sharedPlayer();
	}

    void OnTriggerEnter(Collider other)
    {        
        if (other.gameObject.name == "PlayerNoumenon" && !Player.sharedPlayer().GetIsBossMod())
        {
            // Any value other than -1 is replaced with 9999; -1 is left unchanged.
            if (playerScript.deathRushDuration != -1f)
            {
                playerScript.deathRushDuration = 9999f;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_PAUSE_ICON_HIDE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_BOSS_WARNING_SHOW);
            Debug.Log("!!!!!!!");
            ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYE_IN_BOSS_BATTLE,1);
            StartCoroutine(BossComing());
           
        }
    }

    IEnumerator BossComing()
    {
        Player.sharedPlayer().BossWarningAudio.Play();
        // Control is turned off here and is not turned back on anywhere in this class.
        Player.sharedPlayer().isControl = false;
        moveCarmeraToMid();
        yield return new WaitForSeconds(1.65f);
        Player.sharedPlayer().gameObject.AddComponent<BossController>().CreatBoss();
        yield return null;
    }

    private void moveCarmeraToMid()
    {
        
        float moveFloat=0; ;
        // Sets the camera's right offset from the player's lane: -1.9 for LEFT, 1.9 for RIGHT,
        // otherwise 0. The tween takes 0.6 s.
        if (Player.sharedPlayer().leftRightStatus == (LeftRightStatus.LEFT))
        {
        
            moveFloat = -1.9f;
        }
      else if (Player.sharedPlayer().leftRightStatus == (LeftRightStatus.RIGHT))
        {
            moveFloat = 1.9f;
        }
        else
        {
            moveFloat = 0f;
        }
        //in the mid
        Holoville.HOTween.HOTween.To(Player.sharedPlayer().roadFollower.followCamera, 0.6f, new Holoville.HOTween.TweenParms().Prop("cameraRightOffset", moveFloat));
        
    }

   
}
