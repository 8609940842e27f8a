/*
 * Keeps childIndices as the child indices sorted by ascending world z. It rebuilds the array on
 * every LateUpdate in edit mode only, using itself as the IComparer, and ObstacleManager reads the
 * array as placement order.
 */
using UnityEngine;

using System;
using System.Collections;


[ExecuteInEditMode]
public class ObstacleSorter : MonoBehaviour, IComparer
{
	public int[] childIndices;

	/// <summary>
	/// Both arguments are boxed child indices.
	/// </summary>
	public int Compare(object x, object y)
	{
		int ix = (int) x;
		int iy = (int) y;

		Vector3 pos = transform.GetChild(ix).position;
		return pos.z.CompareTo(transform.GetChild(iy).position.z);
	}

	void Awake()
	{
		
	}

	private void Sort()
	{
		childIndices = new int[transform.childCount];
		for (int i = 0; i < childIndices.Length; ++i)
		{
			childIndices[i] = i;
		}
		Array.Sort(childIndices, this);
	}

	void LateUpdate()
	{
		if (!Application.isPlaying)
		{
			Sort();
		}
	}
}
