/// <summary>
/// The road piece to place next: its pool name and its sideways offset in lanes.
/// </summary>
public class RoadSelectResult
{
	public string roadName;
	public int roadPosX;
}
