/// <summary>
/// One row of PushMapStatus: the start speed of a push-map level and the big group the level map
/// loops back to.
/// </summary>
public class PushMapStartData
{
	public float startSpeed;
	public int loopBackGroup;
}
