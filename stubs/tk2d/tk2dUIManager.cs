// Replacement for the 2D Toolkit plug-in (not in any registry): tk2dUIManager finds the tk2dUIItem whose BoxCollider is nearest along the UI camera's ray through a screen point.
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	static tk2dUIManager instance;

	public Camera uiCamera;

	public static tk2dUIManager Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<tk2dUIManager>();
			if (instance == null) instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			return instance;
		}
	}

	public tk2dUIItem RaycastForUIItem(Vector2 screenPos)
	{
		Camera cam = uiCamera != null ? uiCamera : Camera.main;
		if (cam == null) return null;
		Vector3 origin = cam.transform.position;
		Vector3 through = cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 1f));
		tk2dUIItem nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (tk2dUIItem item in FindObjectsOfType<tk2dUIItem>())
		{
			BoxCollider box = item.GetComponent<BoxCollider>();
			if (!item.enabled || box == null || !box.enabled) continue;
			Vector3 o = item.transform.InverseTransformPoint(origin);
			Vector3 d = item.transform.InverseTransformPoint(through) - o;
			float distance;
			if (HitBox(o, d, box.center - box.size * 0.5f, box.center + box.size * 0.5f, out distance) && distance < nearestDistance)
			{
				nearest = item;
				nearestDistance = distance;
			}
		}
		return nearest;
	}

	// Distance along the ray o + t*d (t >= 0) to where it enters the box [min, max], in ray lengths.
	static bool HitBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float enter)
	{
		enter = 0f;
		float exit = float.MaxValue;
		for (int i = 0; i < 3; i++)
		{
			if (Mathf.Abs(d[i]) < 1e-6f)
			{
				if (o[i] < min[i] || o[i] > max[i]) return false;
				continue;
			}
			float t0 = (min[i] - o[i]) / d[i];
			float t1 = (max[i] - o[i]) / d[i];
			if (t0 > t1)
			{
				float swap = t0;
				t0 = t1;
				t1 = swap;
			}
			enter = Mathf.Max(enter, t0);
			exit = Mathf.Min(exit, t1);
			if (enter > exit) return false;
		}
		return true;
	}
}
