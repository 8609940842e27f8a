// Replacement for the NGUI plug-in (not in any registry): UIWrapContent keeps a pool of rows, itemSize apart down a vertical list, and moves rows that leave the panel's view by the pool's length, handing each to onInitializeItem.
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public OnInitializeItem onInitializeItem;

	UIPanel mPanel;

	protected virtual void Start()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			t.localPosition = new Vector3(t.localPosition.x, -i * itemSize, t.localPosition.z);
			UpdateItem(t, i);
		}
	}

	// Rows further than half the pool from the centre of the panel's view move one pool length towards it.
	public void WrapContent()
	{
		if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (mPanel == null) return;
		Vector3[] corners = mPanel.worldCorners;
		float center = (transform.InverseTransformPoint(corners[0]).y + transform.InverseTransformPoint(corners[2]).y) * 0.5f;
		float span = itemSize * transform.childCount;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			Vector3 pos = t.localPosition;
			float distance = pos.y - center;
			if (distance < -span * 0.5f) pos.y += span;
			else if (distance > span * 0.5f) pos.y -= span;
			else continue;
			t.localPosition = pos;
			UpdateItem(t, i);
		}
	}

	void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem != null)
			onInitializeItem(item.gameObject, index, Mathf.RoundToInt(item.localPosition.y / itemSize));
	}
}
