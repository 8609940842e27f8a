using UnityEngine;

/// <summary>
/// This label shows the player's coin total. It updates on UI_REFRESH_COIN_COUNT and needs a
/// UILabel on the same object.
/// </summary>
public class UITotalCoin : MonoBehaviour {

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
        RefreshCoinCount();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void RefreshCoinCount()
    {
        int coinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();
        gameObject.GetComponent<UILabel>().text = string.Empty + coinCount;
    }
}
