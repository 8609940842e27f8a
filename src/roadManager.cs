/*
 * Moves the parent object along a chain of Path pieces at constant speed, one waypoint segment at
 * a time. index is the end waypoint of the current segment, time is how long that segment takes at
 * speed, and duration is how much of it has passed, so duration/time is the lerp fraction for
 * position and rotation. Road triggers queue the next piece in nextPathScript. When UpdatePosition
 * runs off a piece it files that piece in pastPaths, switches to the queued one and handles split
 * roads, and RemovePastPaths later pools pieces left far behind. CreateSkipCoin runs a separate
 * fixed-step simulation ahead on the road to place coins along jump arcs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class RoadFollower : MonoBehaviour
{
	
	/// <summary>
	/// -1 means no piece has been entered yet; OnTriggerEnter and UpdatePosition both branch on
	/// that value.
	/// </summary>
	private int index = -1;
	/// <summary>
	/// Sideways offset from the centre line; UpdatePosition divides it by the piece's
	/// roadWidthFactor, while getPositionByProportion and CreateSkipCoin apply it unscaled.
	/// </summary>
	public static float roadWidth = 3.5f;

	private Path _pathScript;
	public Path pathScript
	{
		get
		{
			return _pathScript;
		}
		set
		{
			_pathScript = value;
		}
	}
	
	/// <summary>
	/// Piece that UpdatePosition falls back on when nothing is queued and it is a left or right
	/// split, and the one piece CreateSkipCoin may continue onto.
	/// </summary>
	public Path pathAhead;

	private Path _nextPathScript;
	public Path nextPathScript
	{
		get
		{
			return _nextPathScript;
		}
		set 
		{
			
			_nextPathScript = value;
	if(_nextPathScript!=null){
			}

		}
	}
	
	
	
	public Path GetNextPathScript()
	{
		return nextPathScript;
	}
	
	public void SetNextPathScript(Path nextPath)
	{
		nextPathScript = nextPath;
		if(nextPath!=null){
			Debug.Log("next path "+nextPathScript.transform.position);
		}
	}
	
	/// <summary>
	/// Finished pieces in the order they were left; RemovePastPaths only looks at the first entry,
	/// so pieces are freed oldest first.
	/// </summary>
	public LinkedList<Path> pastPaths = new LinkedList<Path>();
	
	public float speed;
	public float speedBackup;
	/// <summary>
	/// Holds -1 until SimulateStartNextSection measures a segment; later calls reuse that length
	/// instead of measuring again, and nothing sets it back to -1.
	/// </summary>
	private float cachedPathSingleSectionLength=-1;
	
	/// <summary>
	/// -1 while not on a split piece; otherwise the share of the current piece covered, which
	/// drives the camera sway in UpdatePosition.
	/// </summary>
	private float turningProgress = -1;
	
	/// <summary>
	/// When true, waypoints are walked from the end towards the start and the side offset is
	/// mirrored.
	/// </summary>
	public bool reverse = false;
	
	public GameObject skybox;
	
	public float proportion;
	public int positionX;
	public int positionY;
	
	private float currentRoadWidthFactor;
	
	private Path lastPath;
	
	public bool blackWhiteMode;
	
	/// <summary>
	/// One-shot flags, set from outside or on entering a piece with nonzero height; UpdatePosition
	/// calls the matching player adjustment and clears them.
	/// </summary>
	public bool adjustHeightUp = false;
	public bool adjustHeightDown = false;
	
	private bool willAdjustHeight;
	/// <summary>
	/// Positions of pieces already taken from a RoadTrigger; CheckPathTriggerSet treats anything
	/// within 1 unit of an entry as already seen, so a trigger hit twice does not queue the same
	/// piece again.
	/// </summary>
	private HashSet<Vector3> pathRoadTriggerSet = new HashSet<Vector3>();
	
	/// <summary>
	/// Returns to the no-piece state. Keeping the trigger set stops pieces already seen from being
	/// taken again. initialUpdate lets the next UpdatePosition move once even while the player is
	/// paused, stopped or not alive.
	/// </summary>
	public void Reset(bool clearPathRoadTriggerSet=true)
	{
		if(clearPathRoadTriggerSet){
			pathRoadTriggerSet.Clear ();
		}
		pathScript = null;
		nextPathScript = null;
		index = -1;
		lastPath = null;
		pastPaths.Clear();
		initialUpdate = true;
		// A nonzero time keeps duration/time in getCurrentProportion and
		// getCurrentWaypointPosition from dividing by zero before StartNextSection runs.
		time = 0.04298052936792374;
	}
	
	private bool initialUpdate;
	
	private bool sleepWalking;
	
	/// <summary>
	/// duration is the time spent so far on the current segment and time the time the whole segment
	/// takes at speed.
	/// </summary>
	private double duration;
	private double time;
	
	public int getCurrentIndex(){
		return index;	
	}
	
	public double getTime()
	{
		return time;
	}
	
	public double getDuration(){
		return duration;	
	}
	
	public float getTurningProgress(){
		return turningProgress;
	}

	public void setTurningPorgress(float _p){
		turningProgress = _p;
	}
	
	/// <summary>
	/// Gathers the road objects of every past, current, next and ahead piece before Reset drops the
	/// references, then pools them after a one second delay; pathScript must be set when this is
	/// called.
	/// </summary>
	public void deleteAllRoads()
	{
		roadToDelete = new List<GameObject>();
		foreach(Path path in pastPaths){
			roadToDelete.Add(path.transform.parent.gameObject);
		}
		
		roadToDelete.Add(this.pathScript.transform.parent.gameObject);
		
		if(nextPathScript!=null){
			roadToDelete.Add(nextPathScript.transform.parent.gameObject);
		}
		
		if(pathAhead != null){
			roadToDelete.Add(pathAhead.transform.parent.gameObject);	
		}
		
		Reset(true);
		StartCoroutine(deleteAllRoadsWithDelay());
	}
	
	private IEnumerator deleteAllRoadsWithDelay()
	{
		yield return new WaitForSeconds(1.0f);
		foreach(GameObject road in roadToDelete){
			ObjectPool.DefaultObjectPool.returnObjectToPool(road);
		}
		roadToDelete.Clear();
	}
	
	private IList<GameObject> roadToDelete;
	
	/// <summary>
	/// Clears any queued piece and takes the new piece's width factor; index and segment timing are
	/// left unchanged.
	/// </summary>
	public void setPath(Path newPath) {
		this.pathScript = newPath;
		nextPathScript = null;
		currentRoadWidthFactor = newPath.roadWidthFactor;
	}
	
	/// <summary>
	/// Looks up the sibling components used later and resets all following state; speedBackup
	/// records the speed set before play.
	/// </summary>
	private void Awake() {
		
		GameObject startGO =  transform.parent.GetChild(0).gameObject;
		
		currentRoadWidthFactor = 1.0f;
		roadManager = GetComponent<RoadManager>();
		
		
		followCamera = GetComponent<FollowCamera>();
		turningCamera = GetComponent<TurningCamera>();
		Reset();
		
		speedBackup = speed;
	}
	
	private bool justSplitted;
	private RoadManager roadManager;
	public FollowCamera followCamera;
	private TurningCamera turningCamera;
	
	/// <summary>
	/// Shifts the parent sideways by the player's local x and zeroes that x, so the player keeps
	/// its world position while the follower runs along the split piece's line. A left/right tween
	/// still running is completed and the camera offset is reset to 0; otherwise the camera offset
	/// is reduced by the same x. justSplitted makes RemovePastPaths free the left split piece once
	/// a normal piece is reached.
	/// </summary>
	public void switchParentPositionToSide()
	{
		justSplitted = true;
		Vector3 cameraPosition = Camera.main.transform.position;
		
		
		Player player = Player.sharedPlayer();
		
		if(player.leftRightDuration!=-1){
			player.completeLeftRightMovement();
			player.completeCamLeftRightMovement();
			
			//停止相机先左转右
			player.CameraPositionX = 0;
			
			player.isAutoTurning = false;
			Debug.LogError("still tweening");
			
		}else{
			//让touch的值放在right road里面
			player.CameraPositionX += -player.transform.localPosition.x;
		}
		
		this.transform.parent.position += player.transform.localPosition.x*this.transform.parent.right;
		player.transform.localPosition = new Vector3(0,player.transform.localPosition.y,player.transform.localPosition.z);
	}
	
	
	public float getZProportionByPosition(Vector3 position)
	{
		
		int index = 0;
		float distance = 999999999f;
		for(var i=0;i<pathScript.GetPathLength()-1;i++)
		{
			float d = Vector3.Distance(pathScript.GetPathElement(i),position);
			if(d<distance)
			{
				d=distance;
				index=i;
			}
		}
		
		
		RoadFollowerStatus status = new RoadFollowerStatus();
		if(index==0||Vector3.Distance(pathScript.GetPathElement(this.index-1),position)>Vector3.Distance(pathScript.GetPathElement(this.index+1),position))
		{
			status.singleProportion = Vector3.Distance(pathScript.GetPathElement(this.index),position)/Vector3.Distance(pathScript.GetPathElement(this.index+1),pathScript.GetPathElement(this.index));
			status.index = index+1;
		}
		
		return 0f;
	}
	
	
	
	/// <summary>
	/// Inverse of setCurrentProportion: with 5 waypoints, index 3 and fraction duration/time 0.4
	/// give (3 + 0.4 - 1) / 4 = 0.6. Returns -1 with no piece or when reversed.
	/// </summary>
	public float getCurrentProportion() {
		if(pathScript==null){
			return -1;
		}
		if(reverse){
			Debug.Log ("!!!!!!!!!!!!!!!Should Not Be Here!!!!!!!!!!!!)");
			return -1;	
		}
		return (float) ((index + duration/time - 1) / (pathScript.GetPathLength() - 1));
	}
	
	
	/// <summary>
	/// With 5 waypoints, 0.6 gives 2.4, so index 3 after the increment and fraction 0.4; 1 gives
	/// index 4 with fraction 1. StartNextSection zeroes duration, so duration is set afterwards to
	/// time times the fraction. Also ends sleep-walking.
	/// </summary>
	public void setCurrentProportion(float zProportion) {
		
		sleepWalking = false;
		
		index = Mathf.FloorToInt(zProportion * (pathScript.GetPathLength() - 1));
		float lerpTime;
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
		
		StartNextSection();
		
		duration = time * lerpTime;
	}
	
	/// <summary>
	/// Same centre-line point and side offset that UpdatePosition produces, but the offset uses the
	/// parent's current right vector.
	/// </summary>
	public Vector3 getCurrentWaypointPosition()
	{
		float lerpTime = (float)(duration/time);
		Vector3 position = Vector3.Lerp(pathScript.GetPathElement(index-1),pathScript.GetPathElement(index),lerpTime);
		position += RoadFollower.roadWidth/currentRoadWidthFactor*-transform.parent.right*(reverse?-1:1);
		return position;
	}
	
	/// <summary>
	/// Stateless proportion-to-pose mapping for any path, with the same index split as
	/// setCurrentProportion. Here the side offset is the full roadWidth along the path parent's
	/// right vector, with no width factor and the opposite sign from UpdatePosition.
	/// </summary>
	public static PositionAndRotation getPositionByProportion(Path path,float proportion)
	{
		PositionAndRotation result = new PositionAndRotation();
		
		int _index = Mathf.FloorToInt(proportion * (path.GetPathLength() - 1));
		float lerpTime;
		if(_index == path.GetPathLength()-1)
		{
			//it is the last one
			_index--;
			lerpTime = 1;
		}
		else
		{
			lerpTime = proportion * (path.GetPathLength() - 1) - _index;
		}
		_index++;
		
		Vector3 position = Vector3.Lerp(path.GetPathElement(_index-1),path.GetPathElement(_index),lerpTime);
		position += RoadFollower.roadWidth*path.transform.parent.right;
		
		result.position = position;
		
		Quaternion rotation;
		
		// Inside the path the orientation blends from the current segment's direction to the next
		// one's, each using the normal at 2*index-1 as up; the last segment has no next one and
		// uses its own direction.
		if (_index < path.GetPathLength() - 1) {
			rotation =  Quaternion.Lerp(
				Quaternion.LookRotation(path.GetPathElement(_index) - path.GetPathElement(_index - 1),
				                        path.GetNormalElement(_index * 2 - 1)),
				Quaternion.LookRotation(path.GetPathElement(_index + 1) - path.GetPathElement(_index),
				                        path.GetNormalElement((_index+1) * 2 - 1)), 
				lerpTime);
		} else {
			rotation = 
				Quaternion.LookRotation(path.GetPathElement(_index) - path.GetPathElement(_index - 1),
				                        path.GetNormalElement(_index * 2 - 1));
		}
		
		result.rotation = rotation;
		
		
		return result;
	}
	

	
	/// <summary>
	/// Advances one frame. While sleep-walking it only moves along the parent's forward vector.
	/// Otherwise it adds the frame time to duration, steps over as many segments and pieces as that
	/// covers, places and orients the parent, applies the side offset and any pending height or
	/// side changes, and frees pieces left behind.
	/// </summary>
	public void UpdatePosition() {
		
		if(sleepWalking){
			transform.parent.transform.position += transform.parent.transform.forward*speed*Player.dt;
			return;
		}
		
		if(reverse)
		{
			// A reversed follower whose piece has already gone back to the pool, with its road
			// object inactive, stops following and sleep-walks.
			if(this.pathScript!=null){
				if(this.pathScript.transform.parent.gameObject.activeSelf==false){
					
					sleepWalking = true;
					Debug.LogError("path is already recycled for reversed follower");
					return;
				}
			}	
		}
		
		if (index != -1) {
			// After the first move, nothing advances while the player is not alive, paused or
			// stopped.
			if (!initialUpdate && (!Player.sharedPlayer().alive || Player.sharedPlayer().isPause || Player.sharedPlayer().isStop)) {
				return;
			}
			if (initialUpdate) {
				initialUpdate = false;
			}
			
			
			float dt = Player.dt;
			
			// Fixed-step mode uses the same constant step as the CreateSkipCoin simulation.
			if(Player.sharedPlayer().isFixedDt()){
				dt = 0.022222223f;
			}
			
			duration += dt;
			
			float lerpTime = (float)(duration/time);
			bool enterNewPath = false;
			// A long frame can cover several segments. Each pass moves one waypoint, carries the
			// overshoot into the next segment and recomputes the fraction; with segments of time
			// 0.5 and duration 1.2, two passes leave 0.2 on the third segment.
			while (lerpTime >= 1) {
				
				double leftOverDuration = duration - time;
				
				if (!reverse) {
					index++;
				} else {
					index--;	
				}
				
				// Reached past the last waypoint going forward, or index 0 going backward.
				if ((!reverse && index >= pathScript.GetPathLength()) || (reverse && index == 0)) {
					
					// Finished pieces other than the sea start piece go to pastPaths. Leaving one
					// of the two start pieces pools the other at once and clears both static
					// references.
					if(!reverse && !pathScript.transform.parent.gameObject.name.Equals("road-sea-start")){
						pastPaths.AddLast (pathScript);
						if(pathScript == RoadCretor.leftStartSection){
							ObjectPool.DefaultObjectPool.returnObjectToPool(RoadCretor.rightStartSection.transform.parent.gameObject);
							RoadCretor.leftStartSection = null;
							RoadCretor.rightStartSection = null;
						}else if(pathScript == RoadCretor.rightStartSection){
							ObjectPool.DefaultObjectPool.returnObjectToPool(RoadCretor.leftStartSection.transform.parent.gameObject);
							RoadCretor.leftStartSection = null;
							RoadCretor.rightStartSection = null;
						}
					}
					
					// Leaving a split piece ends the turn and announces it.
					if(turningProgress != -1){
						turningProgress = -1;
						
						NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_FINISH_ON_TURNING_PATH);
					}
					
					pathScript = nextPathScript;
					nextPathScript = null;
					
					enterNewPath = true;
					
					// A reversed follower with nothing queued returns to index -1 and stops.
					if(reverse && pathScript==null){
						index = -1;
						return;
					}
					
					// Nothing was queued by a trigger. If pathAhead is a split piece, its
					// RoadTrigger is passed through OnTriggerEnter to queue it; if still nothing
					// is available, the follower sleep-walks straight ahead.
					if(pathScript==null){
						
						
						
						if(this.pathAhead.isLeft || this.pathAhead.isRight)
						{
							Debug.LogError ("road split force switch!!!");
							OnTriggerEnter(pathAhead.transform.parent.FindChild("RoadTrigger").GetComponent<BoxCollider>());
							pathScript = nextPathScript;
							nextPathScript = null;
						}
						if(pathScript==null){
							sleepWalking = true;
							return;
						}
					}
					
					// Going forward, the new piece starts at index 1, its first segment. Entering
					// a split piece recentres the player onto it, locks left/right control, starts
					// turningProgress at 0 and rearms the camera sway flags; other pieces set the
					// lock from their own freezeLeftRight.
					if (!reverse) {
						index = 1;
						if(pathScript.isLeft || pathScript.isRight)
						{
							switchParentPositionToSide();
							
							Player.sharedPlayer().setFreezeLeftRight(true);
							Player.sharedPlayer().leftRightStatus = LeftRightStatus.MIDDLE;
							
							turningProgress = 0;
							NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_START_ON_TURNING_PATH);
							
							
							turningCamera.hasSwayedCamera = false;
							turningCamera.hasEndSwayCamera  =false;
							
						}else{
							Player.sharedPlayer().setFreezeLeftRight(pathScript.freezeLeftRight);
						}
						
						
						
					} else {
						
						
						// Going backward, the new piece starts at its last segment, unless its
						// road has already been pooled.
						if(this.pathScript.transform.parent.gameObject.activeSelf==false){
							Debug.LogError("next path of reversed follower is already recycled!");
							sleepWalking = true;
							return;
						}
						
						index = pathScript.GetPathLength() - 1;
					}
					// Each piece carries its own width factor for the side offset.
					currentRoadWidthFactor = pathScript.roadWidthFactor;
				}
				
				// StartNextSection zeroes duration, so the leftover is restored after it.
				StartNextSection();
				
				duration = leftOverDuration;
				lerpTime = (float)(duration / time);
			}
			
			
			// turningProgress is the share of the piece's waypoints passed. The left-turn sway
			// starts after 0.28 and the sway ends after 0.6, each held back by the turning
			// camera's flags that were cleared on entering the split piece.
			if(turningProgress!=-1)
			{
				turningProgress = (index+lerpTime)*1.0f/pathScript.GetPathLength();
				if(turningProgress>0.28f && !turningCamera.hasSwayedCamera){
					
					if(pathScript.isLeft){
						turningCamera.StartTurnCamera(-10,-3.0f,-2.5f,1.5f);
					}
				}else if(turningProgress>0.6f && !turningCamera.hasEndSwayCamera){
					turningCamera.EndTurnCamera(1.5f);
					
				}
			}
			
			
			Quaternion rotation;
			if (!reverse) {
				transform.parent.transform.position = Vector3.Lerp(
					pathScript.GetPathElement(index - 1),
					pathScript.GetPathElement(index),
					lerpTime);
				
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
			} else {
				// Reversed, the segment runs from waypoint index back to index-1 and faces towards
				// lower indices, blending into the segment before it while index is above 1.
				transform.parent.transform.position = Vector3.Lerp(
					pathScript.GetPathElement(index),
					pathScript.GetPathElement(index - 1),
					lerpTime);
				
				if (index > 1) {
					rotation =  Quaternion.Lerp(
						Quaternion.LookRotation(pathScript.GetPathElement(index - 1) - pathScript.GetPathElement(index),
						                        pathScript.GetNormalElement(index * 2 - 1)),
						Quaternion.LookRotation(pathScript.GetPathElement(index -2) - pathScript.GetPathElement(index - 1),
						                        pathScript.GetNormalElement((index-1) * 2 - 1)), 
						lerpTime);
				} else {
					rotation = 
						Quaternion.LookRotation(pathScript.GetPathElement(index - 1) - pathScript.GetPathElement(index),
						                        pathScript.GetNormalElement(index * 2 - 1));
					
				}
			}
			transform.parent.rotation = rotation;

			var originalParentPosition = transform.parent.position;
			// Scaled by the piece's width factor and mirrored when reversed; roadWidth 3.5 with
			// factor 2 shifts 1.75 units against the parent's right vector.
			transform.parent.position += RoadFollower.roadWidth/currentRoadWidthFactor*-transform.parent.right*(reverse?-1:1);
			
			// A new piece with positive height asks for a height-up adjustment and a negative one
			// for height-down; zero asks for neither.
			if(enterNewPath){
				if(pathScript.height > 0)
				{
					adjustHeightUp = true;
				}else if(pathScript.height < 0){
					adjustHeightDown = true;
				}
			}
			
			if(adjustHeightUp)
			{
				adjustHeightUp = false;
				Player.sharedPlayer().AdjustHeightUp();
			}
			
			if(adjustHeightDown)
			{
				adjustHeightDown = false;
				Player.sharedPlayer().AdjustHeightDown();
			}
			
			// One-shot side requests, cleared as they are handled; moving to the right also tweens
			// the camera offset towards WIDTH_RIGHT scaled by cameraLeftRightRatio.
			if(needPutPlayerOnRight)
			{
				needPutPlayerOnRight = false;
				Player.sharedPlayer().putOnRight();
				HOTween.To(Player.sharedPlayer(),
				           Player.sharedPlayer().leftRightSpeed, 
				           "CameraPositionX", 
				           Player.WIDTH_RIGHT*Player.sharedPlayer().cameraLeftRightRatio,
				           false, EaseType.EaseOutQuint,Player.sharedPlayer().cameraLeftRightDelay);
				Player.sharedPlayer().CameraPositionX += Player.WIDTH_RIGHT;	
			}
			
			if(needPutPlayerOnLeft)
			{
				needPutPlayerOnLeft = false;
				Player.sharedPlayer().putOnLeft();
				Player.sharedPlayer().CameraPositionX += Player.WIDTH_LEFT;
			}
			
		} 
		
		// Also reached when index is -1; the early returns above skip it.
		RemovePastPaths(false);
	}
	
	/// <summary>
	/// Frees pieces from the front of pastPaths while their last waypoint is more than 10 units
	/// from the player, or always with forceDelete, stopping at the first one still near. A freed
	/// split piece posts a removal notification, and its position leaves the trigger set so the
	/// spot can be taken again when the pooled road is reused.
	/// </summary>
	public void RemovePastPaths(bool forceDelete) {
		if (pastPaths.Count > 0) {
			Path pastPath;
			pastPath = pastPaths.First.Value;
			Vector3 lastPathPos;
			
			while(true)
			{
				lastPathPos = pastPath.GetPathElement(pastPath.GetPathLength()-1);
				
				if (forceDelete || Vector3.Distance(lastPathPos, Player.sharedPlayer().transform.position) > 10) {
					
					
					
					if(pastPath.transform.parent.name.Equals("road-split"))
					{
						NotificationCenter.DefaultCenter.PostNotification(this,
						                                                  NotificationConstant.INGAME_ON_REMOVE_ROAD_SPLIT_LEFT
						                                                  );
					}else if(pastPath.transform.parent.name.Equals("road-split-right")){
						
						NotificationCenter.DefaultCenter.PostNotification(this,
						                                                  NotificationConstant.INGAME_ON_REMOVE_ROAD_SPLIT_RIGHT
						                                                  );
					}
					
					pathRoadTriggerSet.Remove(pastPath.transform.position);
					ObjectPool.DefaultObjectPool.returnObjectToPool(pastPath.transform.parent.gameObject);
					pastPaths.Remove(pastPath);
					if(pastPaths.Count == 0)
					{
						break;
					}else{
						pastPath = pastPaths.First.Value;
					}
					
				}else{
					break;
				}
			}
			
			// Once the follower is on a non-split piece after a split, the road manager's left
			// split piece is freed half a second later.
			if (justSplitted && !pathScript.isRight && !pathScript.isLeft) {
				justSplitted = false;
				StartCoroutine(deleteSplitLeft());
			}
		}
	}
	
	private IEnumerator deleteSplitLeft()
	{
		yield return new WaitForSeconds(.5f);
		pathRoadTriggerSet.Remove(roadManager.splitLeft.transform.position);
		
		ObjectPool.DefaultObjectPool.returnObjectToPool(roadManager.splitLeft.transform.parent.gameObject);
		roadManager.splitLeft = null;
	}
	
	/// <summary>
	/// Linear scan with a 1 unit tolerance; entries leave the set in RemovePastPaths and
	/// deleteSplitLeft.
	/// </summary>
	private bool CheckPathTriggerSet(Vector3 pathToConsiderPos)
	{		
		foreach(Vector3 p in pathRoadTriggerSet){
			if(Vector3.Distance(p,pathToConsiderPos)<1){
				return true;
			}
		}
		return false;
	}
	

	
	/// <summary>
	/// Handles three cases by object names. A follower whose parent is named Momo takes the piece
	/// under a RoadTrigger once and has the road manager generate the roads after it. It either
	/// starts on the piece when index is -1 or queues it as nextPathScript while keeping the
	/// current one. A reversed follower hitting RoadTriggerEnd, or any other forward follower
	/// hitting RoadTrigger, starts or queues the piece the same way, without the trigger set or
	/// road generation.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "RoadTrigger" && transform.parent.name == "Momo") {
			
			// The first Path among the trigger's parent's children is the piece being entered.
			Path nextPathScript = (other.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path>())[0];
			
			if(CheckPathTriggerSet(nextPathScript.transform.position))
			{
				return;
			}
			
			pathRoadTriggerSet.Add (nextPathScript.transform.position);
			
			lastPath = pathScript;
			pathScript = nextPathScript;
			roadManager.GenerateNextRoads(nextPathScript);
			if (index == -1) {
				currentRoadWidthFactor = pathScript.roadWidthFactor;
				index = 1;
				StartNextSection();
				
				// A follower whose own name starts with RoadFollowerTrigger is placed at the
				// middle of its first piece.
				if(this.name.StartsWith("RoadFollowerTrigger")){
					setCurrentProportion(0.5f);	
				}
				
			} else {
				
				this.nextPathScript = pathScript;
				
				pathScript = lastPath;
				
			}
			
		}else if(other.gameObject.name == "RoadTriggerEnd" && reverse){
			
			Debug.LogError("enter trigger end "+transform.parent.name+" "+(this.transform.position));
			
			Path lastPath = pathScript;
			pathScript = (other.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path>())[0];
			if (index == -1) {
				Debug.Log ("set index");
				// The cast truncates: with 5 waypoints, proportion 0.6 gives 0.6*4 = 2.4, so index
				// 2.
				index = (int)(proportion*(pathScript.GetPathLength() -1));
				StartNextSection();
				
			} else {
				
				this.nextPathScript = pathScript;
				
				pathScript = lastPath;
				
			}
		}else if (!reverse && other.gameObject.name == "RoadTrigger" && transform.parent.name != "Momo") {
			
			Path lastPath = pathScript;
			pathScript = (other.gameObject.transform.parent.gameObject.GetComponentsInChildren<Path>())[0];
			if (index == -1) {
				
				index = 1;
				StartNextSection();
				
			} else {
				
				this.nextPathScript = pathScript;
				
				pathScript = lastPath;
				
			}
		}
	}
	
	
	private float getScaledSpeed() {
		return speed;
	}
	
	/// <summary>
	/// Times the segment ending at index: its length divided by speed, so 7 units at speed 14 gives
	/// 0.5. Zero or negative speed gives time 1000, so the fraction grows very slowly. duration
	/// restarts at 0, so callers that carry over a leftover set it afterwards.
	/// </summary>
	public void StartNextSection() {
		duration = 0;
		
		if(pathScript == null){
			Debug.Log("pathscript is null");
		}
		
		float pathSingleSectionLength = Vector3.Distance(
			pathScript.GetPathElement(index-1),
			pathScript.GetPathElement(index));
		
		if (getScaledSpeed() > 0) {
			time = pathSingleSectionLength / getScaledSpeed();
			
		} else {
			time = 1000;
		}
	}
	

	private Path simulateNextPathScript;
	private Vector3 simulateDirection;
	private Vector3[] simulateWaypoints;
	private Vector3[] simulateNormals;
	private double simulateDuration;
	private double simulateTime;
	private int simulateIndex;
	private Path simulatePathScript;
	private Path savePathScript;
	private int saveIndex;
	private bool needPutPlayerOnLeft;
	private bool needPutPlayerOnRight;
	/// <summary>
	/// Counterpart of StartNextSection that works only on the simulate fields, leaving the live
	/// timing untouched.
	/// </summary>
	private void SimulateStartNextSection() {
		simulateDuration = 0;
		
		
		if(cachedPathSingleSectionLength==-1)
		{
			cachedPathSingleSectionLength = Vector3.Distance(
				simulatePathScript.GetPathElement(simulateIndex-1),
				simulatePathScript.GetPathElement(simulateIndex));	
		}
		

		simulateTime = cachedPathSingleSectionLength / getScaledSpeed();
	}

	/// <summary>
	/// Steps a jump arc ahead with a fixed step. A coin is placed every 10 units while airborne,
	/// and one more where each arc lands. After sectionCount landings it returns the position so
	/// the next call can continue from it. It returns null after 1000 steps, or past the end of
	/// pathAhead.
	/// </summary>
	public CoinSkipGenerationResult CreateSkipCoin(CoinSkipGenerationResult lastResult,int sectionCount,int[] flyPath,int skipIndex)
	{
		CoinSkipGenerationResult skipResult = new CoinSkipGenerationResult();
		
		int section = 0;
		
		float dis = 10f;
		float distance = 0f;
		
		// Resumes from a previous result's path, index, duration and time; index -1 is treated as
		// the first segment.
		simulateDuration = lastResult.duration;
		Debug.Log("start sim duration "+simulateDuration);
		simulateTime = lastResult.time;
		simulatePathScript = lastResult.path;
		float simulateLerpTime;
		Player player = Player.sharedPlayer();
		
		Vector3 v;
		// Height starts at sea level and vertical speed at flyPath[skipIndex]. Each step adds
		// gravity to the speed and the speed to the height, so with negative gravity the arc rises
		// and then falls. flyPath needs entries from skipIndex through skipIndex+sectionCount-1.
		float yHeight = Player.seaHeight;
		
		simulateIndex = lastResult.index;
		
		if(simulateIndex == -1)
		{
			simulateIndex = 1;
		}

		
		int jumpSafeCount = 0;
		
		
		float deltaFlyUp = flyPath[skipIndex];
		float gravity = player.gravity;
		
		
		while (true) {
			
			
			jumpSafeCount++;
			if(jumpSafeCount>=1000){
				
				Debug.LogError("Error !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				return null;
			}
			
			
			// Fixed simulation step, the same constant UpdatePosition uses in fixed-step mode.
			simulateDuration += 0.022222222760319710;
			
			simulateLerpTime = (float) (simulateDuration / simulateTime);
			// Same segment stepping as the live loop in UpdatePosition, applied to the simulate
			// fields.
			while (simulateLerpTime >= 1) {
				double leftOverDuration = simulateDuration - simulateTime;
				
				simulateIndex++;
				if (simulateIndex >= simulatePathScript.GetPathLength()) {
					// Past the end of the current piece the simulation continues on pathAhead. No
					// piece beyond pathAhead is known yet, so past its end the simulation gives up.
					if(pathAhead == null || simulatePathScript == pathAhead){
						return null;
					}
					simulatePathScript = pathAhead;
					simulateIndex = 1;
				} else {
					
				}
				SimulateStartNextSection ();
				
				simulateDuration = leftOverDuration;
				simulateLerpTime = (float) (simulateDuration / simulateTime);
			}
			
			
			deltaFlyUp += gravity*0.022222223f;
			yHeight += deltaFlyUp*0.022222223f;
			
			// The point on the road is the centre-line lerp, moved sideways by roadWidth along w,
			// the unit cross of the blended tangent t and normal n, and lifted by yHeight along n.
			v = Vector3.Lerp(
				simulatePathScript.GetPathElement(simulateIndex-1),
				simulatePathScript.GetPathElement(simulateIndex),
				simulateLerpTime);
			
			Vector3 t,n;
			if(simulateIndex < simulatePathScript.GetPathLength()-1)
			{
				n = Vector3.Lerp( 
					simulatePathScript.GetNormalElement(simulateIndex*2-1),
					simulatePathScript.GetNormalElement((simulateIndex+1)*2-1), 
					simulateLerpTime );
				
				
				t = Vector3.Lerp(
					simulatePathScript.GetPathElement(simulateIndex)-simulatePathScript.GetPathElement(simulateIndex-1), 
					simulatePathScript.GetPathElement(simulateIndex+1)-simulatePathScript.GetPathElement(simulateIndex),
					simulateLerpTime);
			}else{
				n = simulatePathScript.GetNormalElement(simulateIndex*2-1);
				
				t = simulatePathScript.GetPathElement(simulateIndex)-simulatePathScript.GetPathElement(simulateIndex-1);
			}
			
			
			Vector3 w = Vector3.Cross(t, n).normalized;
			Vector3 tWithSign = -w;
			
			v += w*RoadFollower.roadWidth;
			v += n*yHeight;
			
			// An arc lands once it is falling and less than one unit above sea height. A coin goes
			// at the current point and the distance counter restarts. The next arc then starts
			// from flyPath, or after sectionCount landings the simulation state is returned.
			if(yHeight < Player.seaHeight+1 && deltaFlyUp < 0){
				
				v = Vector3.Lerp(
					simulatePathScript.GetPathElement(simulateIndex-1),
					simulatePathScript.GetPathElement(simulateIndex),
					simulateLerpTime);
				
				if(simulateIndex < simulatePathScript.GetPathLength()-1)
				{
					n = Vector3.Lerp( 
						simulatePathScript.GetNormalElement(simulateIndex*2-1),
						simulatePathScript.GetNormalElement((simulateIndex+1)*2-1), 
						simulateLerpTime );
					
					
					t = Vector3.Lerp(
						simulatePathScript.GetPathElement(simulateIndex)-simulatePathScript.GetPathElement(simulateIndex-1), 
						simulatePathScript.GetPathElement(simulateIndex+1)-simulatePathScript.GetPathElement(simulateIndex),
						simulateLerpTime);
				}else{
					n = simulatePathScript.GetNormalElement(simulateIndex*2-1);
					
					t = simulatePathScript.GetPathElement(simulateIndex)-simulatePathScript.GetPathElement(simulateIndex-1);
				}
				
				
				w = Vector3.Cross(t, n).normalized;
				tWithSign = -w;
				
				v += w*RoadFollower.roadWidth;
				v += n*yHeight;
				
				distance = 0f;
				
				GameObject coinGo;
				
				coinGo = ObjectPool.DefaultObjectPool.GetObjectFromPool ("Coin", null, null);
				coinGo.transform.position = v;
				coinGo.GetComponent<Coin>().isAutogenerated = true;
				
				section++;
				skipIndex++;
				if(section < sectionCount){

					deltaFlyUp = flyPath[skipIndex];
					gravity = player.gravity;
					
				}else{
					
					skipResult.path = simulatePathScript;
					skipResult.index = simulateIndex;
					skipResult.duration = simulateDuration;
					skipResult.time = simulateTime;
					
					return skipResult;
				}
				
			}else{
				
				
				
				// Road distance covered while airborne: at speed 15 each step adds about 0.33, so
				// with dis 10 a coin is placed about every 30 steps.
				distance += getScaledSpeed()*0.022222223f;
				
				if(distance >= dis){
					v = Vector3.Lerp(
						simulatePathScript.GetPathElement(simulateIndex-1),
						simulatePathScript.GetPathElement(simulateIndex),
						simulateLerpTime);
					if(simulateIndex < simulatePathScript.GetPathLength()-1)
					{
						n = Vector3.Lerp( 
							simulatePathScript.GetNormalElement(simulateIndex*2-1),
							simulatePathScript.GetNormalElement((simulateIndex+1)*2-1), 
							simulateLerpTime );
						
						
						t = Vector3.Lerp(
							simulatePathScript.GetPathElement(simulateIndex)-simulatePathScript.GetPathElement(simulateIndex-1), 
							simulatePathScript.GetPathElement(simulateIndex+1)-simulatePathScript.GetPathElement(simulateIndex),
							simulateLerpTime);
					}else{
						n = simulatePathScript.GetNormalElement(simulateIndex*2-1);
						
						t = simulatePathScript.GetPathElement(simulateIndex)-simulatePathScript.GetPathElement(simulateIndex-1);
					}
					
					
					w = Vector3.Cross(t, n).normalized;
					tWithSign = -w;
					
					v += w*RoadFollower.roadWidth;
					v += n*yHeight;
					
					GameObject coinGo;
					
					coinGo = ObjectPool.DefaultObjectPool.GetObjectFromPool ("Coin", null, null);
					coinGo.transform.position = v;
					coinGo.GetComponent<Coin>().isAutogenerated = true;
					distance = 0f;
					
				}
				
			}
		}
	}
}

/// <summary>
/// Holder for a segment index with a proportion inside that segment and one over the whole path.
/// </summary>
public class RoadFollowerStatus
{
	public int index;
	
	public float singleProportion;
	
	public float globalProportion;
	
	
}


/// <summary>
/// Pose returned by getPositionByProportion.
/// </summary>
public class PositionAndRotation
{
	public Vector3 position;
	
	public Quaternion rotation;
}
