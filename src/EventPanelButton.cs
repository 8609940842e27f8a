/*
 * Handles clicks on one event panel. It reads the event id from the name of the panel's child 10,
 * which RefreshEventList sets, and looks up that event and its status. Events that are not yet
 * open, closed, or outside their daily window produce a popup message just below the panel. Any
 * other status posts a navigation notification to the detail page with the event id and logs an
 * analytics event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventPanelButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void clickThis()
    {
        // int.Parse throws if child 10's name is not numeric, so this depends on the panel having
        // been built by RefreshEventList.
        EventInfo eventInfo = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(int.Parse(this.transform.GetChild(10).name));
        EventStatus status = ServiceFactory.SharedFactory.GetEventLocalService().GetEventStatus(eventInfo);
        // All three branches make the same call; the per-type handling happens inside
        // PostNotification.
        if(eventInfo.eventType==0)
        {
            PostNotification(status, eventInfo);
        }
        else if (eventInfo.eventType == 1)
        {
            PostNotification(status, eventInfo);
        }
        else
        {
            PostNotification(status, eventInfo);
        }
    }

    private void PostNotification(EventStatus status,EventInfo eventInfo)
    {
        // The popup is anchored 20 units below the panel's local y.
        Vector3 screenPos = new Vector3(0.0f, this.transform.localPosition.y - 20f, 0.0f);
        
        if (status == EventStatus.PRE_OPEN)
        {
            ConmonPop.passShowSimpleMessage(this, screenPos, "未到活动赛开启时间", true);
        }
        else if (status==EventStatus.CLOSED)
        {
            ConmonPop.passShowSimpleMessage(this, screenPos, "活动赛已经结束了", true);
        }
        else if (status == EventStatus.NOT_IN_WINDOW)
        {
            
            // Inside the daily window, a message appears only for eventType 0 or 2; other types
            // get no popup.
            if (eventInfo.eventType == 0)
            {
                ConmonPop.passShowSimpleMessage(this, screenPos, "未到日常赛开启时间", true);
            }
            else if (eventInfo.eventType == 2)
            {
                ConmonPop.passShowSimpleMessage(this, screenPos, "未到活动赛开启时间", true);
            }
        }
        else
        {
            // Any remaining status opens the detail page: the hashtable carries the event id under
            // EVENT_ID_KEY and the target navigation step.
            Hashtable ht = new Hashtable();
            ht.Add(EventPageActiveController.EVENT_ID_KEY, eventInfo.eventId);
            ht.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_DETAIL_PAGE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, ht);
            IDictionary<string, string> ps = new Dictionary<string, string>();
            ps.Add("EVENT_FLURRY_AGENT_OPEN_EVENT_DETAIL_PAGE_EVENT_ID", eventInfo.eventId.ToString());
            FlurryAgent.logEvent("EVENT_FLURRY_AGENT_OPEN_EVENT_DETAIL_PAGE", ps);
        }
    }
}
