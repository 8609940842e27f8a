/*
 * Clicking this object loads the scene named templevel1, replacing the current one.
 */
using UnityEngine;

public class UIRestartGame : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnClick()
	{
		Application.LoadLevel("templevel1");
	}
}
