/*
 * Switches the task page to the daily tab by toggling the first three children of the two tab
 * objects, found by name in the scene.
 */
using UnityEngine;

public class DailyTaskTab : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each child gets the opposite state to the one MainTaskTab.Click gives it.
	/// </summary>
	void Click(){
		GameObject mainTaskTab = GameObject.Find("0-MainTaskTab");
		GameObject dailyTaskTab = GameObject.Find("1-DailyTaskTab");

		mainTaskTab.transform.GetChild(0).gameObject.SetActive(false);
		mainTaskTab.transform.GetChild(1).gameObject.SetActive(true);
		mainTaskTab.transform.GetChild(2).gameObject.SetActive(false);
		
		dailyTaskTab.transform.GetChild(0).gameObject.SetActive(true);
		dailyTaskTab.transform.GetChild(1).gameObject.SetActive(false);
		dailyTaskTab.transform.GetChild(2).gameObject.SetActive(true);
	}
}
