/*
 * Shows the first child when INGAME_BOSS_WARNING_SHOW is handled and hides it 2.5 s later. Each
 * show starts its own timer, so the earliest timer hides the warning even if it was shown again.
 */
using UnityEngine;
using System.Collections;

public class BossWarningController : MonoBehaviour {
	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_BOSS_WARNING_SHOW);
	}
	
	// Update is called once per frame
	void Update () {


	}

    public void BossWarningShow()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        StartCoroutine(AutoHide());
    }

    IEnumerator AutoHide()
    {
        yield return new WaitForSeconds(2.5f);
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
