using UnityEngine;

/// <summary>
/// This label shows the player's diamond total. It updates on UI_REFRESH_DIAMOND_COUNT and needs a
/// UILabel on the same object.
/// </summary>
public class UITotalDiamond : MonoBehaviour {

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT, null);
        RefreshDiamondCount();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void RefreshDiamondCount()
    {
        int diamondCount = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();
        gameObject.GetComponent<UILabel>().text = string.Empty + diamondCount;
    }
}
