using UnityEngine;

/// <summary>
/// Forwards a click to the role panel's Select.
/// </summary>
public class PlayerSelectOutSide : MonoBehaviour {

    public GameObject rolePanel;
    /// <summary>
    /// rolePanel挂载的ui脚本
    /// </summary>
    private PlayerSelectUI playerSelectUIScript;
	// Use this for initialization
	void Start () {
        playerSelectUIScript = rolePanel.GetComponent<PlayerSelectUI>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnClick()
    {
        playerSelectUIScript.Select();
    }
}
