/*
 * Handles the camera on turning paths. Awake registers for the turn start and finish
 * notifications. While isTurning is set and left-right movement is frozen, Update blends
 * CameraPositionX from its saved value to 0 by turning progress, and stops at progress 0.99.
 * StartTurnCamera and EndTurnCamera tween FollowCamera's yaw, pitch and backward away from their
 * saved values and back.
 */
using UnityEngine;
using Holoville.HOTween;

public class TurningCamera : MonoBehaviour {

	private RoadFollower roadFollower;
	private FollowCamera followCamera;
	private bool isTurning;
	private float cameraPositionXBackup;

	private float yawBackup;
	private float pitchBackup;
	private float distanceBackup;
	private float heightBackup;
	private float backwardBackup;
	private float localOffsetZBackup;
	public bool hasSwayedCamera;
	public bool hasEndSwayCamera;

	void Awake() {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_START_ON_TURNING_PATH);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_FINISH_ON_TURNING_PATH);
	}

	// Update is called once per frame
	void Update () {
		if (isTurning) {

			// The road follower and its FollowCamera are fetched on the first turning frame, not
			// in Awake.
			if (roadFollower == null) {
				roadFollower = Player.sharedPlayer().roadFollower;
				followCamera = Player.sharedPlayer().roadFollower.GetComponent<FollowCamera>();
			}
			if (Player.sharedPlayer().isFreezeLeftRight()) {
				// Linear blend toward 0. With a saved value of 2 and progress 0.5, CameraPositionX
				// is 1.
				Player.sharedPlayer().CameraPositionX = cameraPositionXBackup+(0-cameraPositionXBackup)*roadFollower.getTurningProgress();
			}
			

			if (roadFollower.getTurningProgress() >= 0.99) {
				finishOnTurningPath();
			}
		}
	}

	void startOnTurningPath() {
		isTurning = true;
		// The current CameraPositionX is saved as the starting point of the blend.
		cameraPositionXBackup = Player.sharedPlayer().CameraPositionX;
	}

	void finishOnTurningPath() {
		isTurning = false;
		Debug.Log("end turn");
		Debug.Log(Player.sharedPlayer().isFreezeLeftRight());
	}

	public void StartTurnCamera(float yaw, float pitch, float backward, float transitionTime) {
		hasSwayedCamera = true;
		FollowCamera followCamera =  Player.sharedPlayer().roadFollower.followCamera; 
		// Speed 25 keeps the given transitionTime, and faster roads shorten it in proportion.
		float timeScale = 1f / (Player.sharedPlayer().roadFollower.speed / 25f);
		// The saved values are what EndTurnCamera tweens back to.
		yawBackup = followCamera.yaw;
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("yaw", yaw));
		pitchBackup = followCamera.pitch;
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("pitch", pitch));
		backwardBackup = followCamera.backward;
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("backward", backward));
	}
	public void EndTurnCamera(float transitionTime) {
		hasEndSwayCamera = true;
		FollowCamera followCamera =  Player.sharedPlayer().roadFollower.followCamera; 
		float timeScale = 1f / (Player.sharedPlayer().roadFollower.speed / 25f);
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("yaw", yawBackup));
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("pitch", pitchBackup));
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("backward", backwardBackup));
	}
}
