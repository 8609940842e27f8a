/*
 * Shows an update prompt (child 0) when the new-version notification arrives; its download action
 * opens a page in the browser and then quits the application.
 */
using UnityEngine;

public class CheckNewVersionPanle : MonoBehaviour {

	// Use this for initialization
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.NEWVERSION_PANL_SHOW);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

   private void NewVersionPanlShow()
   {
       transform.GetChild(0).gameObject.SetActive(true);
   }
   private void GoToDownLoadNewVersion()
   {
       Application.OpenURL("http://android.myapp.com/myapp/detail.htm?apkName=com.tencent.tmgp.hdpk");
       // Quit comes after OpenURL so the browser request is issued before the app closes;
       // Application.Quit has no effect in the editor.
       Application.Quit();
   }
}
