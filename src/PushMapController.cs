/*
 * Reads the push-map grade from the task service, and whether navigation is on the push-map page.
 */
using UnityEngine;

public class PushMapController : MonoBehaviour
{
	public int GetPushMapGrade()
	{
		return ServiceFactory.SharedFactory.GetTaskService().GetPushMapNormalTaskStep();
	}

	public bool GetIsInPushMapPage()
	{
		return NavigationController.GetCurrentNavigationStatus().navigationStep == NavigationStep.PUSH_MAP_PAGE;
	}
}
