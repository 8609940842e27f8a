/*
 * Trigger that passes its yaw, pitch, backward and transition time to the TurningCamera on the
 * player's road follower. It looks that component up on the first contact.
 */
using UnityEngine;

public class TurnCameraStart : MonoBehaviour {

	public float turnYaw = 0;
	public float turnPitch = 0;
	public float turnBackward = 0;
	public float transitionTime = 0.2f;

	private TurningCamera turningCamera;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name.Equals("PlayerNoumenon")) {
			if (turningCamera == null) {
				turningCamera = Player.sharedPlayer().roadFollower.GetComponent<TurningCamera>();
			}
			turningCamera.StartTurnCamera(turnYaw, turnPitch, turnBackward, transitionTime);
		}

	}
}
