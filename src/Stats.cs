using System;

/// <summary>
/// A ranked player's stats.
/// </summary>
[Serializable]
public class Stats : Serializable
{
}
