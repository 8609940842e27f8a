/// <summary>
/// Holds one string, Desc; the class has no behaviour.
/// </summary>
public class DailyTask
{
	public string Desc;
}
