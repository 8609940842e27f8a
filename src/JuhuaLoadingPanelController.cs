/*
 * Shows and hides the assigned loading panel in response to two notifications registered in Awake.
 */
using UnityEngine;

public class JuhuaLoadingPanelController : MonoBehaviour {

	public GameObject juHuaLoadingPanel;
	// Use this for initialization

	void Awake () {
		
		// Registering in Awake subscribes before any Start runs for objects loaded in the same
		// scene, so a show posted from another Start is not missed.
		NotificationCenter.DefaultCenter.AddObserver (this,NotificationConstant.UI_LOADING_JUHUA_PANEL_SHOW);
		NotificationCenter.DefaultCenter.AddObserver (this,NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
		
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// 加载面板显示
	/// </summary>
	public void LoadingPnaelShow(){
		// juHuaLoadingPanel must be assigned in the Inspector; calling .gameObject on a GameObject
		// returns the object itself.
		juHuaLoadingPanel.gameObject.SetActive(true);
		Debug.LogError("indeeed xianshi ");
	}
	public void LoadingPnaelHide (){
		juHuaLoadingPanel.gameObject.SetActive(false);
	}
}
