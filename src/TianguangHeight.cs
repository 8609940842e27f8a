using UnityEngine;

/// <summary>
/// Keeps this object one unit below the player's local height each frame, except during the death
/// animation.
/// </summary>
public class TianguangHeight : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

        if (Player.sharedPlayer() != null && !Player.sharedPlayer().inDieAnimation)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, Player.sharedPlayer().transform.localPosition.y - 1, transform.localPosition.z);
        }
	}
}
