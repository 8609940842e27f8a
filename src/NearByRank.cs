using System;
using System.Collections.Generic;

/// <summary>
/// A player's rank with the ranks just above and just below it.
/// </summary>
[Serializable]
public class NearByRank : Serializable
{
	public IList<EventRank> higherRanks;
	public EventRank userSelf;
	public IList<EventRank> lowerRanks;
}
