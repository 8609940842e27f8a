using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily welfare pop-up: each free draw the shop grants (reward type t011 or t012 under
/// DAILY_WELFARE_TYPE) queues up; the first shows on child 0, its name on child 0 and its icon on
/// child 1.
/// </summary>
public class DailyWelfareController : MonoBehaviour
{
	public static string DAILY_WELFARE_TYPE = "DAILY_WELFARE_TYPE";
	private static Queue<string> welfareTypes = new Queue<string>();

	void Awake()
	{
		welfareTypes.Clear();
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHOW_DAILY_WELFARE_PANEL);
	}

	public void ShowDailyWelfarePanel(Notification notif)
	{
		welfareTypes.Enqueue((string)notif.data[DAILY_WELFARE_TYPE]);
		if (welfareTypes.Count == 1)
		{
			ShowWelfare();
		}
	}

	private void ShowWelfare()
	{
		string[] welfare = RewardService.GetRewardSprite(welfareTypes.Peek(), false);
		Transform panel = transform.GetChild(0);
		panel.gameObject.SetActive(true);
		panel.GetChild(0).GetComponent<UILabel>().text = welfare[0];
		panel.GetChild(1).GetComponent<UISprite>().spriteName = welfare[1];
	}
}
