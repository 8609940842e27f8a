/*
 * Clicking this object loads the scene named UIMarket, replacing the current one.
 */
using UnityEngine;

public class UIReturnToMenu : MonoBehaviour {

	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnClick()
	{
		Application.LoadLevel("UIMarket");
	}
}
