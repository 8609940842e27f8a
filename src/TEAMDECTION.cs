using UnityEngine;

/// <summary>
/// Component with empty Start and Update; attaching it adds no behaviour.
/// </summary>
public class TEAMDECTION : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
