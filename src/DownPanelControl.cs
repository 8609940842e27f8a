/*
 * Slides its first child between two heights on each "DownPanel" notification, and tracks which
 * one it is at in the public active flag that ConfirmButtonControl reads.
 */
using Holoville.HOTween;
using UnityEngine;
public class DownPanelControl : MonoBehaviour 
{
    private float EndPositionY = 142.72f;
    public bool active;
	private Vector3 tagate;
	private Vector3 orginal;
	
    void Start () 
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "DownPanel");
	
	}
	
	void Update () 
	{
	
	}


    public void DownPanel()
    {
        // Inactive tweens to y -389 and sets active; active tweens back to -469; each move takes
        // 0.3 seconds.
        if (!active)
        {
            HOTween.To(transform.GetChild(0), 0.3f, "localPosition", new Vector3(0,-389, 0));
            active = true;
        }
        else if (active == true)
        {
            HOTween.To(transform.GetChild(0), 0.3f, "localPosition", new Vector3(0, -469, 0));
            active = false;
        }
    }
}
