using UnityEngine;

/// <summary>
/// No behaviour; a placeholder component.
/// </summary>
public class ResultDistance : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
