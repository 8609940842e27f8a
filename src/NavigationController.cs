using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Page changes. Asking for a page hides the one shown and shows the asked one, by posting
/// UI_NAVIGATION_HIDE and UI_NAVIGATION_SHOW followed by the NavigationStep name, which the pages
/// observe; the show carries the data the page was asked with. Shown pages stack from the home page,
/// so hiding the top page shows the one under it again with its data.
/// </summary>
public class NavigationController : MonoBehaviour {
	public static string UI_NAVIGATION_SHOW = "UiNavigationShow";
	public static string UI_NAVIGATION_HIDE = "UiNavigationHide";
	public static string CURRENT_NAVIGATION_KEY = "CURRENT_NAVIGATION_KEY";

	public class NavigationStatus {
		public NavigationStep navigationStep;
		public Hashtable data;
	}

	private static List<NavigationStatus> shownPages = new List<NavigationStatus>() { new NavigationStatus() };

	void Awake() {
		shownPages.RemoveRange(1, shownPages.Count - 1);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_NAVIGATION_PAGE_HIDE);
	}

	public static NavigationStatus GetCurrentNavigationStatus() {
		return shownPages[shownPages.Count - 1];
	}

	public void NavigationPageShow(Notification notif) {
		NavigationStatus asked = new NavigationStatus();
		asked.navigationStep = (NavigationStep)notif.data[CURRENT_NAVIGATION_KEY];
		asked.data = notif.data;
		Post(UI_NAVIGATION_HIDE, GetCurrentNavigationStatus());
		shownPages.Add(asked);
		Post(UI_NAVIGATION_SHOW, asked);
	}

	public void NavigationPageHide(Notification notif) {
		NavigationStatus shown = GetCurrentNavigationStatus();
		if (shownPages.Count == 1 || shown.navigationStep != (NavigationStep)notif.data[CURRENT_NAVIGATION_KEY]) {
			return;
		}
		Post(UI_NAVIGATION_HIDE, shown);
		shownPages.RemoveAt(shownPages.Count - 1);
		Post(UI_NAVIGATION_SHOW, GetCurrentNavigationStatus());
	}

	private void Post(string prefix, NavigationStatus status) {
		NotificationCenter.DefaultCenter.PostNotification(this, prefix + status.navigationStep.ToString(), status.data);
	}
}
