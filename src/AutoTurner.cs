/// <summary>
/// Moves the runner on its own to a given lane (a LeftRightStatus value), as a lane change the
/// player did not swipe.
/// </summary>
public class AutoTurner
{
    public static void PutOnCorrectLane(int lane)
    {
        Player player = Player.sharedPlayer();
        if (player.leftRightStatus == (LeftRightStatus)lane)
        {
            return;
        }
        if (lane == (int)LeftRightStatus.LEFT)
        {
            player.autoTurnLeft();
        }
        else if (lane == (int)LeftRightStatus.RIGHT)
        {
            player.autoTurnRight();
        }
        else
        {
            player.autoTurnMiddle();
        }
    }
}
