using UnityEngine;

public class TurnCameraEnd : MonoBehaviour {

	private TurningCamera turningCamera;
	public float transitionTime = 0.2f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name.Equals("PlayerNoumenon")) {
			// Looked up on the first hit and cached. The component lives on the road follower, not
			// on this trigger.
			if (turningCamera == null) {
				turningCamera = Player.sharedPlayer().roadFollower.GetComponent<TurningCamera>();
			}
			turningCamera.EndTurnCamera(transitionTime);
		}

	}
}
