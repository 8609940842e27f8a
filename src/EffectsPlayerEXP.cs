/*
 * Registers this component with NotificationCenter for the exp refresh notification;
 * EffectsRefreshExp flips the first child between active and inactive on each call.
 */
using UnityEngine;

public class EffectsPlayerEXP : MonoBehaviour {

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_EXP);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Each call inverts the first child's active state, so two calls restore it; this needs at
    /// least one child.
    /// </summary>
    private void EffectsRefreshExp()
    {
        if (transform.GetChild(0).gameObject.activeSelf)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
