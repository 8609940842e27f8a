using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The common pop. UI_GENERAL_POP messages queue up; the first shows on child 0. passShowSimpleMessage shows a short tip on
/// child 1 that hides itself after two seconds, placed in the sender's parent space when
/// isLocalPosition is set.
/// </summary>
public class ConmonPop : MonoBehaviour {
	public static string GENERAL_MESSAGE_KEY = "GENERAL_MESSAGE_KEY";
	private static ConmonPop sharedPop;
	private static Queue<string> messages = new Queue<string>();

	void Awake() {
		sharedPop = this;
		messages.Clear();
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_GENERAL_POP);
	}

	public static int GetMessageCount() {
		return messages.Count;
	}

	public void GeneralPop(Notification notif) {
		messages.Enqueue((string)notif.data[GENERAL_MESSAGE_KEY]);
		if (messages.Count == 1) {
			ShowMessage();
		}
	}

	private void ShowMessage() {
		transform.GetChild(0).gameObject.SetActive(true);
		transform.GetChild(0).GetComponentInChildren<UILabel>().text = messages.Peek();
	}

	public static void passShowSimpleMessage(Component sender, Vector3 position, string message, bool isLocalPosition) {
		if (sharedPop == null) {
			return;
		}
		Transform tip = sharedPop.transform.GetChild(1);
		tip.position = isLocalPosition ? sender.transform.parent.TransformPoint(position) : position;
		tip.GetComponentInChildren<UILabel>().text = message;
		tip.gameObject.SetActive(true);
		sharedPop.StopCoroutine("HideTip");
		sharedPop.StartCoroutine("HideTip");
	}

	private IEnumerator HideTip() {
		yield return new WaitForSeconds(2f);
		transform.GetChild(1).gameObject.SetActive(false);
	}
}
