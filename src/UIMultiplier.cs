/*
 * Once GameInitComplete has run, writes the current score multiplier into the label every frame as
 * "x" plus one decimal, so 2 shows as x2.0.
 */
using UnityEngine;

public class UIMultiplier : MonoBehaviour {
	Player playerScript;
	UILabel label;
	bool ready=false;

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this , NotificationConstant.INGAME_GAME_INIT_COMPLETE);
	}

	void Update () {
		if(ready){
			label.text="x"+string.Format("{0:F1}" , playerScript.currentScoreMultiplier);
		}
	}

	void GameInitComplete()
	{
		playerScript = Player.sharedPlayer();
		label=this.gameObject.GetComponent<UILabel>();
		
		ready=true;
	}
}
