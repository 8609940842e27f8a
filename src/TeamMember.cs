using System;

/// <summary>
/// A member of a ranked player's team.
/// </summary>
[Serializable]
public class TeamMember : Serializable
{
}
