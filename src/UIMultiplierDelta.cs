/*
 * Every frame, shows the current score multiplier plus Player.TEAM_SCORE_MULTIPLIER_DELTA with one
 * decimal, starting right after Start without waiting for game init.
 */
using UnityEngine;

public class UIMultiplierDelta : MonoBehaviour {
	Player playerScript;
	UILabel label;
	bool ready=false;

	void Start () {
		playerScript = Player.sharedPlayer();
		label=this.gameObject.GetComponent<UILabel>();
	}

	void Update () {
        label.text = string.Format("{0:F1}", (playerScript.currentScoreMultiplier + Player.TEAM_SCORE_MULTIPLIER_DELTA));
	}

}
