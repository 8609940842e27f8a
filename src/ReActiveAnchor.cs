/*
 * Switches on this object's UIAnchor once, at start.
 */
using UnityEngine;

public class ReActiveAnchor : MonoBehaviour {

	void Start () 
	{
		transform.GetComponent<UIAnchor>().enabled = true;
	}
	
	void Update () 
	{
	
	}
}
