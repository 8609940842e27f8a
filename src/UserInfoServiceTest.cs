/*
 * Checks the user info service at Start, logging true for each passing check and an error message
 * otherwise, then logs the strength count every 30 seconds.
 */
using UnityEngine;

public class UserInfoServiceTest : MonoBehaviour {

	public float duration;
	// Use this for initialization
	void Start () 
	{
		// The stored slot key is deleted first, and the expected results (slot 0 locked, strength
		// 5) assume the service's state after that deletion.
		PreviewLabs.PlayerPrefs.DeleteKey("SOLTS_KEY");
		if(ServiceFactory.SharedFactory.GetUserInfoService().IsSlotLocked(0))Debug.Log("true");
		else Debug.Log("error in IsSlotLocked");

		ServiceFactory.SharedFactory.GetUserInfoService().SetSlotLocked(1,true);
		if(ServiceFactory.SharedFactory.GetUserInfoService().IsSlotLocked(1))Debug.Log("true");
		else Debug.Log("error in SetSlotLocked");

		if(ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount()==5)Debug.Log("true");
		else Debug.Log("error in GetUserInfoService and CheckAndInitializeStrength");

		ServiceFactory.SharedFactory.GetUserInfoService().AddStrengthCount(-2,true);
		if(ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount()==3)Debug.Log("true");
		else Debug.Log("error in AddStrengthCount");
	}
	
	// Update is called once per frame
	void Update () 
	{
		duration+=Time.deltaTime;
		if(duration>=30)
		{
			Debug.Log(ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount());
			duration=0;
		}
	}
}
