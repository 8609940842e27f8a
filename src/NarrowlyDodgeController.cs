using UnityEngine;

public class NarrowlyDodgeController : MonoBehaviour
{
    /// <summary>
    /// Set by the pause page while the game is paused.
    /// </summary>
    public static bool isPause;
}
