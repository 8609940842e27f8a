/// <summary>
/// Small enums for an event's detail step, open state and rank mode.
/// </summary>
public enum EventDetailStep
{
	NORMAL,
	PRE_GO
}

public enum EventStatus
{
	PRE_OPEN,
	CLOSED,
	NOT_IN_WINDOW,
	OPEN
}

public enum EventRankMode
{
    NORMAL,
    RETURN,
}
