/*
 * Each cloud-effect notification spawns a new "particles/Fly_chuchang" instance under this
 * transform at a fixed local position and scale, and destroys it after 10 s. cloudEffect refers
 * only to the latest instance; earlier ones are still removed by their own timers.
 */
using UnityEngine;

public class CloudEffectsControl : MonoBehaviour {

    private GameObject cloudEffect;
	// Use this for initialization
	void Start () {
     NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_CLOUD_EFFECT_SHOW);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void CloudEffectShow()
    {
        cloudEffect = Instantiate(Resources.Load("particles/Fly_chuchang")) as GameObject;
        cloudEffect.transform.parent = transform;
        cloudEffect.transform.localPosition = new Vector3(-6.9f, -33.2f, -800f);
        cloudEffect.transform.localScale = new Vector3(568f, 568f, 568f);
        Destroy(cloudEffect, 10f);
    }
}
