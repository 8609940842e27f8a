/*
 * Registers for the score refresh and score hide notifications. EffectsRefreshScore starts a
 * coroutine that spawns a particle prefab from Resources under this transform and destroys it two
 * seconds later. EffectsRefreshScoreHide only deactivates the first child.
 */
using UnityEngine;
using System.Collections;

public class EffectsRefreshUpgradeScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_SCORE);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_SCORE_HIDE);
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void EffectsRefreshScore()
    {
        StartCoroutine(OpenTexiao());

    }
    public void EffectsRefreshScoreHide() {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    IEnumerator OpenTexiao()
    {
        GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
        // Parenting comes first so the scale and position below are applied in this transform's
        // local space.
        texiao.transform.parent = transform;
        texiao.transform.localScale = Vector3.one;
        texiao.transform.localPosition = new Vector3(219.2607f,213.4655f, 433.0915f);
        // Each call creates its own instance and timer, so calls within two seconds of each other
        // show several copies at once.
        yield return new WaitForSeconds(2.0f);
        Destroy(texiao);
    }
}
