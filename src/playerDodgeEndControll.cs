/*
 * Closing trigger for the dodge sequence: on player contact it counts a narrow dodge when one is
 * pending and the player is alive, not invincible and not enlarging, then clears the shared static
 * flags.
 */
using UnityEngine;

public class playerDodgeEndControll : MonoBehaviour
{
	private Player playerScript;

	void Awake() {
		playerScript = Player.sharedPlayer ();
	}

	void Update() { 
		
	}

	void OnTriggerEnter(Collider other) { 
		if (other.gameObject.name == "PlayerNoumenon") {
			// A dying player skips the stat and also leaves the flags untouched.
			if (Player.sharedPlayer ().fallDie || Player.sharedPlayer().crashDie) {
				return;
			}

			if (Player.isDodge && (!playerScript.invincibleBuff) && (playerScript.alive) && (!playerScript.enlarge.isEnlarging())) {
				Debug.LogError ("惊险闪避了");
				//惊险闪避
				Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_DODGE, 1);
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_NARROWLY_DODGE_SHOW);
			}
			Player.isDodge = false;
			Player.isAlreadySwimDown = false;
			playerDodgeControllOther.canXiaZuan = false;
		}

	}
}
