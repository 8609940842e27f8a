using UnityEngine;

public class HomeAndPlayerPage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PLAYERPAGE_AND_HOME);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each notification flips the first child's active state, so two posts restore it.
	/// </summary>
	void PlayerpageAndHome()
	{
		GameObject playPage=transform.GetChild(0).gameObject;
		if (!playPage.activeSelf) {
			playPage.SetActive(true);
			
		}else{
			
			playPage.SetActive(false);
		}
	}
}
