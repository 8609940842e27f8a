/*
 * Each frame keeps this object at a fixed offset below the last child of a grid, using only the
 * summed y and z.
 */
using UnityEngine;

public class SetEndCloudePostion : MonoBehaviour {

	private GameObject girdGameObj;

	// Use this for initialization
	void Start () {
		girdGameObj = transform.parent.GetChild(0).GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		int num = girdGameObj.transform.childCount-1;
		// Needs at least two grid children; x is then forced to 0.
		if(num>0)
		{
			transform.localPosition = new Vector3(105,-320,0) + girdGameObj.transform.GetChild(num).localPosition + girdGameObj.transform.localPosition + girdGameObj.transform.parent.localPosition;
		    transform.localPosition = new Vector3(0,transform.localPosition.y,transform.localPosition.z);
		}
	}
}
