using UnityEngine;

/// <summary>
/// Keeps the runner's shadow on the ground under it while it jumps or swims down.
/// </summary>
public class ShadowController : MonoBehaviour
{
    void LateUpdate()
    {
        Player player = Player.sharedPlayer();
        Vector3 local = player.transform.localPosition;
        transform.position = player.transform.parent.TransformPoint(new Vector3(local.x, player.currentGroundLevel, local.z));
    }
}
