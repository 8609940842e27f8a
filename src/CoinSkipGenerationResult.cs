/// <summary>
/// Where a simulated jump arc of RoadFollower.CreateSkipCoin stopped: the path, the end waypoint of
/// the section, and the time covered within that section, so the next call can continue from it.
/// </summary>
public class CoinSkipGenerationResult
{
	public Path path;
	public int index;
	public double duration;
	public double time;
}
