using UnityEngine;

public class TransferToXiang : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Does not start the switch while a rebirth is already switching the player.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {       
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player player = Player.sharedPlayer();
            if (!player.rebirthSwitchingToXiang)
                player.TransferToXiang();
        }
    }
}
