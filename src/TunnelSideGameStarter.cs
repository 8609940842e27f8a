using UnityEngine;

public class TunnelSideGameStarter : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		// Only the collider named PlayerNoumenon starts the tunnel camera. All other colliders are
		// ignored.
		if (other.gameObject.name.Equals("PlayerNoumenon")) {
			Player player = Player.sharedPlayer();
			player.GetComponent<TunnelSideGameManager>().StartTunnelSideGame();
		}
	}

}
