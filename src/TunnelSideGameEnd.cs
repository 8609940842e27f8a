using UnityEngine;

public class TunnelSideGameEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Ends the tunnel side game when the player reaches this trigger; the player must have a
    /// TunnelSideGameManager.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player player = Player.sharedPlayer();
            player.GetComponent<TunnelSideGameManager>().EndTunnelSideGame();
        }
    }
}
