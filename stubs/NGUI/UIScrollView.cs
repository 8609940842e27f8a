// Replacement for the NGUI plug-in (not in any registry): UIScrollView moves its panel's content while pressed and dragged, and can reset it to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted
	}

	public Movement movement = Movement.Horizontal;

	UIPanel mPanel;
	Vector3 mStartPosition;
	Vector2 mStartOffset;
	bool mPressed;
	bool mDragging;

	public bool isDragging { get { return mPressed && mDragging; } }

	void Awake()
	{
		mPanel = GetComponent<UIPanel>();
		mStartPosition = transform.localPosition;
		if (mPanel != null) mStartOffset = mPanel.clipOffset;
	}

	public void Press(bool pressed)
	{
		mPressed = pressed && enabled;
		mDragging = false;
	}

	public void Drag(Vector2 delta)
	{
		if (!mPressed || !enabled) return;
		if (movement == Movement.Horizontal) delta.y = 0f;
		else if (movement == Movement.Vertical) delta.x = 0f;
		mDragging = true;
		transform.localPosition += (Vector3)delta;
		if (mPanel != null) mPanel.clipOffset -= delta;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStartPosition;
		if (mPanel != null) mPanel.clipOffset = mStartOffset;
	}
}
