/*
 * Queues prize lines from UI_GET_REWARD_PANEL_SHOW and shows the head of the queue on child 0. The
 * queue is static and shared by every instance, and Awake clears it. GetMessageCount reports how
 * many lines are waiting, including the one on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The event prize pop-up. UI_GET_REWARD_PANEL_SHOW lines queue up; the first shows on child
/// 0: the description on child 0, then one prize (single line) or three on children 1 to 3, each with
/// its sprite on child 0 and count on child 1.
/// </summary>
public class EventPrizeRewardPageController : MonoBehaviour {
	public static string PRIZE_LINE_IS_SINGLE_KEY = "PRIZE_LINE_IS_SINGLE_KEY";
	public static string PRIZE_LINE_DESC_KEY = "PRIZE_LINE_DESC_KEY";
	public static string PRIZE_LINE_PRIZE_TYPE0_KEY = "PRIZE_LINE_PRIZE_TYPE0_KEY";
	public static string PRIZE_LINE_PRIZE_TYPE0_COUNT_KEY = "PRIZE_LINE_PRIZE_TYPE0_COUNT_KEY";
	public static string PRIZE_LINE_PRIZE_TYPE1_KEY = "PRIZE_LINE_PRIZE_TYPE1_KEY";
	public static string PRIZE_LINE_PRIZE_TYPE1_COUNT_KEY = "PRIZE_LINE_PRIZE_TYPE1_COUNT_KEY";
	public static string PRIZE_LINE_PRIZE_TYPE2_KEY = "PRIZE_LINE_PRIZE_TYPE2_KEY";
	public static string PRIZE_LINE_PRIZE_TYPE2_COUNT_KEY = "PRIZE_LINE_PRIZE_TYPE2_COUNT_KEY";
	public static string PRIZE_LINE_PRIZE_IS_NEED_RECALL_KEY = "PRIZE_LINE_PRIZE_IS_NEED_RECALL_KEY";

	/// <summary>
	/// typeKeys and countKeys run in parallel: entry i names the type and count fields for prize
	/// slot i.
	/// </summary>
	private static string[] typeKeys = { PRIZE_LINE_PRIZE_TYPE0_KEY, PRIZE_LINE_PRIZE_TYPE1_KEY, PRIZE_LINE_PRIZE_TYPE2_KEY };
	private static string[] countKeys = { PRIZE_LINE_PRIZE_TYPE0_COUNT_KEY, PRIZE_LINE_PRIZE_TYPE1_COUNT_KEY, PRIZE_LINE_PRIZE_TYPE2_COUNT_KEY };
	private static Queue<Hashtable> prizeLines = new Queue<Hashtable>();

	void Awake() {
		prizeLines.Clear();
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_GET_REWARD_PANEL_SHOW);
	}

	public static int GetMessageCount() {
		return prizeLines.Count;
	}

	public void GetRewardPanelShow(Notification notif) {
		// The notification's data table is queued as it is, and its keys are read only when the
		// line is shown.
		prizeLines.Enqueue(notif.data);
		// Only a line arriving on an empty queue is shown at once; later lines wait behind it.
		if (prizeLines.Count == 1) {
			ShowPrizeLine();
		}
	}

	private void ShowPrizeLine() {
		Hashtable line = prizeLines.Peek();
		Transform page = transform.GetChild(0);
		page.gameObject.SetActive(true);
		page.GetChild(0).GetComponent<UILabel>().text = (string)line[PRIZE_LINE_DESC_KEY];
		// A single line fills slot 0 only; otherwise all three slots are used.
		int prizeCount = (bool)line[PRIZE_LINE_IS_SINGLE_KEY] ? 1 : 3;
		for (int i = 0; i < 3; i++) {
			Transform prize = page.GetChild(i + 1);
			// Slots past prizeCount are hidden, so a single line shows slot 0 and hides slots 1
			// and 2.
			prize.gameObject.SetActive(i < prizeCount);
			if (i < prizeCount) {
				// Index 1 of GetRewardSprite's result is the sprite name, the same entry
				// DailyWelfareController uses for its icon.
				prize.GetChild(0).GetComponent<UISprite>().spriteName = RewardService.GetRewardSprite((string)line[typeKeys[i]], false)[1];
				// ToString on the boxed value lets any stored number type serve as the count.
				prize.GetChild(1).GetComponent<UILabel>().text = line[countKeys[i]].ToString();
			}
		}
	}
}
