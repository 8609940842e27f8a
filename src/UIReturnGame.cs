/*
 * Each click toggles pause through the isPaues flag on the UIPause component of the object named
 * Button, so both scripts share one paused state. It posts the PauseGame or ReturnGame string
 * notification and shows or hides the WindowAnchor object, without touching Time.timeScale.
 */
using UnityEngine;

public class UIReturnGame : MonoBehaviour {
	private NotificationCenter pauseCenter;
	private GameObject window;
	private GameObject pauseButton;
	UIPause pauseScript;
	bool isPaues=true;

	void Start(){
		pauseCenter=NotificationCenter.DefaultCenter;
		window=GameObject.Find("WindowAnchor");
		pauseButton=GameObject.Find("Button");
		pauseScript=pauseButton.GetComponent<UIPause>();

	}

	void Update(){

	}

	void OnClick () {
		if(!pauseScript.isPaues){
			PauseGame();
			pauseScript.isPaues=true;
			window.SetActive(true);
		}else if(pauseScript.isPaues){
			ReturnGame();
			pauseScript.isPaues=false;
			window.SetActive(false);
		}		
	}

	void PauseGame(){
		Debug.Log("PauseGame");
		pauseCenter.PostNotification(this,"PauseGame",null);

	}

	void ReturnGame(){
		Debug.Log("ReturnGame");
		pauseCenter.PostNotification(this,"ReturnGame",null);

	}
}
