using UnityEngine;

public class XiangEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	void OnTriggerEnter(Collider other) {

		if(other.gameObject.name == "PlayerNoumenon") {
			// Counts one alley entry toward task goals each time the player passes through.
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_INTO_ALLEY, 1);
		}
	}

}
