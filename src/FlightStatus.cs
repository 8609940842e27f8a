/*
 * Runs the player's flight phase. FlightStarter sends the player to the sea route, fills energy
 * and shows the flight bar, and StartFlightGame lifts this object to flightEndHeight after 1.5 s.
 * Each frame, Update drains energy, refreshes the bar and its label, and steers the player
 * sideways from the filtered device tilt. Empty energy, or an outside EndFlight call, sets
 * startFall. Once the player drops below Player.seaHeight, the road route and the ground levels
 * saved in FlightStarter are restored and isFlight is cleared. Start must run before
 * FlightStarter, because it looks up the bar objects that FlightStarter and Update use.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
/// <summary>
/// 玩家兔子乘坐的飞行系统所需的飞行状态
/// </summary>
public enum PressRotation{
	LEFT,
	RIGHT,
	MIDDLE
}
public class FlightStatus : MonoBehaviour {
	public float flightStartHeight = 10;
	/// <summary>
	/// Flightstarter writes the player's y here on pickup. The landing step in Update puts the
	/// player one unit above this value.
	/// </summary>
	public static float lastFlightStarterY = 0.0f; 
	private Player playerScript;
	/// <summary>
	/// Flight energy. FlightStarter sets it to 1, or to 0.7 while guide index 14 is active. Update
	/// drains it, and AddFlightEnergy caps it at 1.
	/// </summary>
	private float energy;
	/// <summary>
	/// FlightStarter sets this as the player's height above the waypoint, and StartFlightGame uses
	/// it as this object's y.
	/// </summary>
	private float flightEndHeight = 30.40905f;
	private float flightRiseTime = 1f;
	private float flightTotalTime = 200f;
	private float flightTimng = 0f;
	/// <summary>
	/// Read once in Start and put back on landing, so the player's normal height above the waypoint
	/// survives the flight.
	/// </summary>
	private float backupHeightAboveWaypoint;
	private float rotationOffset;
	private float randomLerpTime;
	private PressRotation rotationStatus = PressRotation.MIDDLE;
	private float randomIntervalTime = 4;
	private float randomDirection;
	private GameObject flightEnergyTX;
	private Material flyEnergy;
	private UILabel energValue;
	private Tweener flyEnergyBgTweener;
	private Vector3 flightBarPosBackup;
	private float veloctyRotation;
	//  最大旋转度数
	private static float dieRotation = 100f;
	private static int flightBarLength = 135;
	private int barLength;
	private GameObject flightBarParent;
	private bool startFall;
	private bool isCloudCome;
	public static Vector3 dumpPower;
	/// <summary>
	/// Weight of the newest tilt sample in the low-pass filter. The older filtered value keeps the
	/// remaining 0.55.
	/// </summary>
	private float lowPassNowPercent = 0.45f;
	private bool isPlayEnergyTX;
	private float scale = 0.59f;
	/// <summary>
	/// Both ground-level backups are taken in FlightStarter and written back to the player on
	/// landing.
	/// </summary>
	private float currentGroundLevelBackup;
	private float cameraGroundLevelBackup;
	//  判断是否动态调整方向的滤波器  
	private Vector3 lowPassFilter;
	//边界
	private float LEFT_BOUND = -2.9f;
	private float RIGHT_BOUND = 2.9f;
	
	public float GetFlightEnergy () {
		return energy;
	}

	/// <summary>
	/// Adds energy and clamps it at 1. For example, 0.9 plus 0.3 gives 1, not 1.2.
	/// </summary>
	public void AddFlightEnergy (float delta) {
		energy += delta;
		if (energy > 1f) {
			energy = 1f;
		}
	}
	// Use this for initialization
	void Start () {
		rotationOffset = 0;
		playerScript = Player.sharedPlayer ();
		// Registers for the notification that Flightstarter posts when the player touches a
		// starter.
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.STATUS_FLIGHT_STATRTER);
		backupHeightAboveWaypoint = playerScript.getHeightAboveWaypoint();
		// GameObject.Find returns only active objects, so each object is looked up before it is
		// deactivated.
		flightEnergyTX = GameObject.Find("feixingnengliangxiaoshi");
		flightEnergyTX.SetActive(false);
		flightBarParent = GameObject.Find("FlightBar");
		flightBarParent.SetActive(false);
		flyEnergy = flightBarParent.transform.Find("FlyEnergy").transform.GetChild(0).renderer.material;
		flyEnergy.renderQueue = 1000;
		energValue = flightBarParent.transform.Find("FlyEnergy").transform.Find("EnergyValue").GetComponent<UILabel>();
		flightBarPosBackup = flightBarParent.transform.position;
		veloctyRotation = flightBarLength/dieRotation;

	}

	/// <summary>
	/// Sets startFall and gives control and normal gravity back, but leaves isFlight set. The
	/// flight really ends only when Update sees the player below sea height.
	/// </summary>
	public void EndFlight() {
		startFall = true;
		playerScript.isControl = true;
		playerScript.gravity = playerScript.normalGravity;

		if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 14) {
			ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		}

	}
	// Update is called once per frame
	void Update () {

		if(Player.sharedPlayer().isSuccessMode) {
			return;
		}

	    //飞行教程
		if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 45
			&& ServiceFactory.SharedFactory.GetGuideService().GetGuideStep() == 0) {
			if(Input.acceleration.x > 0.4f) {
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_NOTIFI_FLY_GUIDE_TO_NEXT); //next step
			} else if (Input.acceleration.x < -0.4f) {
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_NOTIFI_FLY_GUIDE_TO_NEXT); //next step
			}
		    } 

		//当玩家飞行系统开启中
		if (playerScript.isFlight) {
			// While energy stays at 0 or below, EndFlight runs every frame. isCloudCome stops the
			// cloud effect from being posted again.
			if (energy <= 0f) {
				EndFlight();
				if (!isCloudCome) {
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CLOUD_EFFECT_SHOW);
					isCloudCome = true;
				}
			}
		}

		// Everything below, including the landing check, is frozen while the game is paused.
		if (playerScript.isFlight && !playerScript.isPause) {
			//飞行计时
			flightTimng += Player.dt;
			// Energy drains at 0.065 per unit of Player.dt, reduced by the skill factor. With no
			// reduction, a full bar lasts 1 / 0.065, about 15.4 units.
			energy -= 0.065f * Player.dt * (1 - ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusEnergyConsumptionDown());
			//飞行状态条对应的量
			flyEnergy.SetFloat("_Alpha", energy);
			
			if (energy > 0) {
				// The low-energy effect turns on below 0.3 and off again above 0.3. isPlayEnergyTX
				// limits SetActive to actual changes.
				if (energy > 0.3f && energy < 1f && isPlayEnergyTX) {
					flightEnergyTX.SetActive(false);
					isPlayEnergyTX = false;
				}
				else if (energy < 0.3f && !isPlayEnergyTX) {
					flightEnergyTX.SetActive(true);
					isPlayEnergyTX = true;
				}
				// Shows energy as a whole percent, so 0.456 displays as 46.
				energValue.text = (energy * 100).ToString("f0");
			}
			else {
				energValue.text = "0";
			}
			//根据重力感应改变位置
			dumpPower = Input.acceleration * scale;
			// Exponential smoothing of the scaled tilt. Holding x = 1 gives a raw value of 0.59,
			// and the filter reads 0.2655 after one frame and 0.4115 after two.
			lowPassFilter = lowPassNowPercent * dumpPower + (1 - lowPassNowPercent) * lowPassFilter;
			
			// FlightStarter sets isStop, and StartFlightGame clears it, so steering waits out the
			// 1.5 s rise.
			if (!playerScript.isStop) {
				
				if (lowPassFilter.x < 0) {
					if (playerScript.transform.localPosition.x > LEFT_BOUND) {
						// The step is added to x and clamped. For example, x 2.8 plus 0.3 stops at
						// 2.9. The camera follows at x times cameraLeftRightRatio.
						float finalOffset = Mathf.Max(playerScript.transform.localPosition.x+lowPassFilter.x,LEFT_BOUND);
						playerScript.CameraPositionX = finalOffset*playerScript.cameraLeftRightRatio;
						
						playerScript.transform.localPosition = new Vector3(finalOffset,
						                                      playerScript.transform.localPosition.y, playerScript.transform.localPosition.z);
					}
				}
				
				if (lowPassFilter.x >= 0) {
					if (playerScript.transform.localPosition.x < RIGHT_BOUND) {
						float finalOffset = Mathf.Min(playerScript.transform.localPosition.x+lowPassFilter.x,RIGHT_BOUND);
						playerScript.CameraPositionX = finalOffset*playerScript.cameraLeftRightRatio;
						
						playerScript.transform.localPosition = new Vector3(finalOffset,
						                                      playerScript.transform.localPosition.y, playerScript.transform.localPosition.z);
					}
				}
				
			}
			
			// Landing: move back to the road route, reset vertical motion, restore the saved
			// levels, put the player at the starter's height with zero roll, then clear isFlight
			// and hide the bar.
			if (startFall) {
				if (playerScript.transform.localPosition.y < Player.seaHeight) {
					playerScript.TransmitToRoad();
					playerScript.gravity = Player.sharedPlayer().normalGravity;
					playerScript.velocityY = 0f;
					playerScript.setHeightAboveWaypoint(backupHeightAboveWaypoint);
					playerScript.currentGroundLevel = currentGroundLevelBackup;
					playerScript.cameraGroundLevel = cameraGroundLevelBackup;
					playerScript.transform.localPosition = new Vector3(playerScript.transform.localPosition.x, FlightStatus.lastFlightStarterY+1, 0);
					playerScript.transform.localEulerAngles = new Vector3(playerScript.transform.localEulerAngles.x, playerScript.transform.localEulerAngles.y, 0f);
					
					playerScript.isFlight = false;
					flightTimng = 0f;
					flightBarParent.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Scales energy by 1 plus num, with no upper limit. For example, 0.5 with num 0.2 becomes 0.6.
	/// </summary>
	public void UpdataEnergyIncreaseWithPercent (float num) {
		energy += energy * num;
	}

	/// <summary>
	/// Starts a flight. The camera ground level is saved before its tween is aborted. isStop and
	/// isControl lock the player until StartFlightGame releases the lock.
	/// </summary>
	public void FlightStarter () {
		Debug.Log ("start fight");
		cameraGroundLevelBackup = playerScript.cameraGroundLevel;
		playerScript.abortTweenCameraGroundLevel();
		playerScript.isFlight = true;
		playerScript.TransmitToSea();
		playerScript.isStop=true;
		playerScript.isControl = false;
		currentGroundLevelBackup = Player.sharedPlayer().currentGroundLevel;
		playerScript.setHeightAboveWaypoint(flightEndHeight);
		energy = 1f;

		if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 14) {
			energy = 0.7f;
		}

		startFall = false;
		Camera.main.GetComponent<Animation>().Play("playerFly");

		// Child 3 of the player is hidden here. StartFlightGame later re-enables child 3 of this
		// object's transform.
		playerScript.transform.GetChild(3).gameObject.SetActive(false);

		StartCoroutine(PlayEntryEffect());

		Debug.Log("start StartCoroutine StartFlightGame");

		StartCoroutine(StartFlightGame());
		flightBarParent.SetActive(true);

		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_RESET_SEA_PATTERN);
	}

	private IEnumerator PlayEntryEffect()
	{
		// A zero-second wait defers the particle setup to a later frame.
		yield return new WaitForSeconds(0f);

		// The entry effect is parented under child 5 of the current path's parent and destroyed
		// after 2 seconds.
		GameObject particleContainer = Player.sharedPlayer().roadFollower.pathScript.transform.parent.GetChild(5).gameObject;

		GameObject particle = Instantiate(Resources.Load("PrimitiveObjects/0_chuansongmen_start")) as GameObject;
		particle.transform.parent = particleContainer.transform;
		particle.transform.localPosition = new Vector3(0, 0, 0);

		yield return new WaitForSeconds(2);

		Destroy(particle);
	}
	
    /// <summary>
    /// After 1.5 s, this object is placed at flightEndHeight, gravity and vertical speed are
    /// zeroed, and isStop is released so tilt steering starts.
    /// </summary>
    private IEnumerator StartFlightGame () {
		yield return new WaitForSeconds(1.5f);
		transform.localPosition = new Vector3(playerScript.transform.localPosition.x, flightEndHeight, playerScript.transform.localPosition.z);
		playerScript.gravity = 0.0f;
		playerScript.velocityY = 0.0f;
		playerScript.isStop=false;
		
		transform.GetChild(3).gameObject.SetActive(true);
	}

}
