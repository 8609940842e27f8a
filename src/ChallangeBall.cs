/// <summary>
/// Holds a single float, percentage; the class has no behaviour.
/// </summary>
public class ChallangeBall
{
	public float percentage;
}
