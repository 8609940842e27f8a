using UnityEngine;

/// <summary>
/// Trigger that sets the player's speed straight to 25 with no blend and no saved value.
/// </summary>
public class SpeedResetter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // Only the player's body collider named "PlayerNoumenon" counts; other colliders are
        // ignored.
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.sharedPlayer().roadFollower.speed = 25;
        }
    }
}
