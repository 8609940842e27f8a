/*
 * Shows and hides the team list panel, which is this object's first child, and registers for the
 * team-list show, hide and push-map-hide notifications in Start. Hiding also tells the page
 * underneath to refresh its team box, based on the current navigation step, and then asks the home
 * controller to recheck badge locks. The push-map variant only deactivates the panel and skips
 * both of those steps.
 */
using UnityEngine;

public class PlayerListPanelShow : MonoBehaviour {
	/// <summary>
	/// The first child of this object is the panel that every show and hide call toggles.
	/// </summary>
	private GameObject controlActive;//PlayerListControlActive
	private HomeControler homeControler;
	private NotificationCenter playerShowCenter;

	void Start()
	{
		playerShowCenter = NotificationCenter.DefaultCenter;
		playerShowCenter.AddObserver(this, NotificationConstant.UI_TEAM_LIST_SHOW);
		playerShowCenter.AddObserver(this, NotificationConstant.UI_TEAM_LIST_HIDE);
		playerShowCenter.AddObserver(this, NotificationConstant.UI_TEAM_LIST_HIDE_PUSH_MAP);

		// The object is looked up by name, so a scene without an object named "HomePage" fails
		// here with a null reference.
		homeControler = GameObject.Find("HomePage").GetComponent<HomeControler>();
		controlActive = gameObject.transform.GetChild(0).gameObject;
		// Resets the panel to its parent's origin so it is positioned correctly whenever it is
		// activated.
		controlActive.transform.localPosition = Vector3.zero;
	}

    // Update is called once per frame
    void Update ()
    {
	
	}
	
    /// <summary>
    ///TeamList Show 
    /// </summary>
    public void TeamListShow()
    {
		controlActive.SetActive(true);
    }

	/// <summary>
	///TeamList hide 
	/// </summary>
    public void TeamListHide()
	{
		// Only the event-detail and push-map pages get a refresh notification. Other navigation
		// steps just hide the panel.
		if(NavigationController.GetCurrentNavigationStatus().navigationStep == NavigationStep.EVENT_DETAIL_PAGE)
		{
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_EVENT_DETAIL_REFRESH_TEAMBOX);
		}
		else if(NavigationController.GetCurrentNavigationStatus().navigationStep == NavigationStep.PUSH_MAP_PAGE)
		{
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_PUSH_MAP_REFRESH_TEAMBOX);
		}
		controlActive.SetActive(false);
		// Runs after the panel is deactivated, on every normal hide.
		homeControler.CheckBadgeIsLock();
    }
	/// <summary>
	/// Hides without notifying the page or checking badges, and does nothing if the panel is
	/// already inactive.
	/// </summary>
	public void TeamListHidePushMap()
	{
		if(controlActive.activeInHierarchy)
		{
			controlActive.SetActive(false);
		}
	}
}
