using UnityEngine;

public class testPositionFix : MonoBehaviour {
	public bool isFix;
	public GameObject Point;
	// Use this for initialization
	void Start () {

        Debug.Log("!!!!!!" + transform.position);

        // Reset here so the copy below runs once, even if isFix was ticked in the inspector.
        isFix = false;
	}
	
	// Update is called once per frame
	void Update () {
        // The copy happens on the first Update only. Point must be assigned, or this throws.
        if (!isFix)
        {
            Point.transform.position = transform.position;
			Debug.Log("change positon");
            isFix = true;
        }
         
        Debug.Log(transform.position);
	
	}
}
