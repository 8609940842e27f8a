/*
 * Sets a static flag when the player body enters this trigger; the dodge-end trigger clears it.
 */
using UnityEngine;

public class playerDodgeControllOther : MonoBehaviour
{
	private Player playerScript;

	void Start() {
		playerScript = Player.sharedPlayer ();
	}

	void Update() { 
		
	}
	public static bool canXiaZuan = false;
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "PlayerNoumenon"){
			canXiaZuan = true;
		}
	}

}
