/// <summary>
/// Pairs one tool's data with its current level, as MarketToolDataProvider fills it.
/// </summary>
public class MarketToolData
{
	public ToolInGame tool;
	public int level;
}
