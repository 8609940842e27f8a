// Replacement for the UnbiasedTime plug-in (a clock the player can't move): here the machine's clock.
using System;

public class UnbiasedTime
{
	public static UnbiasedTime Instance { get; } = new UnbiasedTime();

	public DateTime Now()
	{
		return DateTime.Now;
	}
}
