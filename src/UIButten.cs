/*
 * Draws an immediate-mode overlay with the score, the coin count and a Pause button. The button
 * alternates between posting the PauseGame and ReturnGame string notifications, and paues records
 * which one was sent last.
 */
using UnityEngine;

public class UIButten : MonoBehaviour {
	bool paues=false;
	Player playerScript;
	NotificationCenter pauseCenter;

	void Start () {
		playerScript=Player.sharedPlayer();
		pauseCenter=NotificationCenter.DefaultCenter;
	}
	
	void Update () {
	}

	void OnGUI(){
		// The score is truncated, so 99.9 shows as 99.
		GUI.TextField(new Rect(10,10,100,20),"Score:"+(int)playerScript.score,25);
		GUI.TextField(new Rect(10,30,100,20),"Coin:"+playerScript.coin,25);
		if(GUI.Button(new Rect(1150,475,50,50),"Pause")){
			if(!paues){
				PauseGame();
			}else if(paues){
				ReturnGame();
			}
		}
	}
			
	void PauseGame(){
		paues=true;
		Debug.Log("PauseGame");
		pauseCenter.PostNotification(this,"PauseGame",null);
	}

	void ReturnGame(){
		paues=false;
		Debug.Log("ReturnGame");
		pauseCenter.PostNotification(this,"ReturnGame",null);
	}
}
