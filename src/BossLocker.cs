/*
 * Sets the player's target-lock flags while the "PlayerNoumenon" object is inside this trigger in
 * boss mode, and shows the parent's first child to match. On exit it clears those flags and hides
 * that child again. While the player stays inside with isReadyAttack set, it asks the parent's
 * BossAttacker once to adjust attack height; isAttacked blocks repeats, and OnEnable clears it.
 * Entry also runs a guide step that can pause the player and post a finger-guide notification.
 */
using UnityEngine;

public class BossLocker : MonoBehaviour {
    /// <summary>
    /// Set after the first height adjustment. OnTriggerStay runs on every physics step while the
    /// player overlaps, so this flag limits the adjustment to once per enable.
    /// </summary>
    public bool isAttacked = false;
    /// <summary>
    /// When true, entry and exit touch only the midair lock. When false, the ground and midair
    /// locks are set or cleared together.
    /// </summary>
    public bool isMidair;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            // Outside boss mode, entry changes neither the lock flags nor the child 0 indicator,
            // and the guide step is skipped.
            if (!Player.sharedPlayer().GetIsBossMod())
            {
                return;
            }
            if (isMidair)
            {
                Player.sharedPlayer().isMidairTargetlock = true;
            }
            else
            {
                Player.sharedPlayer().isGroundTargetlock = true;
                Player.sharedPlayer().isMidairTargetlock = true;
            }          
            Guide();
            transform.parent.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Clears the same flags that entry set for this isMidair value. Unlike entry, it does not
    /// check boss mode.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            if (isMidair)
            {
                Player.sharedPlayer().isMidairTargetlock = false;
                Debug.Log("!2222222222");
            }
            else
            {
                Player.sharedPlayer().isGroundTargetlock = false;
                Player.sharedPlayer().isMidairTargetlock = false;
            }            
            transform.parent.GetChild(0).gameObject.SetActive(false);
        }
    }

    void OnTriggerStay(Collider other)
    {   
        if (other.gameObject.name == "PlayerNoumenon" && isAttacked == false && Player.sharedPlayer() != null && Player.sharedPlayer().isReadyAttack == true )
        {
            transform.parent.GetComponent<BossAttacker>().PlayerAttackHigetAdjusting();
            isAttacked = true;
            Debug.Log("hash======="+GetHashCode());
        }
    }
    void OnEnable()
    {
        isAttacked = false;//fix技能被吸了之后无法使用。
    }

    /// <summary>
    /// Runs when the guide index is 49 or the game is not in challenge mode, and only while guide
    /// step 49 or 50 is still marked first-time.
    /// </summary>
    void Guide()
    {
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 49 || ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameModeService.CHALLANGE_MODE)
        {
            if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(50) || ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(49))
            {
                Debug.Log("<color=teal>11111111111111111111</color> ");
                // If steps 49 and 50 are both still first-time, step 49 is marked shown and the
                // index moves to 49. The else branch runs only when 50 is still first-time and 49
                // is not; with 49 first-time and 50 not, nothing happens.
                if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(49) && ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(50))
                {
                    GuideFingerController.IntroIndex = 2;


                    Player.sharedPlayer().introPause = true;
                    ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(49);
                    ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(49);
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
                    Debug.Log("<color=teal>222222222222222222222</color> ");
                }
                else if (!ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(49) || ServiceFactory.SharedFactory.GetGuideService().GetIsFirstLigtGuide(50))
                {

                    // Only the locker whose grandparent is named "BossModeAttackerObj_H" advances
                    // to step 50, so other lockers do nothing in this case.
                    if (transform.parent.parent.name == "BossModeAttackerObj_H")
                    {
                        GuideFingerController.IntroIndex = 2;
                        Player.sharedPlayer().introPause = true;
                        ServiceFactory.SharedFactory.GetGuideService().SetIsFirstLigtGuide(50);
                        ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(50);
                        Debug.Log("<color=teal>3333333333333333333333=" + transform.parent.parent.name + "</color> ");
                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
                    }
                }
            }
        }    

    }
}
