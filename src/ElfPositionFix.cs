/*
 * A MonoBehaviour with SetupElfPosition and StartFollowPlayer; calling either has no effect.
 */
using UnityEngine;

public class ElfPositionFix : MonoBehaviour
{
    public void SetupElfPosition()
    {
    }

    public void StartFollowPlayer()
    {
    }
}
