using UnityEngine;

public class ResuigenceClose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        // Closes the panel that owns this button.
        transform.parent.gameObject.SetActive(false);
    }
}
