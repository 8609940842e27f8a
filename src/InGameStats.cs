using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gathers the run's counters by task target type and hands their whole parts to the task service;
/// fractions (meters, seconds) carry over to the next report.
/// </summary>
public class InGameStats : MonoBehaviour
{
	private Dictionary<string, float> stats = new Dictionary<string, float>();

	public void UpdateStats(string targetType, float amount)
	{
		float count;
		stats.TryGetValue(targetType, out count);
		stats[targetType] = count + amount;
	}

	void Update()
	{
		Resolve();
	}

	public void Resolve()
	{
		foreach (string targetType in new List<string>(stats.Keys))
		{
			int whole = (int)stats[targetType];
			if (whole != 0)
			{
				stats[targetType] -= whole;
				ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(targetType, whole);
			}
		}
	}
}
