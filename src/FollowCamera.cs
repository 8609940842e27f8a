/*
 * Places a camera rig relative to targetObject on every LateUpdate while shouldFollowCamera is
 * set. Apply offsets the rig along the target's forward and up axes, aims it back at the target
 * and shifts it sideways. It then orbits the rig around the target's parent by pitch and yaw,
 * using three helper objects. Other scripts tween yaw, pitch, backward, distance and
 * localOffsetAfterAiming, so changes to those fields show up in the next Apply. Start also sets
 * the clip plane and fog unless followPositionOnly is set.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {

	private GameObject dummyTarget;
	private GameObject dummyCamera;
	private GameObject dummyCenter;


	public float distance = 7.0f;
	public float height = 3.0f;

	public float distanceBackUp;
	public float heightBackUp = 3.0f;
	public float backward;
	public float finalHeightBackup;

	public float yaw;
	public float pitch;

	public float jumpCameraTargetHeightRatio = 0.5f;
	public float jumpCameraHeightRatio = 0.35f;

	public Transform cameraTransform;

	public GameObject targetObject;

	public float cameraBaseFront = 0;
	public float cameraBaseHeight = 0;
	
	public float cameraFarClip = 110;

	public bool shouldFollowCamera = true;

	public Color fogColor;
	public float fogDensity = 0;
	public float fogStart = 0;
	public float fogEnd = 0;

	public Vector3 localOffsetAfterAiming;

	public float skyboxRotationRatio;
	public float skyboxRotationX;

	public bool followPositionOnly;
	public float cameraRightOffset;

	void Awake(){
		// If no rig is assigned, the parent of the main camera is moved.
		if (cameraTransform == null) {
						cameraTransform = Camera.main.transform.parent;
		}
		
		dummyTarget = new GameObject ("dummy target");
		dummyCamera = new GameObject ("dummy camera");
		dummyCenter = new GameObject ("dummy center");
	}

	// Use this for initialization
	public void Start () {
		if (!followPositionOnly) {
			AdjustCamera();
		}

		finalHeightBackup = heightBackUp;
		distanceBackUp = distance;
	}

	public void AdjustCamera() {
		Camera.main.farClipPlane = cameraFarClip;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogDensity = fogDensity;
		RenderSettings.fogStartDistance = fogStart;
		RenderSettings.fogEndDistance = fogEnd;
	}


	// this is designed for level editing. 
	// it sets up the camera dynamically by the orientating of the camera in the editing scene.
	public void SetupCameraByPosition () {
		// Picks a point 10 units along the camera's view. For a camera at y 5, z -10 looking along
		// (0, -0.6, 0.8), that point is y -1, z -2, giving height 6 and distance -8.
		Vector3 cameraForwardVector = cameraTransform.forward.normalized;

		float cameraTargetY = cameraTransform.position.y + cameraForwardVector.y * 10.0f;

		float cameraTargetZ = cameraTransform.position.z + cameraForwardVector.z * 10.0f;

		GameObject player = GameObject.Find("Player");
		
		// The base front and height are measured from the object named Player to the aimed point.
		float targetHeight = cameraTargetY - player.transform.position.y;
		float front = cameraTargetZ - player.transform.position.z;

		cameraBaseFront = front;
		cameraBaseHeight = targetHeight;

		float offsetY = cameraTransform.position.y - cameraTargetY;
		float offsetZ = cameraTransform.position.z - cameraTargetZ;

		distance = offsetZ;
		height = offsetY;
		heightBackUp = height;
	}
	
	void Update () {
	}
	
	void Apply () {

		cameraTransform.position = targetObject.transform.position;
		// backward pulls the camera back along forward and raises it by the same amount.
		cameraTransform.position += targetObject.transform.forward * (distance - backward);
		cameraTransform.position += targetObject.transform.up * (height + backward);

		// Orients the rig to look along the target's forward, then turns that view so it points at
		// the target.
		cameraTransform.rotation = Quaternion.FromToRotation(targetObject.transform.forward, targetObject.transform.position - cameraTransform.position) * Quaternion.LookRotation(targetObject.transform.forward, targetObject.transform.up);

		cameraTransform.position += cameraTransform.right*-cameraRightOffset;

		// dummyCenter takes the pose of the target's parent. The target and camera poses are
		// stored as its children, which keeps their world poses when they are reparented.
		dummyCenter.transform.position = targetObject.transform.parent.position;
		dummyCenter.transform.rotation = targetObject.transform.parent.rotation;

		dummyTarget.transform.position = targetObject.transform.position;
		dummyTarget.transform.rotation = targetObject.transform.rotation;
		dummyTarget.transform.parent = dummyCenter.transform;

		dummyCamera.transform.position = cameraTransform.position;
		dummyCamera.transform.rotation = cameraTransform.rotation;
		dummyCamera.transform.parent = dummyCenter.transform;

		// Rotating dummyCenter by pitch and yaw swings the stored camera pose around the parent's
		// pivot.
		dummyCenter.transform.rotation = dummyCenter.transform.rotation * Quaternion.Euler(pitch, yaw, 0);
		
		cameraTransform.transform.position=dummyCamera.transform.position;
		cameraTransform.transform.rotation=dummyCamera.transform.rotation;
		// The after-aiming offset is added to localPosition along the world axes of the player's
		// parent.
		cameraTransform.transform.localPosition += localOffsetAfterAiming.x * Player.sharedPlayer().transform.parent.right
													+ localOffsetAfterAiming.y * Player.sharedPlayer().transform.parent.up
													+ localOffsetAfterAiming.z * Player.sharedPlayer().transform.parent.forward;

	}

	void LateUpdate () {
		if(!shouldFollowCamera) {
			return;
		}
		
		Apply();
		
	}
}
