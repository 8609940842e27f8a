/*
 * Covers the notification center and page navigation. A posted notification calls the method whose
 * name matches it on each observer, passing a Notification that carries the posted Hashtable.
 * NavigationController behaves as a stack of steps. Showing a page posts a hide for the current
 * step and a show for the new one. Hiding the current page returns to the step below it. PageProbe
 * records those calls, and its handlers take the Notification argument only when they read data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Every navigation post carries both the step and an event id, which defaults to 0, under the
	/// keys the controllers read.
	/// </summary>
	static void Navigate(string notification, NavigationStep step, int eventId = 0)
	{
		Hashtable data = new Hashtable();
		data.Add(NavigationController.CURRENT_NAVIGATION_KEY, step);
		data.Add(EventPageActiveController.EVENT_ID_KEY, eventId);
		NotificationCenter.DefaultCenter.PostNotification(null, notification, data);
	}

	// Stands for pages whose content comes from prefabs, which are not here.
	class PageProbe : MonoBehaviour
	{
		public List<string> seen = new List<string>();

		/// <summary>
		/// Observers register in Start, so a test must step the engine once before posting.
		/// </summary>
		void Start()
		{
			foreach (NavigationStep step in new[] { NavigationStep.HOME_PAGE, NavigationStep.EVENT_DETAIL_PAGE })
			{
				NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + step);
				NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + step);
			}
		}

		void UiNavigationShowHOME_PAGE() { seen.Add("show home"); }
		void UiNavigationHideHOME_PAGE() { seen.Add("hide home"); }
		void UiNavigationShowEVENT_DETAIL_PAGE(Notification notif) { seen.Add("show detail " + notif.data[EventPageActiveController.EVENT_ID_KEY]); }
		void UiNavigationHideEVENT_DETAIL_PAGE() { seen.Add("hide detail"); }
	}

	[Fact]
	public void ANotificationRunsTheObserversMethodOfItsNameWithItsData()
	{
		GameObject banner = new GameObject("MileageLabel");
		UILabel label = Child(Child(banner, "slide"), "label").AddComponent<UILabel>();
		banner.AddComponent<MileageLabelControl>();
		// The step lets the control finish its setup before the distance notification arrives. The
		// label then shows the posted 500 followed by a suffix.
		EngineLoop.Step();

		Hashtable data = new Hashtable();
		data.Add(MileageLabelControl.REFRESH_NEW_DISTANCE_TIMES_KEY, 500);
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.INGAME_NEW_DISTANCE_REACHED, data);

		Assert.Equal("500米", label.text);
	}

	[Fact]
	public void AskingForAPageHidesTheShownOneAndShowsTheAskedOneWithItsData()
	{
		new GameObject("Navigation").AddComponent<NavigationController>();
		// The event page is made current first, so asking for the detail page has a shown page to
		// hide.
		Navigate(NotificationConstant.UI_NAVIGATION_PAGE_SHOW, NavigationStep.EVENT_PAGE);
		GameObject eventPage = new GameObject("EventPage");
		Child(eventPage, "EventPageContainer");
		eventPage.AddComponent<EventPageActiveController>();
		PageProbe detailPage = new GameObject("EventDetailPage").AddComponent<PageProbe>();
		EngineLoop.Step();

		// Showing the detail page with id 7 hides the event page, which leaves it with no
		// children, and passes 7 to the detail page's show handler.
		Navigate(NotificationConstant.UI_NAVIGATION_PAGE_SHOW, NavigationStep.EVENT_DETAIL_PAGE, 7);
		EngineLoop.Step();

		Assert.Equal(0, eventPage.transform.childCount);
		Assert.Equal(new[] { "show detail 7" }, detailPage.seen);
		Assert.Equal(NavigationStep.EVENT_DETAIL_PAGE, NavigationController.GetCurrentNavigationStatus().navigationStep);
	}

	[Fact]
	public void HidingTheShownPageGoesBackToTheOneUnderIt()
	{
		new GameObject("Navigation").AddComponent<NavigationController>();
		PageProbe pages = new GameObject("Pages").AddComponent<PageProbe>();
		EngineLoop.Step();

		Navigate(NotificationConstant.UI_NAVIGATION_PAGE_SHOW, NavigationStep.EVENT_DETAIL_PAGE, 3);
		// Hiding a step that is not on top changes nothing, so the detail page stays current.
		Navigate(NotificationConstant.UI_NAVIGATION_PAGE_HIDE, NavigationStep.PUSH_MAP_PAGE);
		Assert.Equal(NavigationStep.EVENT_DETAIL_PAGE, NavigationController.GetCurrentNavigationStatus().navigationStep);

		// Hiding the detail page brings home back. A further hide of home records nothing, and
		// home stays current as the bottom step.
		Navigate(NotificationConstant.UI_NAVIGATION_PAGE_HIDE, NavigationStep.EVENT_DETAIL_PAGE);
		Navigate(NotificationConstant.UI_NAVIGATION_PAGE_HIDE, NavigationStep.HOME_PAGE);

		Assert.Equal(new[] { "hide home", "show detail 3", "hide detail", "show home" }, pages.seen);
		Assert.Equal(NavigationStep.HOME_PAGE, NavigationController.GetCurrentNavigationStatus().navigationStep);
	}
}
