using UnityEngine;

public class DailyTaskRewardController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The page controller sits six parents up; changing the hierarchy depth breaks this lookup.
	/// The row name must be a task id.
	/// </summary>
	void SendRewardMessage(){
		int id = int.Parse(this.gameObject.name);
		this.transform.parent.parent.parent.parent.parent.parent.GetComponent<TaskPageController>().DailyTaskGetReward(id);
	}
}
