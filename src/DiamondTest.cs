/*
 * Adds 1000 real diamonds once at start. Each left click logs the total, local and real diamond
 * counts, takes 500 local diamonds away, then logs local and real again so the two pools can be
 * compared.
 */
using UnityEngine;

public class DiamondTest : MonoBehaviour {
    // Use this for initialization
    private void Start() {
        ServiceFactory.SharedFactory.GetUserInfoService().AddRealDiamondCount(1000);
    }
	
    // Update is called once per frame
    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Debug.LogError("totaldiamond===" + ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount());
            Debug.LogError("localdiamond===" + ServiceFactory.SharedFactory.GetUserInfoService().GetLocalDiamondCount());
            Debug.LogError("realdiamond===" + ServiceFactory.SharedFactory.GetUserInfoService().GetRealDiamondCount());

            // The amount is negative to subtract; the second pair of logs shows which pool
            // changed.
            ServiceFactory.SharedFactory.GetUserInfoService().AddLocalDiamondCount(-500);

            Debug.LogError("localdiamond22222===" + ServiceFactory.SharedFactory.GetUserInfoService().GetLocalDiamondCount());
            Debug.LogError("realdiamond222222===" +  ServiceFactory.SharedFactory.GetUserInfoService().GetRealDiamondCount());
        }
    }
}
