/*
 * Shows the score multiplier with one decimal: the base value from the user info service at start,
 * then the player's current multiplier whenever a refresh runs.
 */
using UnityEngine;
using System.Collections;

public class UIScoreMultiplier : MonoBehaviour {
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SCORE_MULTIPLIER_CONTROLLER);
		transform.GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier(false).ToString("f1");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UIInGameScoreMultiplierRefreshDelay()
	{
		// Turning child 0 off and back on in the same frame makes it run its OnDisable and
		// OnEnable again.
		transform.GetChild(0).gameObject.SetActive(false);
		transform.GetChild(0).gameObject.SetActive(true);
		transform.GetComponent<UILabel>().text = Player.sharedPlayer().currentScoreMultiplier.ToString("f1");
	}
	
	public IEnumerator UIInGameScoreMultiplierRefresh () {
		UIInGameScoreMultiplierRefreshDelay ();
		
		yield return null;
	}
}
