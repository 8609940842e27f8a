using UnityEngine;

public class MarketCoinTab : MonoBehaviour {

    public GameObject CoinMain;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Switches to the coin page by showing CoinMain and hiding the object that holds this tab.
    /// </summary>
    public void Show()
    {
        CoinMain.SetActive(true);
        transform.parent.gameObject.SetActive(false);
    }

    void OnClick()
    {
        Show();
    }
}
