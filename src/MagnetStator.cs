/*
 * Magnet pickup: when the player body enters it outside success mode, it starts the magnet through
 * MagnetManager, hides itself and counts the collection.
 */
using UnityEngine;

public class MagnetStator : MonoBehaviour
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
            Player playerScript = Player.sharedPlayer();
            // Player collide with this
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.TOOL_IS_PLAYERGET_INGAME);
            playerScript.transform.GetComponent<MagnetManager>().OnMagnet();
            // Deactivating the pickup right after starting the magnet keeps it from firing again
            // until it is reactivated.
            gameObject.SetActive(false);
            Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_MAGNET_COLLECT, 1);
            Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_GET_ANY_TOOL, 1);  
        }
    }
}
