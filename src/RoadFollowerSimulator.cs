/*
 * Places the parent object on a Path at a given proportion of its length, in edit mode as well as
 * during play. Each LateUpdate clamps proportion to 0–1 and splits it into a segment and a
 * fraction through setCurrentProportion. It then lerps the parent between the two waypoints and
 * blends orientation using the path normals. Finally it shifts the parent sideways by ROAD_WIDTH
 * divided by the path's width factor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RoadFollowerSimulator : MonoBehaviour {

	private int index;

	private float currentRoadWidthFactor;

	public Path pathScript;

	
	public const float ROAD_WIDTH = 3.5f;

	/// <summary>
	/// Swaps in a path at run time, correcting it and taking its width factor as Start does; the
	/// position follows on the next LateUpdate.
	/// </summary>
	public void setPath(Path newPath) {
		newPath.CorrectPath();
		pathScript = newPath;
		currentRoadWidthFactor = newPath.roadWidthFactor;
	}

	void Start ()
	{
		player = Player.sharedPlayer();
		currentRoadWidthFactor = 3f;
		currentRoadWidthFactor = pathScript.roadWidthFactor;
		pathScript.CorrectPath();
		setCurrentProportion(0);
		
	}

	public float proportion;
	private float lerpTime;
	
	private Player player;

	/// <summary>
	/// Example with 5 waypoints: 0.6 gives 0.6*4 = 2.4, so index 2 and lerpTime 0.4, then index 3,
	/// placing the parent 40% of the way from waypoint 2 to 3. A proportion of 1 gives index 4,
	/// stepped back to 3 with lerpTime 1 before the increment.
	/// </summary>
	public void setCurrentProportion(float zProportion) {
		
		index = Mathf.FloorToInt(zProportion * (pathScript.GetPathLength() - 1));
		if(index == pathScript.GetPathLength()-1)
		{
			index--;
			lerpTime = 1;
		}
		else
		{
			lerpTime = zProportion * (pathScript.GetPathLength() - 1) - index;
		}
		index++;
		
	
	}

	void LateUpdate()
	{
		if(pathScript==null){
			return;
		}
		
		proportion = Mathf.Clamp(proportion,0,1);
		
		setCurrentProportion(proportion);
		if(index>=pathScript.GetPathLength()){
			return;
		}
		
		transform.parent.transform.position = Vector3.Lerp(pathScript.GetPathElement(index-1),pathScript.GetPathElement(index),lerpTime);
		
		Quaternion rotation;
		if (index < pathScript.GetPathLength() - 1) {
			rotation = Quaternion.Lerp(
				Quaternion.LookRotation(pathScript.GetPathElement(index) - pathScript.GetPathElement(index - 1),
				                        pathScript.GetNormalElement(index * 2 - 1)),
				Quaternion.LookRotation(pathScript.GetPathElement(index + 1) - pathScript.GetPathElement(index),
				                        pathScript.GetNormalElement((index+1) * 2 - 1)), 
				lerpTime);
		} else {
			rotation = 
				Quaternion.LookRotation(pathScript.GetPathElement(index) - pathScript.GetPathElement(index - 1),
				                        pathScript.GetNormalElement(index * 2 - 1));
		}

		transform.parent.rotation = rotation;


		var originalParentPosition = transform.parent.position;
		transform.parent.position += (ROAD_WIDTH/currentRoadWidthFactor)*-transform.parent.right;

	}
	
	
	
	
	
}
