/*
 * Shield pickup. When the player body touches it outside success mode, it posts a pickup
 * notification, starts the player's Shield and plays the shield sound. It then deactivates itself
 * and adds one to both the shield-collect and any-tool task stats.
 */
using UnityEngine;

namespace TDTK
{
    public class ShieldStarter : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.name == "PlayerNoumenon" && !Player.sharedPlayer().isSuccessMode)
            {
                Player mPlayer = Player.sharedPlayer();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.TOOL_IS_PLAYERGET_INGAME);
                mPlayer.GetComponent<Shield>().OnShield();
                mPlayer.shieldAudio.Play();
                // Deactivating the pickup means it can't trigger again until something reactivates
                // it.
                gameObject.SetActive(false);

                Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_SHIELD_COLLECT, 1f);
                Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_GET_ANY_TOOL, 1f);
            }
        }
    }
}
