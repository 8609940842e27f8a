using UnityEngine;

/// <summary>
///     Button Color component allows to easily highlight widgets by tweening their color when the mouse hovers over
///     them.
/// </summary>
public class MyUIButtonColor : UIButtonColor
{
    /// <summary>
    /// Only reacts for the object the current touch pressed. Dragging back onto it restores the
    /// pressed look.
    /// </summary>
    protected override void OnDragOver()
    {
        if (isEnabled && UICamera.currentTouch.pressed == gameObject)
        {
            // Initialises on demand, because tweenTarget may not be set up before the first drag.
            if (!mInitDone) OnInit();
            if (tweenTarget != null)
            {
                SetState(State.Pressed, false);
            }
        }
    }

    protected override void OnDragOut()
    {
        if (isEnabled && UICamera.currentTouch.pressed == gameObject)
        {
            if (!mInitDone) OnInit();
            if (tweenTarget != null)
            {
                // Dragging off the pressed object shows the normal state while the touch
                // continues.
                SetState(State.Normal, false);
            }
        }
    }
}
