/// <summary>
/// One entry of a tool's data: the cost type, the price and a value.
/// </summary>
public class ToolInGameData
{
	public int costType;
	public int price;
	public float value;
}
