using System;
using System.Collections.Generic;

/// <summary>
/// The prizes for reaching markCount of an event's milestone.
/// </summary>
[Serializable]
public class EventLandMarkPrize : Serializable
{
	public int eventId;
	public int markCount;
	public IList<EventPrize> markPrize;
}
