using UnityEngine;

/// <summary>
/// Trigger that only logs the name of whatever collider enters it; it changes no game state.
/// </summary>
public class WideObstacle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider collider)
    {
        Debug.Log("wide touches " + collider.gameObject.name);
    }
}
