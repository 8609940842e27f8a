/*
 * On click, hides the player-select control and the role panel, clears UIStageItemMove's shared
 * drag flag so no drag stays open, and posts the player-page-to-home notification.
 */
using UnityEngine;

public class ReturnHome : MonoBehaviour {

    public GameObject playerListControlActive;
    public GameObject uiPlayerSelectControl;
    public GameObject rolePanel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    private void OnClick()
    {
        uiPlayerSelectControl.SetActive(false);
        rolePanel.SetActive(false);
		UIStageItemMove.isOnDrag = false;
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_PLAYERPAGE_AND_HOME);
    }
}
