using UnityEngine;

public class TestIdle : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Public so a UI click can call it. It only posts INGAME_ON_IDLE and changes no state here.
    /// </summary>
    public void OnClick()
    {
        NotificationCenter.DefaultCenter.PostNotification(this,
                                                         NotificationConstant.INGAME_ON_IDLE);
    }
}
