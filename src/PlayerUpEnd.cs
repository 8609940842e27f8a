using UnityEngine;

/*
 * 爬升车动点
 */
public class PlayerUpEnd : MonoBehaviour {

    Player playerScript;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Ends a climb: vertical speed is cleared and gravity becomes -14, the opposite sign to the
    /// glide end.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            playerScript.velocityY = 0;
            playerScript.gravity = -14f;
            playerScript.upFactorSwitch = false;
            Debug.Log("up glide End!");
        }
    }

}
