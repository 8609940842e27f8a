/*
 * Switches the task page to the main tab: main tab children 0 and 2 are shown and child 1 hidden,
 * with the daily tab set the other way round.
 */
using UnityEngine;

public class MainTaskTab : MonoBehaviour {

	/// <summary>
	/// Set in Start to this object's parent.
	/// </summary>
	private GameObject controlActive;//控制 提示和高亮 显示状态
	// Use this for initialization
	void Start () {
		controlActive=(transform.parent.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Click(){
		GameObject mainTaskTab = GameObject.Find("0-MainTaskTab");
		GameObject dailyTaskTab = GameObject.Find("1-DailyTaskTab");
		
		mainTaskTab.transform.GetChild(0).gameObject.SetActive(true);
		mainTaskTab.transform.GetChild(1).gameObject.SetActive(false);
		mainTaskTab.transform.GetChild(2).gameObject.SetActive(true);

		dailyTaskTab.transform.GetChild(0).gameObject.SetActive(false);
		dailyTaskTab.transform.GetChild(1).gameObject.SetActive(true);
		dailyTaskTab.transform.GetChild(2).gameObject.SetActive(false);
	}
}
