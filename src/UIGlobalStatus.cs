/*
 * Lazily created singleton: the first access creates a GameObject kept across scene loads and
 * attaches this component to it.
 */
using UnityEngine;

public class UIGlobalStatus : MonoBehaviour
{
    private static UIGlobalStatus _sharedStatus;
    public static bool isFristRunUI = false;

    public static UIGlobalStatus SharedUIGlobalStatus
    {
        get
        {
            // Unity's bool conversion treats a destroyed component as false, so a destroyed
            // instance is replaced on the next access.
            if (!_sharedStatus)
            {
                GameObject localStatus = new GameObject("Default UIGlobalStatus");
                DontDestroyOnLoad(localStatus);
                _sharedStatus = localStatus.AddComponent<UIGlobalStatus>();
            }
            return _sharedStatus;
        }
    }
}
