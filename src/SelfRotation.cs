using UnityEngine;

public class SelfRotation : MonoBehaviour {
    
    public Vector3 rotation;
    
    public bool isStartRandomZ;

    // Use this for initialization
    void Start () 
	{

        if (isStartRandomZ)
        {
            // Random start angle from 1 to 179 degrees, so copies do not spin in sync.
            int randomZ = Random.Range(1, 180);

            transform.localEulerAngles = new Vector3(0, 0, randomZ);
        }

    }

    // Update is called once per frame
    void Update () {

        // Scaled by Player.dt rather than Time.deltaTime, so the spin follows the game's own time
        // step.
        transform.Rotate(rotation * Player.dt);
    }
}
