/*
 * Wraps the next road in a Hashtable under ObstacleManager.NEXT_ROAD_KEY and posts the switch
 * notification whose data ObstacleManager.OnSwitchToNextRoad unpacks.
 */
using UnityEngine;
using System.Collections;

public class PatternManager : MonoBehaviour
{
	private string nextLevel;

	private bool patternChanged;

	void Awake()
	{
	}

	void Update()
	{
	}

	public void OnNextRoadReady(Path nextRoad)
	{
		System.Collections.Hashtable data = new System.Collections.Hashtable();

		data[ObstacleManager.NEXT_ROAD_KEY] = nextRoad;

		NotificationCenter.DefaultCenter.PostNotification(new Notification(this, NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD, data));
	}
}
