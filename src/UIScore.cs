/*
 * After init, shows the player's score every frame as a whole number with group separators;
 * 1234567.8 becomes 1,234,567 in a culture that uses commas.
 */
using UnityEngine;

public class UIScore : MonoBehaviour {
	Player playerScript;
	UILabel label;
	bool ready=false;

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
	}

	void Update () {
		if(ready){
			label.text=string.Format("{0:#,0}",(int)playerScript.score);
		}
	}

	void GameInitComplete(){
		playerScript=Player.sharedPlayer();
		label=this.gameObject.GetComponent<UILabel>();
		ready=true;
	}
}
