using UnityEngine;

/// <summary>
/// Checks for illegal flying when the player enters, but takes no action in any case.
/// </summary>
public class TopKeeperSaver : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnTriggerEnter(Collider other)
    {      
        if (other.gameObject.name == "PlayerNoumenon")
        {
            if (Player.sharedPlayer().IsIllegalFlying())
            {
            }

        }

    }


}
