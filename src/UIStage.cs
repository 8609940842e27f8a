/*
 * On Start, publishes this object as Globe.ListPanel and its child count as list_count. It sets
 * list_offset to the world-space width of Globe.screenWorldWidth pixels at mid-screen on the
 * camera's z = 0 plane, and resets the current page to 0.
 */
using UnityEngine;

public class UIStage : MonoBehaviour {
    private Vector3 A;
    private Vector3 B;
    
    void Start()
    {
        Globe.ListPanel = gameObject;
        Globe.list_count = transform.childCount;
        Debug.Log("+++++++++++++++++++++++++++" + Globe.list_count);

        A = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height/2, -Camera.main.transform.position.z));
        B = Camera.main.ScreenToWorldPoint(new Vector3(0+1.0f*Globe.screenWorldWidth, Screen.height/2, -Camera.main.transform.position.z));
        Globe.list_offset = B.x - A.x; 
        Globe.list_currentIndex = 0;
    }


    void Update()
    {
    }
}
