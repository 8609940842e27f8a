using UnityEngine;
using System.Collections;

public class TimeServiceTest : MonoBehaviour {


	/// <summary>
	/// A field initializer, so the service is built before Awake runs.
	/// </summary>
	TimeService timeService = new TimeService();
	void Awake()
	{

	}

	// Use this for initialization
	void Start () {
		print("存储3次抽卡");
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0))
		{
		}
	}


	/// <summary>
	/// Waits 5 seconds and then logs the remaining count stored under the key "Time".
	/// </summary>
	IEnumerator TimeService()
	{
		yield return new WaitForSeconds(5);
		int count=timeService.GetCountDownAmount("Time");
		print("还能抽奖的次数"+count);
		
	}
}
