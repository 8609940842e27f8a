using UnityEngine;
public class MagnetTrigger : MonoBehaviour
{

    Magnet coinScript;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        // Only objects named exactly "Coin" are pulled; each one needs a Magnet component.
        if (other.gameObject.name == "Coin")
        {
            coinScript = other.gameObject.GetComponent<Magnet>();
            coinScript.Suck();
        }


    }
}
