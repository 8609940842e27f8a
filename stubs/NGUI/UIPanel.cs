// Replacement for the NGUI plug-in (not in any registry): UIPanel with its clip region (centre, size, offset) and the world corners of that region.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
	public Vector2 clipCenter;
	public Vector2 clipSize;

	// Bottom-left, top-left, top-right, bottom-right.
	public Vector3[] worldCorners
	{
		get
		{
			Vector2 c = clipCenter + clipOffset;
			float x0 = c.x - clipSize.x * 0.5f, x1 = c.x + clipSize.x * 0.5f;
			float y0 = c.y - clipSize.y * 0.5f, y1 = c.y + clipSize.y * 0.5f;
			return new Vector3[]
			{
				transform.TransformPoint(new Vector3(x0, y0, 0f)),
				transform.TransformPoint(new Vector3(x0, y1, 0f)),
				transform.TransformPoint(new Vector3(x1, y1, 0f)),
				transform.TransformPoint(new Vector3(x1, y0, 0f))
			};
		}
	}
}
