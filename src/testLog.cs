using UnityEngine;

public class testLog : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Logs every frame. Unity compares Vector3 approximately, so a position within about 1e-5
        // of the origin takes the else branch.
        if (transform.position != Vector3.zero)
        {
			Debug.Log("nonono");

        }
        else 
        {
			Debug.Log("yesyesyes");
		}
	}
}
