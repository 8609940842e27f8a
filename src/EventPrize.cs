using System;

/// <summary>
/// A prize: its reward type code and how many.
/// </summary>
[Serializable]
public class EventPrize : Serializable
{
	public string type;
	public int count;

	public EventPrize(string type, int count)
	{
		this.type = type;
		this.count = count;
	}
}
