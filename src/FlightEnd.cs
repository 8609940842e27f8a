using UnityEngine;

/// <summary>
/// 兔子乘坐的飞行系统结束
/// </summary>
public class FlightEnd : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Debug.Log("flight end!!!");
			// Starts the fall back to the road and shows the cloud effect. FlightStatus finishes
			// the landing once the runner is below sea height.
			Player.sharedPlayer().flightStatus.EndFlight();
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CLOUD_EFFECT_SHOW);
		}
	}
}
