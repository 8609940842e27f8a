/*
 * Switches FollowCamera to a tunnel side view and back. StartTunnelSideGame saves yaw, distance,
 * heightBackUp, the local offset z and the far clip, then tweens to fixed values.
 * EndTunnelSideGame tweens back to the saved values. inTunnel stops a second start from
 * overwriting the saved values.
 */
using UnityEngine;
using Holoville.HOTween;

public class TunnelSideGameManager : MonoBehaviour {

	private float yawBackup;
	private float distanceBackup;
	private float heightBackup;
	private float localOffsetZBackup;
	private float cameraFarClipBackup;
	private bool inTunnel;
	private float transitionTime = 0.8f;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public void StartTunnelSideGame() {
		Debug.Log("tunnel start");
		if (inTunnel)   return;
		inTunnel = true;
		FollowCamera followCamera =  Player.sharedPlayer().roadFollower.followCamera;
		cameraFarClipBackup = Camera.main.farClipPlane;
		Camera.main.farClipPlane = 400f;
		// Scales tween time by road speed. Speed 25 gives 0.8 s and speed 50 gives 0.4 s.
		float timeScale = 1f / (Player.sharedPlayer().roadFollower.speed / 25f);
		yawBackup = followCamera.yaw;
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("yaw", -35));
		distanceBackup = followCamera.distance;
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("distance", -25.5f));
		heightBackup = followCamera.heightBackUp;
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("heightBackUp", 0));
		localOffsetZBackup = followCamera.localOffsetAfterAiming.z;
		// The tween replaces the whole offset vector, so x and y go to 0. The end tween restores
		// only z, keeping x and y at 0.
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("localOffsetAfterAiming", new Vector3(0, 0, 5)));

	}
	public void EndTunnelSideGame() {
		inTunnel = false;
		FollowCamera followCamera =  Player.sharedPlayer().roadFollower.followCamera;
		// The far clip is set back at once, without a tween.
		Camera.main.farClipPlane = cameraFarClipBackup;
		float timeScale = 1f / (Player.sharedPlayer().roadFollower.speed / 25f);
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("yaw", yawBackup));
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("distance", distanceBackup));
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("heightBackUp", heightBackup));
		HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("localOffsetAfterAiming", new Vector3(0, 0, localOffsetZBackup)));
	}

	public bool GetIsInTunnel() {
		return inTunnel;
	}
}
