/*
 * Shows how many of one tool the player owns. The tool comes from the name of the label's
 * grandparent object: "t000" to "t003" pick four types, and any other name counts shields. Labels
 * whose great-grandparent is named "Prefanb" do nothing.
 */
using UnityEngine;

public class UITotalTool : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // This check returns before the observer is registered, so such labels never refresh.
        if (transform.parent.parent.parent.name == "Prefanb")
        {
            return;
        }
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_TOOL_COUNT, null);
        RefreshToolCount();
	}

    void Update()
    {

    }

    private void RefreshToolCount()
    {
        string gameobjectName = transform.parent.parent.gameObject.name;
        // SHIELD is the default, used when the grandparent name matches none of the four below.
        TOOL_TYPE toolType = TOOL_TYPE.SHIELD;
        if (gameobjectName == "t000")
        {
            toolType = TOOL_TYPE.MYSTERIOUS_BOX;
        }
        else if (gameobjectName == "t001")
        {
            toolType = TOOL_TYPE.DIE_RUSH;
        }
        else if (gameobjectName == "t002")
        {
            toolType = TOOL_TYPE.SCORE_MULTIPLIER_UP;
        }
        else if (gameobjectName == "t003")
        {
            toolType = TOOL_TYPE.LIFE_RELAY;
        }
        int totalToolCount = ServiceFactory.SharedFactory.GetToolService().GetToolCount(toolType);
        gameObject.GetComponent<UILabel>().text = string.Empty + totalToolCount;
    }
}
