using System;
using System.Collections.Generic;

/// <summary>
/// The prizes for a final rank from rankStart to rankEnd.
/// </summary>
[Serializable]
public class EventFinalRankPrize : Serializable
{
	public int eventId;
	public int rankStart;
	public int rankEnd;
	public IList<EventPrize> rankPrize;
}
