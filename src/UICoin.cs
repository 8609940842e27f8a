/*
 * Writes the player's coin count into the attached label every frame, but only after
 * GameInitComplete has fetched the label and set ready.
 */
using UnityEngine;

public class UICoin : MonoBehaviour {
	Player playerScript;
	public UILabel label;
	float i=0;
	bool ready=false;

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this , NotificationConstant.INGAME_GAME_INIT_COMPLETE);
	}

	void Update () {
		if(ready)
		{
			label.text=Player.sharedPlayer().coin.ToString();
		}
	}

	void GameInitComplete()
	{
		playerScript=Player.sharedPlayer();
		label=this.gameObject.GetComponent<UILabel>();
		ready=true;
	}
}
