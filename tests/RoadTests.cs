/*
 * Drives RoadFollower, RoadConnector and RoadSelector on hand-built road pieces. Road builds each
 * piece with a Path of 11 waypoint pairs and a RoadTrigger and returns it to the default object
 * pool. Run builds the Momo hierarchy with the player, level manager and road follower, then pools
 * three copies of every road the level manager lists. The tests check where the follower is
 * placed, how it hands over between roads, how a road is joined to the end of the one before, and
 * the order of roads across levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoadTests : GameTest
{
	/// <summary>
	/// Distance between successive waypoint pairs, so a 10-step piece is 110 long.
	/// </summary>
	const float Step = 11f;

	// A road piece as its prefab is laid out: the root's x is the runner's left, y forward, z up,
	// its origin the centre of the road's start; child 0 holds the Path, then the RoadTrigger.
	static GameObject Road(string name, float turnPerStep = 0, float height = 0)
	{
		GameObject root = new GameObject(name);
		GameObject line = new GameObject("path");
		line.transform.parent = root.transform;
		Path path = line.AddComponent<Path>();
		path.height = height;
		var vertices = new List<Vector3>();
		Vector3 point = new Vector3(-RoadFollower.roadWidth, 0, 0);
		// Each of the 11 steps adds a pair: the right edge point and the point two road widths to
		// its left. The heading i steps in is i times turnPerStep degrees, so 9 degrees per step
		// ends at 90.
		for (int i = 0; i <= 10; i++)
		{
			float heading = turnPerStep * i * Mathf.Deg2Rad;
			Vector3 left = new Vector3(MathF.Cos(heading), -MathF.Sin(heading), 0);
			vertices.Add(point);
			vertices.Add(point + left * RoadFollower.roadWidth * 2);
			// A positive heading moves the steps towards +x, the runner's left, so a positive
			// turnPerStep builds a left curve.
			point += new Vector3(MathF.Sin(heading), MathF.Cos(heading), 0) * Step;
		}
		path.vertices = vertices.ToArray();
		GameObject trigger = new GameObject("RoadTrigger");
		trigger.AddComponent<BoxCollider>();
		trigger.transform.parent = root.transform;
		ObjectPool.DefaultObjectPool.returnObjectToPool(root);
		return root;
	}

	static Collider TriggerOf(Path path)
	{
		// Gives the collider that is passed to OnTriggerEnter to simulate entering that road.
		return path.transform.parent.FindChild("RoadTrigger").GetComponent<Collider>();
	}

	// The run's objects as the game scene holds them: Momo carries the player and the road
	// follower with its road manager, road selector and pattern manager.
	static Player Run()
	{
		ServiceFactory.SharedFactory.GetGamePatternStringServer().ReadGamePatternDatas();
		GameObject momo = new GameObject("Momo");
		new GameObject("cameraTarget").transform.parent = momo.transform;
		GameObject body = new GameObject("Player");
		body.transform.parent = momo.transform;
		// The player's own set-up needs the scene's models and stops early; only its state is used.
		Player player = body.AddComponent<Player>();
		player.enabled = false;
		player.alive = true;
		player.levelManager = body.AddComponent<LevelManager>();
		GameObject followerObject = new GameObject("RoadFollowerTrigger");
		// The object stays inactive while its four components are added, so Unity holds back their
		// Awake calls until SetActive(true), when all of them exist.
		followerObject.SetActive(false);
		followerObject.transform.parent = momo.transform;
		followerObject.AddComponent<RoadManager>();
		followerObject.AddComponent<RoadSelector>();
		followerObject.AddComponent<PatternManager>();
		player.roadFollower = followerObject.AddComponent<RoadFollower>();
		followerObject.SetActive(true);
		player.roadFollower.speed = 20;
		foreach (IList<string> roads in player.levelManager.levelToRoads.Values)
		{
			foreach (string road in roads)
			{
				for (int i = 0; i < 3; i++)
				{
					Road(road);
				}
			}
		}
		return player;
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		// Compares positions to within 0.01 and prints both vectors on failure.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + " got " + actual);
	}

	[Fact]
	public void TheFollowerRunsAlongItsRoadAndSwitchesToTheNextOne()
	{
		Player player = Run();
		RoadFollower follower = player.roadFollower;
		new GameObject("road-vvv").AddComponent<FirstRoadBootstrap>();
		EngineLoop.Step();

		Path first = follower.pathScript;
		Path second = follower.pathAhead;
		AssertNear(Vector3.zero, first.transform.parent.position);
		Assert.Equal(0.5f, follower.getCurrentProportion(), 3);
		AssertNear(first.GetPathElement(10), second.GetPathElement(0));

		// Entering the second road's trigger does not switch roads yet; it only makes the second
		// road the next one and connects a third at its end.
		follower.OnTriggerEnter(TriggerOf(second));
		Assert.Same(first, follower.pathScript);
		Assert.Same(second, follower.GetNextPathScript());
		Path third = follower.pathAhead;
		AssertNear(second.GetPathElement(10), third.GetPathElement(0));

		// Steps until the follower leaves the first road; the 300-frame bound makes a stalled
		// follower fail the next assertion instead of looping.
		for (int frame = 0; frame < 300 && follower.pathScript == first; frame++)
		{
			follower.UpdatePosition();
		}
		Assert.Same(second, follower.pathScript);
		Assert.Equal(first, follower.pastPaths.First.Value);

		for (int frame = 0; frame < 60; frame++)
		{
			follower.UpdatePosition();
		}
		// The parent runs on the road's centre, roadWidth left of the waypoint line.
		Assert.True(follower.transform.parent.position.z > first.GetPathElement(10).z + 15);
		Assert.Equal(0, follower.transform.parent.position.x, 2);
		Assert.Empty(follower.pastPaths);
		// By now the first road has dropped out of pastPaths and its object is inactive.
		Assert.False(first.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void WithoutANextRoadTheFollowerGoesOnStraightAhead()
	{
		Player player = Run();
		RoadFollower follower = player.roadFollower;
		new GameObject("road-vvv").AddComponent<FirstRoadBootstrap>();
		EngineLoop.Step();
		Path first = follower.pathScript;

		for (int frame = 0; frame < 300; frame++)
		{
			follower.UpdatePosition();
		}
		Assert.Null(follower.pathScript);
		Assert.Equal(0.0, follower.transform.parent.position.x, 2);
		// No trigger was entered, so no road follows the first; after 300 frames the follower has
		// no path and has kept straight along z, past the road's end.
		Assert.True(follower.transform.parent.position.z > first.GetPathElement(10).z + 40);
	}

	[Fact]
	public void ARoadIsJoinedToTheEndOfTheLastOneFollowingItsTurnAndHeight()
	{
		Road("road-curve-left-long", 9);
		Road("road-straight");
		Road("road-up", 0, 1);
		RoadSelectResult select = new RoadSelectResult();

		select.roadName = "road-curve-left-long";
		Path curve = RoadConnector.ConnectRoad(null, select);
		select.roadName = "road-straight";
		Path straight = RoadConnector.ConnectRoad(curve, select);
		select.roadName = "road-up";
		Path up = RoadConnector.ConnectRoad(straight, select);

		// The first piece is placed with no road before it: its waypoint 0 lies at roadWidth on x,
		// with an upward normal.
		AssertNear(new Vector3(RoadFollower.roadWidth, 0, 0), curve.GetPathElement(0));
		AssertNear(Vector3.up, curve.GetNormalElement(1));
		AssertNear(curve.GetPathElement(10), straight.GetPathElement(0));
		Vector3 curveEnd = (curve.GetPathElement(10) - curve.GetPathElement(9)).normalized;
		AssertNear(curveEnd, (straight.GetPathElement(1) - straight.GetPathElement(0)).normalized);
		// Turning left from +z heads towards -x.
		Assert.True(curveEnd.x < -0.5f);
		Assert.Equal(Step * 10, straight.roadLength, 2);

		// Only road-up has a height, and its start must lie ROAD_OFFSET_UP_Y above the straight
		// piece's end.
		AssertNear(straight.GetPathElement(10) + Vector3.up * RoadConnector.ROAD_OFFSET_UP_Y, up.GetPathElement(0));

		PositionAndRotation middle = RoadFollower.getPositionByProportion(straight, 0.5f);
		Vector3 left = Vector3.Cross(curveEnd, Vector3.up);
		// At proportion 0.5 the runner is on waypoint 5 moved one road width to the left of the
		// travel direction, which is the road's centre, and it faces along the curve's final
		// heading.
		AssertNear(straight.GetPathElement(5) + left * RoadFollower.roadWidth, middle.position);
		AssertNear(curveEnd, middle.rotation * Vector3.forward);
	}

	[Fact]
	public void TheSelectorGivesTheLevelsRoadsInOrderThenTheNextLevelsAndRestartsForTheXiang()
	{
		Player player = Run();
		LevelManager levels = player.levelManager;
		RoadSelector selector = player.roadFollower.GetComponent<RoadSelector>();
		string level = levels.GetCurrentLevel();

		foreach (string road in levels.levelToRoads[level])
		{
			Assert.Equal(road, selector.SelectNextRoad().roadName);
		}
		Assert.Equal(level, levels.GetCurrentLevel());
		string next = selector.SelectNextRoad().roadName;
		// The call after the level's last road moves to the next level, so getLastLevel reports
		// the old level and the road returned is the first of the new one.
		Assert.Equal(level, levels.getLastLevel());
		Assert.Equal(levels.levelToRoads[levels.GetCurrentLevel()][0], next);

		levels.SwitchToLevel("lv_alley_2");
		selector.OnSwitchToXiang();
		Assert.Equal(levels.levelToRoads["lv_alley_2"][0], selector.SelectNextRoad().roadName);
		// The special level lasts for one road: the following selection clears the flag.
		Assert.True(levels.isSpecialLevel);
		selector.SelectNextRoad();
		Assert.False(levels.isSpecialLevel);
	}
}
