using UnityEngine;

/// <summary>
/// Moves the swipe list one page forward.
/// </summary>
public class SideSlipNextButton : MonoBehaviour {
    
    public GameObject rolePanel;
    private UIStageItemMove uiStageItemMoveScript;
	// Use this for initialization
	void Start () {
        uiStageItemMoveScript = rolePanel.GetComponent<UIStageItemMove>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    private void OnClick()
    {
        uiStageItemMoveScript.nextPage();
    }
}
