/*
 * Debug trigger that puts the guide in a chosen state, then posts the finger-move notification.
 * The inspector flags pick the branch, checked in order: clickEventPop first, then badge,
 * otherwise the daily task guide.
 */
using UnityEngine;
using GuideConst=GuideDatasetData.GuideConst;
public class testGuide : MonoBehaviour {

	public bool clickEventPop;
	public bool clickTask;
    public bool badge;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void ClickThis()
	{
		if (clickEventPop)
		{
			// Three calls advance the badge three times before the home active view is shown.
			ServiceFactory.SharedFactory.GetBadgeService().UpdateToNextBadge();
			ServiceFactory.SharedFactory.GetBadgeService().UpdateToNextBadge();
			ServiceFactory.SharedFactory.GetBadgeService().UpdateToNextBadge();
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HOME_ACTIVE_SHOW);
		} 
        else if (badge)
        {
            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex((int)GuideConst.BADGE_TAB);
            ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(1);
        }
		else
		{
			ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex((int)GuideConst.DAILY_TASK);
			ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(5);
		}
        // Posted after every branch.
        NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_START_MOVE_FINGER);
	}

}
