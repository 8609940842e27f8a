/*
 * Stores the path, proportion and local position an object was spawned at. If a RoadFollower
 * exists among its children, it is reset, enabled per activeAtStart and placed at that proportion,
 * and the first child is snapped onto the path.
 */
using UnityEngine;

public class PathAwareObject : MonoBehaviour
{
	public Path getBornPath()
	{
		return path;
	}

	public float getBornZProportion()
	{
		return zProportion;
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public bool activeAtStart;

	public float zProportion;
	public Path path;

	public Vector3 bornLocalPosition;

	public virtual void setBornPosition(Path _path, float _zProportion, Vector3 _bornLocalPosition)
	{
		this.path = _path;
		this.zProportion = _zProportion;
		this.bornLocalPosition = _bornLocalPosition;
		RoadFollower follower = gameObject.GetComponentInChildren<RoadFollower>();
		if (follower != null)
		{
			follower.Reset(true);
			follower.enabled = activeAtStart;
			follower.setPath(path);
			follower.setCurrentProportion(zProportion);

			PositionAndRotation initialProportion = RoadFollower.getPositionByProportion(path, zProportion);
			GameObject target = transform.GetChild(0).gameObject;
			target.transform.position = initialProportion.position;
			target.transform.rotation = initialProportion.rotation;
			// Applied after the world rotation, so the 180° turn is about the child's own y axis.
			target.transform.localRotation *= Quaternion.Euler(0, 180, 0);
		}
	}
}
