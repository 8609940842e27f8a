using UnityEngine;

/// <summary>
/// Skips the runner across the sea surface like a stone: it leaves the surface with the speed of
/// the first hop and, each time it comes back down to the surface, bounces off with the next one.
/// Frames use the fixed step that RoadFollower.CreateSkipCoin simulates, so the coins it lays along
/// the hops meet the runner. After the last hop the runner drops back to its road with control.
/// </summary>
public class Skip : MonoBehaviour
{
    /// <summary>
    /// Upward speed of each hop.
    /// </summary>
    public int[] flyPath = { 15, 12, 9 };

    private int hop;
    private float groundLevelBackup;

    public void StartSkip()
    {
        Player player = Player.sharedPlayer();
        hop = 0;
        groundLevelBackup = player.currentGroundLevel;
        player.currentGroundLevel = Player.seaHeight;
        player.transform.localPosition = new Vector3(player.transform.localPosition.x, Player.seaHeight, player.transform.localPosition.z);
        player.gravity = player.normalGravity;
        player.velocityY = flyPath[0];
        player.startFixedDt();

        RoadFollower follower = player.roadFollower;
        CoinSkipGenerationResult from = new CoinSkipGenerationResult();
        from.path = follower.pathScript;
        from.index = follower.getCurrentIndex();
        from.duration = follower.getDuration();
        from.time = follower.getTime();
        follower.CreateSkipCoin(from, flyPath.Length, flyPath, 0);
    }

    /// <summary>
    /// A hop ends where CreateSkipCoin lands it: falling and within 1 unit above the surface.
    /// </summary>
    public void UpdateSkip()
    {
        Player player = Player.sharedPlayer();
        if (player.velocityY < 0 && player.transform.localPosition.y < Player.seaHeight + 1)
        {
            hop++;
            if (hop < flyPath.Length)
            {
                player.velocityY = flyPath[hop];
            }
            else
            {
                player.endFixedDt();
                player.currentGroundLevel = groundLevelBackup;
                player.skipReady = false;
                player.isControl = true;
            }
        }
    }
}
