/*
 * Draws the local diamond count in a small box at the screen's top-left corner.
 */
using UnityEngine;

public class LocalDiamond : MonoBehaviour {
	private int diamond;

	void Start () {
		
	}
	

	void Update () {
		
	}

	void OnGUI () {
		diamond = ServiceFactory.SharedFactory.GetUserInfoService().GetLocalDiamondCount();
		GUI.TextArea(new Rect(0, 0, 90, 30), diamond.ToString());
	}
}
