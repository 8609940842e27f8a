/// <summary>
/// Two event kinds, DAILY and SPECIAL, with the values 0 and 1.
/// </summary>
public enum EventType
{
	DAILY,
	SPECIAL
}
