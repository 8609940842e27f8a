using UnityEngine;

/*
 * 爬升车动点
 */
public class PlayerUpStart : MonoBehaviour {

    Player playerScript;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only switches the climb on; the reset of speed and gravity is left to the PlayerUpEnd
    /// trigger.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            playerScript.upFactorSwitch = true;
            Debug.Log("glide Start!");
        }
    }
}
