using UnityEngine;

public class MarketDiamondTab : MonoBehaviour {

    public GameObject DiamondMain;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Switches to the diamond page by showing DiamondMain and hiding the object that holds this
    /// tab.
    /// </summary>
    public void Show()
    {
        DiamondMain.SetActive(true);
        transform.parent.gameObject.SetActive(false);
        
    }

    void OnClick()
    {
        Show();
    }
}
