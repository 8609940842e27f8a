using UnityEngine;

/// <summary>
/// Keeps one road piece ready beyond the piece the follower has entered: the selector names it,
/// RoadConnector joins it to the end of that piece, and the pattern manager posts it.
/// </summary>
public class RoadManager : MonoBehaviour
{
	/// <summary>
	/// The left piece of the last split. RoadFollower returns it to the pool once the run is back
	/// on a straight piece.
	/// </summary>
	public Path splitLeft;

	private RoadFollower roadFollower;
	private RoadSelector roadSelector;
	private PatternManager patternManager;

	void Awake()
	{
		roadFollower = GetComponent<RoadFollower>();
		roadSelector = GetComponent<RoadSelector>();
		patternManager = GetComponent<PatternManager>();
	}

	public void GenerateNextRoads(Path enteredPath)
	{
		Path nextRoad = RoadConnector.ConnectRoad(enteredPath, roadSelector.SelectNextRoad());
		if (nextRoad.isLeft)
		{
			splitLeft = nextRoad;
		}
		roadFollower.pathAhead = nextRoad;
		patternManager.OnNextRoadReady(nextRoad);
	}
}
