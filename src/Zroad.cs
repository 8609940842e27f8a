using UnityEngine;

public class Zroad : MonoBehaviour {

	/// <summary>
	/// Public so the waypoint transforms can be set in the Unity inspector.
	/// </summary>
	public Transform[] aWaypoint;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
