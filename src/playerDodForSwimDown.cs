/*
 * When the player body enters this trigger, marks a dodge as pending only if the player has
 * already swum down, and clears it otherwise.
 */
using UnityEngine;

public class playerDodForSwimDown : MonoBehaviour
{
	private Player playerScript;
    private bool isSwimDown = false;
    private bool swimDownCheack = false;


	void Start() {
		playerScript = Player.sharedPlayer ();
	}



	void Update() { 
		
	}

	void OnTriggerEnter(Collider other) { 
		if(other.gameObject.name == "PlayerNoumenon"){
            if(!Player.isAlreadySwimDown)
            {
				Player.isDodge = false;
                
			}
			else
			{
				Player.isDodge = true;
			}
		
		}
	}

}
