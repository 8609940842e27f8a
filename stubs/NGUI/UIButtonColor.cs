// Replacement for the NGUI plug-in (not in any registry): UIButtonColor gives its target widget the colour of the button's state (normal or pressed).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Pressed
	}

	public GameObject tweenTarget;
	public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);

	protected bool mInitDone;
	protected Color mDefaultColor = Color.white;
	protected UIWidget mWidget;

	public virtual bool isEnabled
	{
		get { return enabled; }
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	// Nothing is drawn, so the colour is set at once whether or not the change is instant.
	public void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		if (mWidget == null) return;
		switch (state)
		{
			case State.Pressed: mWidget.color = pressed; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}

	protected virtual void OnDragOver()
	{
		if (!isEnabled) return;
		if (!mInitDone) OnInit();
		if (tweenTarget != null) SetState(State.Pressed, false);
	}

	protected virtual void OnDragOut()
	{
		if (!isEnabled) return;
		if (!mInitDone) OnInit();
		if (tweenTarget != null) SetState(State.Normal, false);
	}
}
