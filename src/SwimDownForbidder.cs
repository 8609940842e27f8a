/*
 * Disables swimming down while the body named PlayerNoumenon is inside this trigger, and
 * re-enables it when it leaves.
 */
using UnityEngine;

public class SwimDownForbidder : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.sharedPlayer().SetCanSwimDown(false);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.sharedPlayer().SetCanSwimDown(true);
        }
    }
}
