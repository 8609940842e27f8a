using UnityEngine;

/*
 * 降落车动点
 */
public class PlayerDownEnd : MonoBehaviour {

    Player playerScript;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Ends a glide: vertical speed is cleared and gravity is set to a positive 14, the opposite
    /// sign to the -14 set when a climb ends.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            playerScript.velocityY = 0;
            playerScript.gravity = 14f;
            playerScript.downFactorSwitch = false;
            Debug.Log("glide End!");
        }
    }

}
