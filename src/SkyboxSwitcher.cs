/*
 * Switches between two child skyboxes on notifications. The normal skybox activates the first
 * child and hides the second; the tunnel skybox does the reverse. Awake registers for both
 * notifications.
 */
using UnityEngine;

public class SkyboxSwitcher : MonoBehaviour {
	
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SHOW_NORMAL_SKYBOX);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SHOW_TUNNEL_SKYBOX);
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
    void Update()
    {

    }

    private void ShowNormalSkybox()
    {
        // Only children 0 and 1 are toggled, so exactly one of those two stays visible.
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
    }

    private void ShowTunnelSkybox()
    {
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
