/*
 * Handles a tap on an event's rank button. The event id is parsed from the GameObject's name, and
 * the local event service supplies the user's group, rank-data status and rank. The tap either
 * shows a message that the user must join an event first, or posts a navigation notification that
 * opens the rank page and logs an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventRankPanelbutton : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 将赛事事件函数转送到UINavigationController统一处理...
	/// </summary>
	private void OpenEventRankPanel () {
		// 进行获取对应的值...
		int eventId = int.Parse(name);
		
		// The id parsed from the object name must be a plain integer; otherwise int.Parse throws
		// before any of these lookups run.
		int userGroupId = ServiceFactory.SharedFactory.GetEventLocalService().GetUserGroupId(eventId,ServiceFactory.SharedFactory.GetUserService().GetUserOpenID());
		bool isUpdateEventRankDataSuccess = ServiceFactory.SharedFactory.GetEventLocalService().GetUpdateEventRankDataSuccess(eventId);
		int userRankInEvent = ServiceFactory.SharedFactory.GetEventLocalService().GetUserRankInEvent(eventId);

		// The message appears only when both checks fail: a group id of -1 or lower and no
		// successful rank-data update. Either a group id of 0 or more, or a successful update on
		// its own, opens the page.
		if (userGroupId <= -1 && !isUpdateEventRankDataSuccess) {
			// 提醒未参加比赛..
			ConmonPop.passShowSimpleMessage(this,Vector3.zero,"必须要参加一次赛事才能查看排名哦",false);	
		}else {
			MyButton.isFreeze = true;
			// These keys tell the navigation controller which event to show, that the rank page
			// opens in normal mode, and which navigation step is being entered.
			Hashtable userInfo = new Hashtable();
			userInfo.Add(EventPageActiveController.EVENT_ID_KEY , eventId);
			userInfo.Add(EventRankPanelActiveController.EVENT_RANK_PAGE_MODE_KEY,EventRankMode.NORMAL);
			userInfo.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_RANK_PAGE);
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, userInfo);
			// Both values are logged as strings; for example, event 12 with rank 3 is sent as "12"
			// and "3".
			IDictionary<string,string> eventParameters = new Dictionary<string, string>();
			eventParameters.Add("EVENT_FLURRY_AGENT_OPEN_EVENT_RANK_PAGE_EVENT_ID",eventId.ToString());
			eventParameters.Add("EVENT_FLURRY_AGENT_OPEN_EVENT_RANK_PAGE_USER_RANK",userRankInEvent.ToString());

			FlurryAgent.logEvent("EVENT_FLURRY_AGENT_OPEN_EVENT_RANK_PAGE",eventParameters,false);
		}

	}
}
