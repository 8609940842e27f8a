/*
 * Trigger on a downward slope. On the player body's enter, it zeroes the player's gravity and
 * vertical speed and sets a negative slope ratio. It then starts the descent toward the parent's
 * recorded local y plus 1.
 */
using UnityEngine;

public class SlopeDown : MonoBehaviour {

    private SlopeResetter resetter;

    public float slopeUpRatio = 1;

    public bool shouldFallUponLeftRightTurn = true;

    void Awake()
    {
        resetter = transform.parent.gameObject.GetComponent<SlopeResetter>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Uses the same parent hasEntered flag as Slope; a repeat enter is logged and then
        // processed again.
        if (other.gameObject.name == "PlayerNoumenon" && resetter.hasEntered)
        {
            Debug.LogWarning("slope error, probably because slope box is too thin");
            resetter.hasEntered = false;
        }

        if (other.gameObject.name == "PlayerNoumenon" && !resetter.hasEntered)
        {
            resetter.hasEntered = true;
            float localY = GetComponentInParent<LocalYRecorder>().GetLocalY();            
            Player.sharedPlayer().gravity = 0;
            Player.sharedPlayer().velocityY = 0;
            // The ratio is negated for the descent, so a slopeUpRatio of 1 becomes -1.
            Player.sharedPlayer().slopingVelocityYRatio = -slopeUpRatio;
            Player.sharedPlayer().slopeDown(localY + 1f, shouldFallUponLeftRightTurn);             
        }
    }
}
