/*
 * Takes a road from the pool and positions it to continue from the end of the current road, or at
 * the origin with a fixed rotation when there is none. CorrectPath is called only after the
 * transform is set, and the new road's Path is returned.
 */
using UnityEngine;

public class RoadConnector : MonoBehaviour
{
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}

	public static float ROAD_OFFSET_UP_Y = 2.8f;
	public static float ROAD_OFFSET_DOWN_Y = 2.8f;

	public static Path ConnectRoad(Path currentRoad, RoadSelectResult roadSelectResult)
	{
        GameObject newRoadGameObject = ObjectPool.DefaultObjectPool.GetObjectFromPool(roadSelectResult.roadName, null, null);
		// The Path component sits on the pooled road's first child.
		Path newRoadPath = newRoadGameObject.transform.GetChild(0).gameObject.GetComponent<Path>();
		if (currentRoad != null)
		{
			Path currentRoadPath = currentRoad;
			int currentPathLength = currentRoadPath.GetPathLength();
			Quaternion rotation;
			// The direction of the last path segment, used as up below.
			Vector3 pathNormal = currentRoadPath.GetPathElement(currentRoadPath.GetPathLength() - 1) - currentRoadPath.GetPathElement(currentRoadPath.GetPathLength() - 2);
			GameObject currentGameObject = currentRoad.gameObject;
			Vector3 v1 = currentGameObject.transform.TransformPoint(currentRoad.vertices[currentRoad.vertices.Length - 1]);
			Vector3 v2 = currentGameObject.transform.TransformPoint(currentRoad.vertices[currentRoad.vertices.Length - 2]);
			// World-space direction of the last two mesh vertices.
			Vector3 newRoadPathForward = (v1 - v2).normalized;
			Vector3 up = pathNormal;
			Vector3 right = Vector3.zero;
			Vector3 forward = Vector3.zero;
			// right and forward hold the two product halves of a cross product: forward − right
			// equals Cross(newRoadPathForward, up).
			right.x = up.y * newRoadPathForward.z;
			right.y = up.z * newRoadPathForward.x;
			right.z = up.x * newRoadPathForward.y;
			forward.x = up.z * newRoadPathForward.y;
			forward.y = up.x * newRoadPathForward.z;
			forward.z = up.y * newRoadPathForward.x;
			Vector3 newRoadPathUp = forward - right;
			rotation = Quaternion.LookRotation(newRoadPathUp, up);
			// Perpendicular to both up and newRoadPathUp; side is its opposite.
			Vector3 currentRoadFrontDir = Vector3.Cross(up, newRoadPathUp).normalized;
			Vector3 currentRoadSideDir = -currentRoadFrontDir;
			// Last path point, shifted roadWidth / roadWidthFactor along the front direction.
			Vector3 startPos = new Vector3(currentRoadPath.GetPathElement(currentPathLength - 1).x, currentRoadPath.GetPathElement(currentPathLength - 1).y, currentRoadPath.GetPathElement(currentPathLength - 1).z) + currentRoadFrontDir * RoadFollower.roadWidth / currentRoadPath.roadWidthFactor;

			// These names are placed from the raw end point rather than startPos, with the side
			// direction as the rotation's up.
			if (roadSelectResult.roadName.Equals("road-xiang-right") || roadSelectResult.roadName.Equals("road-xiang-right-haigu"))
			{
				Vector3 startPo = new Vector3(currentRoadPath.GetPathElement(currentPathLength - 1).x, currentRoadPath.GetPathElement(currentPathLength - 1).y, currentRoadPath.GetPathElement(currentPathLength - 1).z);
				newRoadGameObject.transform.rotation = Quaternion.LookRotation( newRoadPathUp, currentRoadSideDir);
				newRoadGameObject.transform.position = startPo + currentRoadSideDir * (14.5f + 0.126f - RoadFollower.roadWidth / currentRoadPath.roadWidthFactor) + up.normalized * 14.5f;
			} else if (roadSelectResult.roadName.Equals("road-xiang-left"))
			{
				newRoadGameObject.transform.rotation = Quaternion.LookRotation(newRoadPathUp, currentRoadFrontDir);
				newRoadGameObject.transform.position = startPos + currentRoadFrontDir * 14.5f + up.normalized * 14.5f;
			} else
			{
				newRoadGameObject.transform.rotation = rotation;
				// Shifted sideways by Player.WIDTH_RIGHT × roadPosX and along newRoadPathUp by
				// height times an offset chosen by the sign of height. For example, height 2 gives
				// 2 × 2.8 = 5.6.
				newRoadGameObject.transform.position = startPos + Player.WIDTH_RIGHT * roadSelectResult.roadPosX * currentRoadSideDir + (newRoadPath.height > 0 ? ROAD_OFFSET_UP_Y : ROAD_OFFSET_DOWN_Y) * newRoadPath.height * newRoadPathUp.normalized;
			}
		}
		else
		{
			// First road: no predecessor to align with.
			newRoadGameObject.transform.rotation = Quaternion.Euler(-90, 180, 0);
			newRoadGameObject.transform.position = Vector3.zero;
		}

		newRoadPath.CorrectPath();

		return newRoadPath;
	}
}
