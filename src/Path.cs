using UnityEngine;

/// <summary>
/// The line a RoadFollower runs along on one road piece. vertices holds, in this object's space,
/// two points per cross-section: the waypoint, then the point across the road from it (the
/// waypoint line is the right edge; the road's other edge lies roadWidth*2/roadWidthFactor to its
/// left). CorrectPath turns them into world waypoints and normals, two normals per section: at
/// its start and at its end, so waypoint i's normal is GetNormalElement(i*2-1).
/// </summary>
public class Path : MonoBehaviour
{
	public Vector3[] vertices;

	/// <summary>
	/// Height step of the piece in road levels: above 0 it starts higher than the road before,
	/// below 0 lower.
	/// </summary>
	public float height;

	public bool isLeft;
	public bool isRight;
	public bool freezeLeftRight;
	public float roadWidthFactor = 1;

	private Vector3[] waypoints;
	private Vector3[] normals;
	private float length;

	/// <summary>
	/// Length of the waypoint line, in world units.
	/// </summary>
	public float roadLength
	{
		get
		{
			Waypoints();
			return length;
		}
	}

	/// <summary>
	/// Recomputes the world waypoints and normals from the current placement.
	/// </summary>
	public void CorrectPath()
	{
		int count = vertices.Length / 2;
		waypoints = new Vector3[count];
		Vector3[] across = new Vector3[count];
		for (int i = 0; i < count; i++)
		{
			waypoints[i] = transform.TransformPoint(vertices[i * 2]);
			across[i] = transform.TransformPoint(vertices[i * 2 + 1]) - waypoints[i];
		}
		normals = new Vector3[(count - 1) * 2];
		length = 0;
		for (int i = 0; i < count - 1; i++)
		{
			Vector3 forward = waypoints[i + 1] - waypoints[i];
			normals[i * 2] = Vector3.Cross(across[i], forward).normalized;
			normals[i * 2 + 1] = Vector3.Cross(across[i + 1], forward).normalized;
			length += forward.magnitude;
		}
	}

	public int GetPathLength()
	{
		return Waypoints().Length;
	}

	public Vector3 GetPathElement(int index)
	{
		return Waypoints()[index];
	}

	public Vector3 GetNormalElement(int index)
	{
		Waypoints();
		return normals[index];
	}

	private Vector3[] Waypoints()
	{
		if (waypoints == null)
		{
			CorrectPath();
		}
		return waypoints;
	}
}
