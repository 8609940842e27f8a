/*
 * Lazily created, scene-persistent component that turns payment status strings into success, fail
 * or cancel notifications.
 */
using UnityEngine;

public class UnicomPaySdk : MonoBehaviour
{
    private static UnicomPaySdk _sharedInstance;
    public static UnicomPaySdk SharedCMCCSDK
    {
        get
        {
            // Uses Unity's object test, so a destroyed instance also triggers re-creation.
            if (!_sharedInstance)
            {
                GameObject gameObject = new GameObject("PayBackGameObejct");
                // Keeps the holder alive across scene loads so the instance stays reachable.
                GameObject.DontDestroyOnLoad(gameObject);
                _sharedInstance = gameObject.AddComponent<UnicomPaySdk>();
            }
            return _sharedInstance;
        }
    }

    public void Init()
    {
       
    }

    public void CallBackMessgae(string stuats)
    {


        if (stuats == "success")
        {
			Debug.Log("success");
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_SDK_PAY_SUCCESS);
		}
		else if (stuats == "fail")
        {
			Debug.Log("fail");
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_SDK_PAY_FAIL);
		}
		else if (stuats == "cancel")
        {
			Debug.Log("cancel");
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_SDK_PAY_CANCLE);
		}
		else
        {
			// Any other status is only logged; no notification goes out.
			Debug.Log("defult");
		}

	}


}
