/*
 * Trigger on an upward slope. When the player body enters, it starts the climb toward the parent's
 * recorded local y plus heightOffset. On exit it tells the player it has left the slope box.
 */
using UnityEngine;

public class Slope : MonoBehaviour {

    private SlopeResetter resetter;

    public float heightOffset = 5.3f;

    public float slopeUpRatio = 1;

    public bool shouldFallUponLeftRightTurn = true;

    void Awake()
    {
        resetter = transform.parent.gameObject.GetComponent<SlopeResetter>();
    }

    void OnTriggerEnter(Collider other)
    {
        // A second enter while the shared flag is still set is logged and the flag is cleared. The
        // block below then runs again and restarts the climb.
        if(other.gameObject.name == "PlayerNoumenon" && resetter.hasEntered)
        {
            Debug.LogWarning("slope error, probably because slope box is too thin");
            resetter.hasEntered = false;
        }

        if(other.gameObject.name == "PlayerNoumenon" && !resetter.hasEntered)
        {
            resetter.hasEntered = true;
            // Example: with a recorded localY of 2 and heightOffset 5.3, the player climbs toward
            // 7.3.
            float localY = GetComponentInParent<LocalYRecorder>().GetLocalY();
            Player.sharedPlayer().slopingVelocityYRatio = slopeUpRatio;
            Player.sharedPlayer().slopeUp(localY + heightOffset, shouldFallUponLeftRightTurn);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.sharedPlayer().leaveSlopeBox();
        }
    }
}
