using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out the roads of the current level (level_details) in order. Once the level's roads are
/// used up, the level manager moves on to the next level and its roads follow.
/// </summary>
public class RoadSelector : MonoBehaviour
{
	private int roadIndex;

	public RoadSelectResult SelectNextRoad()
	{
		LevelManager levelManager = Player.sharedPlayer().levelManager;
		IList<string> roads = levelManager.levelToRoads[levelManager.GetCurrentLevel()];
		if (roadIndex >= roads.Count)
		{
			levelManager.GotoNextLevel();
			roads = levelManager.levelToRoads[levelManager.GetCurrentLevel()];
			roadIndex = 0;
		}
		RoadSelectResult result = new RoadSelectResult();
		result.roadName = roads[roadIndex];
		roadIndex++;
		return result;
	}

	/// <summary>
	/// The level has just been switched to the xiang level, so its roads start from the first.
	/// </summary>
	public void OnSwitchToXiang()
	{
		roadIndex = 0;
	}
}
