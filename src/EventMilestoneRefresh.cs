/*
 * Fills the event milestone strip. Each landmark prize of the event gets its count with a unit,
 * and a reached mark that is shown only when the event task at the same index is complete.
 */
using UnityEngine;

/// <summary>
/// The milestone strip of the event detail page: child i + 1 shows landmark i, its count on child 0
/// and its reached mark on child 1.
/// </summary>
public class EventMilestoneRefresh : MonoBehaviour {

	/// <summary>
	/// Returns a label and a unit for a milestone type; any type other than coins, score or meters
	/// gives two empty strings.
	/// </summary>
	public static string[] GetLandMarkString(string markType) {
		if (markType == TaskService.TARGET_TYPE_COLLECT_COIN) {
			return new string[] { "收集金币", "枚" };
		}
		if (markType == TaskService.TARGET_TYPE_SCORE) {
			return new string[] { "获得分数", "分" };
		}
		if (markType == TaskService.TARGET_TYPE_GAME_METERS) {
			return new string[] { "奔跑米数", "米" };
		}
		return new string[] { string.Empty, string.Empty };
	}

	public void RefreshMilestone(EventInfo eventInfo, bool isNormalDetailPage) {
		IEventLocalService eventLocalService = ServiceFactory.SharedFactory.GetEventLocalService ();
		ITaskService taskService = ServiceFactory.SharedFactory.GetTaskService ();
		string unit = GetLandMarkString (eventInfo.markType) [1];
		// Child 0 is not a mark, so the loop stops at the smaller of the prize count and
		// childCount - 1; with 5 prizes and 4 children only marks 0 to 2 are filled.
		for (int i = 0; i < eventInfo.eventLandMarkPrize.Count && i + 1 < transform.childCount; i++) {
			Transform mark = transform.GetChild (i + 1);
			// Looks up the event's task by the landmark index, so prize i is tied to task i.
			int taskId = eventLocalService.GetEventTaskIdByEventId (eventInfo.eventId, i);
			mark.GetChild (0).GetComponent<UILabel> ().text = eventInfo.eventLandMarkPrize [i].markCount + unit;
			mark.GetChild (1).gameObject.SetActive (taskService.GetTaskIsComplete (taskId));
		}
	}
}
