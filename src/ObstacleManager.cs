/*
 * Spawns pooled obstacle objects along road paths, one pattern at a time. A pattern comes from the
 * PatternSelector either as a scene GameObject whose children are ordered by ObstacleSorter, or as
 * node data when ServiceFactory.isUsedLevelNodeDataFromByte is set. Each leaf's z is divided by
 * the road length and offset by zProportionOfPassedPatterns to get a proportion along currentPath,
 * which is mapped onto path points and normals to get a world transform before activateGameObject
 * takes an object from the pool and records it. Update drives the cycle: remove objects behind the
 * player, place more while the last placed point is near, then select the next set. Road switch
 * notifications queue nextPath, and a pattern that runs past the end of the current road stalls
 * (stretchedToNoRoad) until one arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ObstacleManager : MonoBehaviour
{

	/// <summary>
	/// Used twice: as a player-local z limit on frontPoint before generating, and as a world
	/// distance from the player that ends a generation pass after each placed child.
	/// </summary>
	const float frontlineDist = 400;

	/// <summary>
	/// Key under which PatternManager.OnNextRoadReady stores the Path in the notification data, and
	/// under which OnSwitchToNextRoad reads it back.
	/// </summary>
	public static string NEXT_ROAD_KEY = "nextRoad";

	private void SetupObservers()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD);
	}

	void Awake()
	{
		objectPool = ObjectPool.DefaultObjectPool;
		usedObjects = new LinkedList<GameObject>();
		iGamePatternStringServer = ServiceFactory.SharedFactory.GetGamePatternStringServer();
		patternSelector = gameObject.GetComponent<PatternSelector>();
		// Makes the first Update select a pattern set.
		selectNextOne = true;

		relivePointObjects = new List<GameObject>();

		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_PAUSE_OBSTACLE_MANAGER);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_RESUME_OBSTACLE_MANAGER);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_RESET_OBSTACLE_MANAGER);

		SetupObservers();

		// Scratch transforms reused for every placed leaf; all their values are overwritten on
		// each placement, so they carry nothing from one placement to the next.
		dummyChild = new GameObject("dummy obstacle child");

		dummyPattern = new GameObject("dummy patytern");
	}


	/// <summary>
	/// Returns every tracked object to the pool except those named starting with
	/// "road-xiang-start", which are dropped from tracking without being pooled. It then resets the
	/// generation state, so IsStarted stays false until a new path arrives.
	/// </summary>
	private void Cleanup()
	{
		Debug.Log("obstacle manager cleanup ");

		foreach (GameObject o in usedObjects)
		{
			if(o.name.StartsWith("road-xiang-start"))
			{
				continue;
			}
			objectPool.returnObjectToPool(o);
		}
		usedObjects.Clear();
		relivePointObjects.Clear();

		zProportionOfPassedPatterns = 0;
		// Starts negative, scaled from patternInterval; previousPath is not reset here.
		lastZProportion = -patternInterval / 116.0f;
		selectNextOne = true;
		stretchedToNoRoad = false;
		current = 0;
		timestamp = -1;
		frontPoint = Vector3.zero;
		childIndices = null;
		currentPath = null;
		currentObstacleContainer = null;

		nowPatternNodeData = null;
	}

	public void OnResetObstacleManager()
	{
		Cleanup();
	}


	/// <summary>
	/// The order of the steps matters: selection runs after generation, so a set chosen in this
	/// frame is first used on a later frame.
	/// </summary>
	void Update()
	{
		if (paused)
		{
			return;
		}

		if (Player.sharedPlayer().justReturnedToRoad)
		{
			return;
		}

		if (Player.sharedPlayer().roadFollower.followCamera.shouldFollowCamera)
		{
			removeObstacles();
		}
		// Generation is throttled by accumulated milliseconds: it runs on the first frame (-1) and
		// whenever timestamp % 500 < 100. For example, 520 gives 20 and generates, while 480 does
		// not.
		if (timestamp == -1 || timestamp % 500 < 100)
		{
			if (IsStarted())
				generateMoreObstacles();
		}
		timestamp += (int) (Time.deltaTime * 1000);

		if (selectNextOne)
		{
			selectNextObstacleSet();
			selectNextOne = false;
		}
	}

	/// <summary>
	/// In container mode the current pattern is a GameObject; in data mode it is node data. Either
	/// way a current path is also needed.
	/// </summary>
	public bool IsStarted()
	{
		if (!ServiceFactory.isUsedLevelNodeDataFromByte)
		{
			return currentObstacleContainer != null && currentPath != null;
		}
		return currentPath != null && nowPatternNodeData != null;
	}

	/// <summary>
	/// Recursively reports whether any leaf under a "composite" transform would lie past the end of
	/// the path. For example, with roadLength 1000, an offset of 0.7 and a leaf at z 350, 0.35 +
	/// 0.7 = 1.05 &gt; 1, so it returns true. A composite with no children returns false.
	/// </summary>
	private bool checkStretchToNoRoad(Path path, Transform child)
	{
		bool ret = false;
		if (child.tag == "composite")
		{
			for (int i = 0; i < child.childCount; ++i)
			{
				bool stretch = checkStretchToNoRoad(path, child.GetChild(i));
				if (stretch)
				{
					return true;
				}
			}
		}
		else
		{
			float zProportion = child.position.z / path.roadLength + zProportionOfPassedPatterns;
			if (zProportion > 1.0f)
			{
				return true;
			}
		}

		return ret;
	}

	/// <summary>
	/// Same test over node data: a node with children recurses, and a leaf uses childPostionZ.
	/// </summary>
	private bool checkStretchToNoRoadData(Path path, ChildPatternNodeLevelMager childDatas)
	{
		bool ret = false;

		if (childDatas.childs.Count != 0)
		{
			for (int i = 0; i < childDatas.childs.Count; ++i)
			{
				bool stretch = checkStretchToNoRoadData(path, childDatas.childs[i]);
				if (stretch)
				{
					return true;
				}
			}
		}
		else
		{
			float zProportion = childDatas.childPostionZ / path.roadLength + zProportionOfPassedPatterns;
			if (zProportion > 1.0f)
			{
				return true;
			}
		}

		return ret;
	}

	/// <summary>
	/// Places every leaf of the node and returns the position of the last leaf reached in recursion
	/// order. That can be Vector3.zero if that leaf was skipped. Leaves past the end of the road
	/// are skipped, leaves with a proportion in [-1, 0) go onto previousPath at 1 + proportion, and
	/// leaves below -1 are skipped.
	/// </summary>
	private Vector3 AdjustObstaclesWithData(Path path, ChildPatternNodeLevelMager childDatas)
	{
		Vector3 frontPoint = Vector3.zero;
		if (childDatas.childs.Count != 0)
		{
			for (int i = 0; i < childDatas.childs.Count; ++i)
			{
				frontPoint = AdjustObstaclesWithData(path, childDatas.childs[i]);
			}
		}
		else
		{

			float zProportion = childDatas.childPostionZ / path.roadLength + zProportionOfPassedPatterns;
			if (zProportion > 1.0f)
			{
				return Vector3.zero;
			}

			Path relatedPath = path;
			if (zProportion < 0)
			{
				if (zProportion < -1)
				{
					return frontPoint;
				}
				// previous path
				zProportion = 1 + zProportion;
				relatedPath = previousPath;
				if (previousPath == null)
				{
					Debug.LogError("Previous path is null!!");
				}
			}

			int pathLength = relatedPath.GetPathLength();

			// Converts the proportion to a segment and a fraction. For example, with 11 points and
			// proportion 0.37, 0.37 × 10 = 3.7 gives index 3 and fraction 0.7, and after the
			// increment below the leaf lies 70% of the way from point 3 to point 4.
			int pathIndex = Mathf.FloorToInt(zProportion * (pathLength - 1));

			float subProportion;

			// At proportion 1 the index would be the last point, so it is pulled back one segment
			// with fraction 1 to stay within the array.
			if (pathIndex == pathLength - 1)
			{
				pathIndex -= 1;
				subProportion = 1;
			}
			else
			{
				subProportion = zProportion * (pathLength - 1) - pathIndex;
			}

			pathIndex += 1;

			Vector3 roadPtNext = relatedPath.GetPathElement(pathIndex);
			Vector3 roadPt = relatedPath.GetPathElement(pathIndex - 1);

			Quaternion rotation;

			// Away from the end, the orientation blends from this segment's facing toward the next
			// one's by the fraction. On the last segment only its own facing is used. Normals are
			// read at index 2 × pathIndex − 1.
			if (pathIndex < pathLength - 1)
			{
				rotation = Quaternion.Lerp(Quaternion.LookRotation(roadPtNext - roadPt, relatedPath.GetNormalElement(pathIndex * 2 - 1)),
					Quaternion.LookRotation(relatedPath.GetPathElement(pathIndex + 1) - relatedPath.GetPathElement(pathIndex),
						relatedPath.GetNormalElement((pathIndex + 1) * 2 - 1)),
					subProportion);
			}
			else
			{
				rotation = Quaternion.LookRotation(roadPtNext - roadPt, relatedPath.GetNormalElement(pathIndex * 2 - 1));
			}

			dummyChild.transform.eulerAngles = new Vector3(childDatas.childRoationX, childDatas.childRoationY, childDatas.childRoationZ);
			dummyChild.transform.localPosition = new Vector3(childDatas.childLocalPostionX, childDatas.childLocalPostionY, childDatas.childLocalPostionZ);
			// dummyChild has no parent, so this world position replaces the local position set
			// just above.
			dummyChild.transform.position = new Vector3(childDatas.childPostionX, childDatas.childPostionY, childDatas.childPostionZ);
			dummyChild.transform.localScale = new Vector3(childDatas.childScaleX, childDatas.childScaleY, childDatas.childScaleZ);


			dummyPattern.transform.eulerAngles = new Vector3(childDatas.childRoationX, childDatas.childRoationY, childDatas.childRoationZ);
			dummyPattern.transform.localPosition = new Vector3(childDatas.childLocalPostionX, childDatas.childLocalPostionY, childDatas.childLocalPostionZ);
			dummyPattern.transform.position = new Vector3(childDatas.childPostionX, childDatas.childPostionY, childDatas.childPostionZ);
			dummyPattern.transform.localScale = new Vector3(childDatas.childScaleX, childDatas.childScaleY, childDatas.childScaleZ);


			// Keeps the authored rotation so it can be applied on top of the road orientation
			// below.
			Quaternion rotSource = dummyChild.transform.localRotation;

			dummyChild.transform.rotation = rotation;
			// The right-hand side is evaluated before assignment, so position.x and position.y are
			// still the authored offsets, while right and up already follow the road rotation. The
			// leaf lands on the path point, shifted by its authored x and y and then by roadWidth
			// / roadWidthFactor toward -right.
			dummyChild.transform.position = Vector3.Lerp(roadPt,
				roadPtNext,
				subProportion)
				+ dummyChild.transform.right * dummyChild.transform.position.x
				+ dummyChild.transform.up * dummyChild.transform.position.y
				- dummyChild.transform.right * RoadFollower.roadWidth / relatedPath.roadWidthFactor;

			dummyChild.transform.rotation = dummyChild.transform.rotation * rotSource;

			frontPoint = dummyChild.transform.position;


			// dummyPattern holds the authored transform unchanged and is passed as the local
			// transform for the pool and the born local position.
			GameObject gameObject = activateGameObject(iGamePatternStringServer.GetObjectedNameWithIndex(childDatas.childName), dummyChild.transform, relatedPath, zProportion, dummyPattern.transform);

			// generatingCoinCount counts a run of consecutive Coin leaves: the first coin after
			// anything else sets it to 0, each further coin adds one, and any other object sets it
			// back to -1.
			if (iGamePatternStringServer.GetObjectedNameWithIndex(childDatas.childName).Equals("Coin"))
			{
				if (generatingCoinCount == -1)
				{
					generatingCoinCount = 0;
				}
				else
				{
					generatingCoinCount += 1;
				}
			}
			else
			{
				generatingCoinCount = -1;
			}
			// Proportion of the newest leaf, after any remapping onto previousPath;
			// generateMoreObstacles uses it to place the next pattern.
			lastZProportion = zProportion;
		}

		return frontPoint;
	}


	/// <summary>
	/// Transform-hierarchy counterpart of AdjustObstaclesWithData, with the same path mapping,
	/// offsets and coin counting. The leaf's current world transform is used as its authored
	/// transform.
	/// </summary>
	private Vector3 AdjustObstacles(Path path, Transform child)
	{
		Vector3 frontPoint = Vector3.zero;
		if (child.tag == "composite")
		{
			if (child.childCount == 0)
			{
				Debug.LogError("Childless game object is marked as composite!!!!! " + child.name);
			}
			for (int i = 0; i < child.childCount; ++i)
			{
				frontPoint = AdjustObstacles(path, child.GetChild(i));
			}
		}
		else
		{

			float zProportion = child.position.z / path.roadLength + zProportionOfPassedPatterns;
			if (zProportion > 1.0f)
			{
				Debug.LogError("ERROR!!!!!!!!!!! zProprition " + zProportion + " child.position.z " + child.position.z + " " + child.gameObject.name);
				return Vector3.zero;
			}
			Path relatedPath = path;
			if (zProportion < 0)
			{
				Debug.Log("previousPath " + previousPath);
				Debug.Log("child " + child);

				Debug.LogWarning("found things of previous path!!! " + zProportion + " " + zProportionOfPassedPatterns + " " + child.name + " " + child.position + " previous path " + previousPath.transform.position);
				if (zProportion < -1.0f)
				{
					Debug.LogError("ERROR!!!!!!!Found illegal object at zProprotion " + zProportion + "  " + child.name);
					return frontPoint;
				}
				// previous path
				zProportion = 1 + zProportion;
				relatedPath = previousPath;
				if (previousPath == null)
				{
					Debug.LogError("Previous path is null!!");
				}
			}

			int pathLength = relatedPath.GetPathLength();

			int pathIndex = Mathf.FloorToInt(zProportion * (pathLength - 1));

			float subProportion;

			if (pathIndex == pathLength - 1)
			{
				pathIndex -= 1;
				subProportion = 1;
			}
			else
			{
				subProportion = zProportion * (pathLength - 1) - pathIndex;
			}

			pathIndex += 1;

			Vector3 roadPtNext = relatedPath.GetPathElement(pathIndex);
			Vector3 roadPt = relatedPath.GetPathElement(pathIndex - 1);

			Quaternion rotation;

			if (pathIndex < pathLength - 1)
			{
				rotation = Quaternion.Lerp(Quaternion.LookRotation(roadPtNext - roadPt, relatedPath.GetNormalElement(pathIndex * 2 - 1)),
					Quaternion.LookRotation(relatedPath.GetPathElement(pathIndex + 1) - relatedPath.GetPathElement(pathIndex),
						relatedPath.GetNormalElement((pathIndex + 1) * 2 - 1)),
					subProportion);
			}
			else
			{
				rotation = Quaternion.LookRotation(roadPtNext - roadPt, relatedPath.GetNormalElement(pathIndex * 2 - 1));
			}

			// dummyChild has no parent, so world and local values coincide and the last assignment
			// wins.
			dummyChild.transform.rotation = child.rotation;
			dummyChild.transform.localPosition = child.localPosition;
			dummyChild.transform.position = child.position;
			dummyChild.transform.localScale = child.localScale;
			Quaternion rotSource = dummyChild.transform.localRotation;

			dummyChild.transform.rotation = rotation;
			dummyChild.transform.position = Vector3.Lerp(roadPt,
				roadPtNext,
				subProportion)
				+ dummyChild.transform.right * dummyChild.transform.position.x
				+ dummyChild.transform.up * dummyChild.transform.position.y
				- dummyChild.transform.right * RoadFollower.roadWidth / relatedPath.roadWidthFactor;

			dummyChild.transform.rotation = dummyChild.transform.rotation * rotSource;

			frontPoint = dummyChild.transform.position;
			GameObject go = activateGameObject(child.gameObject.name, dummyChild.transform, relatedPath, zProportion, child.transform);
			if (child.gameObject.name.Equals("Coin"))
			{
				if (generatingCoinCount == -1)
				{
					generatingCoinCount = 0;
				}
				else
				{
					generatingCoinCount += 1;
				}
			}
			else
			{
				generatingCoinCount = -1;
			}
			lastZProportion = zProportion;
		}

		return frontPoint;
	}

	/// <summary>
	/// Loads the next pattern and its child order, then restarts at its first child. previousPath
	/// is seeded from the player's road follower on first use.
	/// </summary>
	private void selectNextObstacleSet()
	{
		if (previousPath == null)
		{
			previousPath = Player.sharedPlayer().roadFollower.pathScript;
		}

		if (!ServiceFactory.isUsedLevelNodeDataFromByte)
		{
			if (!onePathOnly)
			{
				currentObstacleContainer = patternSelector.getNextPatternObject();
			}
			else
			{
				currentObstacleContainer = GameObject.Find(Player.sharedPlayer().levelManager.getLastLevel());
			}
			if (currentObstacleContainer == null)
			{
				Debug.LogError("currentObstacleContainer is null!!!!");
			}
			// Moving the container to the origin makes each child's world z equal to its offset
			// inside the pattern, which the proportion math relies on.
			currentObstacleContainer.transform.position = Vector3.zero;
			ObstacleSorter sorter = currentObstacleContainer.GetComponent<ObstacleSorter>();
			// Placement order is the z-sorted index array kept by ObstacleSorter.
			childIndices = currentObstacleContainer.GetComponent<ObstacleSorter>().childIndices;
		}
		else
		{
			if (!onePathOnly)
			{
				nowPatternNodeData = patternSelector.getNextPatternObjectData();
				childIndices = Player.sharedPlayer().levelManager.GetPatternChilds(iGamePatternStringServer.GetObjectedNameWithIndex(nowPatternNodeData.patternNodeName)).ToArray();
			}
			else
			{
				nowPatternNodeData = Player.sharedPlayer().levelManager.getLastLevelData();
				childIndices = Player.sharedPlayer().levelManager.GetPatternChilds(iGamePatternStringServer.GetObjectedNameWithIndex(nowPatternNodeData.patternNodeName)).ToArray();
			}
		}
		current = 0;
	}

	/// <summary>
	/// The first path becomes current; later ones are queued as nextPath. If generation had
	/// stalled, the queued path is promoted at once and the offset computed at the stall carries
	/// the pattern onto it. With switchAtRoadStartOnly and no child placed yet, the offset restarts
	/// at 0. The stall flag is always cleared so generation resumes.
	/// </summary>
	public void OnSwitchToNextRoadWithPath(Path newPath)
	{
		if (currentPath == null)
		{
			currentPath = newPath;
			nextPath = null;
		}
		else
		{
			nextPath = newPath;
		}

		if (stretchedToNoRoad)
		{
			if (nextPath == null)
			{
				Debug.LogError("should not happen");
			}
			else
			{
				previousPath = currentPath;
				currentPath = newPath;
				nextPath = null;
				if (!switchAtRoadStartOnly)
				{
					Debug.Log("zProp + " + zProportionOfPassedPatterns);
				}
				else
				{
					if (current == 0)
					{
						zProportionOfPassedPatterns = 0;
					}
				}

				lastZProportion = 0;
			}
		}
		stretchedToNoRoad = false;
	}

	public void OnSwitchToNextRoad(Notification notif)
	{
		Path newPath = (Path) notif.data[NEXT_ROAD_KEY];
		OnSwitchToNextRoadWithPath(newPath);
	}

	/// <summary>
	/// Pops objects from the front of usedObjects while they lie more than 60 units behind in the
	/// player's parent space. It stops at the first one that does not, so it depends on usedObjects
	/// being in placement order.
	/// </summary>
	private void removeObstacles()
	{
		while (usedObjects.Count > 0)
		{
			GameObject o = usedObjects.First.Value;
			Vector3 playerPosVector3 = Player.sharedPlayer().transform.parent.InverseTransformPoint(o.transform.position);
			if(playerPosVector3.z < -60)
			{
				if(o.tag.Equals("RelivePoint"))
				{
					relivePointObjects.Remove(o);
				}
				objectPool.returnObjectToPool(o);
				usedObjects.RemoveFirst();
			}
			else
				break;
		}
	}


	/// <summary>
	/// Picks the tracked relive point nearest in world distance that lies 0 to 40 units ahead along
	/// the given object's local z. It returns null if none is closer than 10000.
	/// </summary>
	public GameObject GetNearliestRelivePoint(GameObject diePostionTransfrom)
	{
		GameObject ret = null;
		float currentDist = 10000;
		foreach (GameObject o in relivePointObjects)
		{
			Vector3 relativePosition = diePostionTransfrom.transform.InverseTransformPoint(o.transform.position);
			float dist = Vector3.Distance(o.transform.position, diePostionTransfrom.transform.position);
			if (dist < currentDist && relativePosition.z > 0 && relativePosition.z < 40)
			{
				currentDist = dist;
				ret = o;
			}
		}

		return ret;
	}

	UnityEngine.GameObject currentObstacleContainer;
	UnityEngine.GameObject obstacleContainerToDelete;

	/// <summary>
	/// Order in which the current pattern's children are placed; current is the next index into it.
	/// </summary>
	int[] childIndices;
	int current=0;
	/// <summary>
	/// Offset in road lengths added to every leaf's proportion. It grows by each finished pattern's
	/// span plus spacing and goes negative when a pattern is carried onto the next road.
	/// </summary>
	float zProportionOfPassedPatterns=0;
	float lastZProportion;
	Vector3 frontPoint;
	/// <summary>
	/// Set when the next child would pass the end of the road and no next path is queued; it blocks
	/// generation until OnSwitchToNextRoadWithPath clears it.
	/// </summary>
	bool stretchedToNoRoad;

	bool selectNextOne;
    Path nextPath;
    Path currentPath;
    Path previousPath;

    PatternSelector patternSelector;
	/// <summary>
	/// Spacing between patterns, in the same units as child z; it is divided by roadLength.
	/// </summary>
	public float patternInterval;

	ObjectPool objectPool;
	LinkedList<GameObject> usedObjects;

	GameObject dummyChild;

	public bool switchAtRoadStartOnly;
	/// <summary>
	/// Set by SkipToNextPattern and consumed when generation crosses onto the next path. The loop
	/// still finishes its pass, then the same Update selects a new set, dropping children not yet
	/// placed.
	/// </summary>
	bool shouldSwitchAtNextRoad;

	bool paused;

	public bool onePathOnly;

	int generatingCoinCount = -1;

	List<GameObject> relivePointObjects;

	/// <summary>
	/// Accumulated frame time in whole milliseconds; -1 means generation has not run yet.
	/// </summary>
	int timestamp = -1;

	PatternNodeDatalevelDataSwitch nowPatternNodeData;

	IGamePatternStringServer iGamePatternStringServer;

	GameObject dummyPattern;

	/// <summary>
	/// Returns early when the pattern is done, stalled, or its last placed point is beyond
	/// frontlineDist. That check is skipped at current 0, where frontPoint still belongs to the
	/// earlier pattern.
	/// </summary>
	private void generateMoreObstacles()
	{
		if (current == childIndices.Length)
		{
			Debug.Log("current == childIndices.Length");
			return;
		}
		if (stretchedToNoRoad)
		{
			return;
		}

		Vector3 relativeFrontPosition = Player.sharedPlayer().transform.parent.InverseTransformPoint(frontPoint);

		if (current > 0 && relativeFrontPosition.z > frontlineDist)
		{
			return;
		}

		while (current < childIndices.Length)
		{
			bool willStretch = false;
			Transform currentChild = null;
            ChildPatternNodeLevelMager childDatas = new ChildPatternNodeLevelMager();
			if (!ServiceFactory.isUsedLevelNodeDataFromByte)
			{
				currentChild = currentObstacleContainer.transform.GetChild(childIndices[current]);
				willStretch = checkStretchToNoRoad(currentPath, currentChild);
			}
			else
			{
				childDatas = nowPatternNodeData.childsDada[childIndices[current]];
				willStretch = checkStretchToNoRoadData(currentPath, childDatas);
			} 
			if (willStretch)
			{
				if (nextPath == null)
				{
					stretchedToNoRoad = true;
                    // The offset is rewritten so that, once a next road arrives, the remaining
                    // children continue on it.
                    if (current > 0)
                    {
                        if (switchAtRoadStartOnly)
                        {
                            // Shifting by one road keeps positions continuous: a child at
                            // proportion 1.05 becomes 0.05 on the next road.
                            zProportionOfPassedPatterns -= 1;
                        }
                        else
                        {
                            if (!ServiceFactory.isUsedLevelNodeDataFromByte)
                            {
                                // Same effect through the previous child. For example, with L
                                // 1000, an offset of 0.6 and a previous child at z 300, lastZ is
                                // 0.9, and 0.9 − 0.3 − 1 = −0.4, which is 0.6 − 1.
                                zProportionOfPassedPatterns = (lastZProportion - currentObstacleContainer.transform.GetChild(childIndices[current-1]).localPosition.z / currentPath.roadLength - 1);
                            } else
                            {
                                zProportionOfPassedPatterns = (lastZProportion - nowPatternNodeData.childsDada[childIndices[current-1]].childLocalPostionZ / currentPath.roadLength - 1);
                            } 
                        }
                    }
                    else
                    {
                        // The pattern's first child already crosses the end, so the whole pattern
                        // starts one interval after the last leaf, measured on the next road. For
                        // example, 0.95 + 100/1000 − 1 = 0.05.
                        zProportionOfPassedPatterns = lastZProportion + (patternInterval / currentPath.roadLength) - 1;
                    }
					break;
				}
				else
				{
					previousPath = currentPath;
					currentPath = nextPath;
					nextPath = null;
					// Equivalent to subtracting one road length, for the same continuity as the
					// stall case.
					zProportionOfPassedPatterns = -(1 -  zProportionOfPassedPatterns);
					lastZProportion = 0;
					bool stillStretched = false;
					if (!ServiceFactory.isUsedLevelNodeDataFromByte)
					{
						 stillStretched = checkStretchToNoRoad(currentPath, currentChild);
					} else
					{
						stillStretched = checkStretchToNoRoadData(currentPath, childDatas);
					}
					// If the child still does not fit on the new road, generation stalls again
					// instead of placing it.
					if (stillStretched)
					{
						Debug.LogError("still stretched!!! " + currentPath.gameObject.transform.parent.transform.position);
						stretchedToNoRoad = true;
                        break;
					}
					if (shouldSwitchAtNextRoad)
					{
						Debug.LogError("should run here!!!");
						shouldSwitchAtNextRoad = false;
						selectNextOne = true;
						zProportionOfPassedPatterns = 0;
						lastZProportion = 0;

					}
				}
			}

			if (!ServiceFactory.isUsedLevelNodeDataFromByte)
			{
				frontPoint = AdjustObstacles(currentPath, currentChild);

			}
			else
			{
				frontPoint = AdjustObstaclesWithData(currentPath, childDatas);
			}

			current++;

			// Ends the pass once the newest placement is more than frontlineDist from the player
			// in world space.
			if (Vector3.Distance(frontPoint, Player.sharedPlayer().transform.position) > frontlineDist)
			{
				break;
			}
		}

		if (current == childIndices.Length)
		{
			// Disabling this GameObject stops Update, so nothing further is generated in one-path
			// mode.
			if (onePathOnly)
			{
				this.gameObject.SetActive(false);
			}



			if (switchAtRoadStartOnly)
			{
				if (nextPath == null)
				{
					stretchedToNoRoad = true;
				}
				else
				{
					previousPath = currentPath;
					currentPath = nextPath;
					nextPath = null;
					zProportionOfPassedPatterns = 0;
					lastZProportion = 0;
				}
			}
			else
			{

					// The next pattern starts one interval after the last leaf. For example, with
					// lastZ 0.4, interval 50 and L 1000, the offset is 0.45.
					zProportionOfPassedPatterns = lastZProportion + (patternInterval / currentPath.roadLength);

			}
			selectNextOne = true;
		}
	}

	public void SkipToNextPattern()
	{
		shouldSwitchAtNextRoad = true;
	}

	/// <summary>
	/// Takes a named object from the pool, tracks it for removeObstacles and copies the computed
	/// world transform onto it. Tagged objects that have a PathAwareObject get their born path,
	/// proportion and local position; relive points are tracked only when that component is
	/// present.
	/// </summary>
	private GameObject activateGameObject(string gameObjectName, Transform gameObjectTransform, Path bornPath, float zProportion, Transform localTransform)
	{
		GameObject o = objectPool.GetObjectFromPool(gameObjectName, gameObjectTransform, localTransform);
		usedObjects.AddLast(o);
		o.transform.position = gameObjectTransform.position;
		o.transform.rotation = gameObjectTransform.rotation;
		o.transform.localScale = gameObjectTransform.localScale;

		if (o.tag.Equals("PathAware") || o.tag.Equals("Respawn") || o.tag.Equals("RelivePoint"))
		{
			PathAwareObject pathAwareObject = o.GetComponent<PathAwareObject>();
			if (pathAwareObject != null)
			{
				pathAwareObject.setBornPosition(bornPath, zProportion, localTransform.localPosition);
				if (o.tag.Equals("RelivePoint"))
				{
					relivePointObjects.Add(o);
				}
			}
			else
			{
				// Only Respawn objects may lack the component without an error.
				if (!o.tag.Equals("Respawn"))
					Debug.LogError("should have PathAwareObject script");
			}
		}

		return o;
	}

	private void OnPauseObstacleManager()
	{
		// Checked first in Update; while set, nothing is removed, generated or selected.
		this.paused = true;
	}

	private void OnResumeObstacleManager()
	{
		this.paused = false;
	}
}
