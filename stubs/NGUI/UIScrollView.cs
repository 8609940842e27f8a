// Replacement for the NGUI plug-in (not in any registry): UIScrollView can reset its panel's content to where it started; with no touch here it is never dragged.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	UIPanel mPanel;
	Vector3 mStartPosition;
	Vector2 mStartOffset;

	public bool isDragging { get { return false; } }

	void Awake()
	{
		mPanel = GetComponent<UIPanel>();
		mStartPosition = transform.localPosition;
		if (mPanel != null) mStartOffset = mPanel.clipOffset;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStartPosition;
		if (mPanel != null) mPanel.clipOffset = mStartOffset;
	}
}
