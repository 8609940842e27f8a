public enum EventType
{
	DAILY,
	SPECIAL,
	CAMPAIGN
}
