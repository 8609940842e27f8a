using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The event rank page. On show it asks the server for the event's top ranks; row n of the list
/// (an EventRankListWrapContent below) shows rank n: place on child 0, name on child 1, score on
/// child 2.
/// </summary>
public class EventRankPanelActiveController : MonoBehaviour {
	public static string EVENT_RANK_PAGE_MODE_KEY = "EVENT_RANK_PAGE_MODE_KEY";
	private static int RANK_TOP_N = 100;

	private IList<EventRank> rankList = new List<EventRank>();

	void Start() {
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.EVENT_RANK_PAGE.ToString());
	}

	public void UiNavigationShowEVENT_RANK_PAGE(Notification notif) {
		int eventId = (int)notif.data[EventPageActiveController.EVENT_ID_KEY];
		new EventServiceAsync().getEventTopN(ServiceFactory.SharedFactory.GetUserService().GetUserOpenID(), eventId, RANK_TOP_N, GetEventTopN);
	}

	private void GetEventTopN(GetEventTopNResult result) {
		if (result == null) {
			return;
		}
		DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {
			rankList = result.rankList;
			EventRankListWrapContent list = GetComponentInChildren<EventRankListWrapContent>();
			if (list != null) {
				for (int i = 0; i < list.transform.childCount; i++) {
					RefreshRankRow(list.transform.GetChild(i).gameObject, i);
				}
			}
		});
	}

	public void RefreshRankRow(GameObject row, int index) {
		bool hasRank = index >= 0 && index < rankList.Count;
		row.SetActive(hasRank);
		if (!hasRank) {
			return;
		}
		row.transform.GetChild(0).GetComponent<UILabel>().text = (rankList[index].rank + 1).ToString();
		row.transform.GetChild(1).GetComponent<UILabel>().text = rankList[index].user.userName;
		row.transform.GetChild(2).GetComponent<UILabel>().text = rankList[index].score.ToString();
	}
}
