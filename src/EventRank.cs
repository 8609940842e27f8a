using System;
using System.Collections.Generic;

/// <summary>
/// One player's place in an event: rank (0 is first), score, the player and the team.
/// </summary>
[Serializable]
public class EventRank : Serializable
{
	public int rank;
	public int score;
	public User user;
	public IList<TeamMember> team;
}
