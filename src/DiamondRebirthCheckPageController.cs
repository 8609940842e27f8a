using UnityEngine;

/// <summary>
/// Shown over the revive offer when the diamonds do not cover a diamond revive: child 0 holds the
/// diamonds needed (label 0) and those owned (label 1).
/// </summary>
public class DiamondRebirthCheckPageController : MonoBehaviour
{
	public static string NEED_DIAMOND_COUNT = "NEED_DIAMOND_COUNT";

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_DIAMOND_REBIRTH_DIAMOND_SHORTAGE_CHECK_PAGE_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_DIAMOND_REBIRTH_DIAMOND_SHORTAGE_CHECK_PAGE_HIDE);
	}

	public void DiamondRebirthCheckPageShow(Notification notif)
	{
		Transform page = transform.GetChild(0);
		page.gameObject.SetActive(true);
		page.GetChild(0).GetComponent<UILabel>().text = notif.data[NEED_DIAMOND_COUNT].ToString();
		page.GetChild(1).GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount().ToString();
	}

	public void DiamondRebirthCheckPageHide()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
