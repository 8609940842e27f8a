/// <summary>
/// Holds two fields, the string reT and the integer reC.
/// </summary>
public class EventReward
{
	public string reT;
	public int reC;
}
