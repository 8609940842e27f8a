using UnityEngine;

/*
 * 降落车动点
 */
public class PlayerDownStart : MonoBehaviour {

    Player playerScript;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only switches the glide on; the gravity and speed reset are left to the PlayerDownEnd
    /// trigger.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            playerScript.downFactorSwitch = true;
            Debug.Log("glide Start!");
        }
    }
}
