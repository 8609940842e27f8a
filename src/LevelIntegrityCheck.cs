using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Debug helper that UIPause adds in the game scene: checks once that every group of the loaded
/// level map has levels and every such level has roads, and logs each one that lacks them.
/// </summary>
public class LevelIntegrityCheck : MonoBehaviour
{
	void Start()
	{
		LevelManager levelManager = Player.sharedPlayer().levelManager;
		foreach (IList<IList<string>> bigGroup in levelManager.levelMap)
		{
			foreach (IList<string> variant in bigGroup)
			{
				foreach (string group in variant)
				{
					if (!levelManager.levelGroupToLevels.ContainsKey(group))
					{
						Debug.LogError("level group missing: " + group);
						continue;
					}
					foreach (string level in levelManager.levelGroupToLevels[group])
					{
						if (!levelManager.levelToRoads.ContainsKey(level))
						{
							Debug.LogError("level without roads: " + level);
						}
					}
				}
			}
		}
	}
}
