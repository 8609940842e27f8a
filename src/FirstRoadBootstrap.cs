using UnityEngine;

/// <summary>
/// Waits disabled in the scene until ObjectPreloader enables it, then places the first road at the
/// origin and lets the player's road follower enter it, which starts the road generation.
/// </summary>
public class FirstRoadBootstrap : MonoBehaviour
{
	void Start()
	{
		RoadFollower follower = Player.sharedPlayer().roadFollower;
		Path firstRoad = RoadConnector.ConnectRoad(null, follower.GetComponent<RoadSelector>().SelectNextRoad());
		follower.OnTriggerEnter(firstRoad.transform.parent.FindChild("RoadTrigger").GetComponent<Collider>());
	}
}
