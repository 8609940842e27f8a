/*
 * Start subscribes to the left and right lane-change notifications. Each change builds a two-step
 * tween: first a roll to 20 degrees on z (negative for right), then back to zero.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Leans the runner's model into each lane change and back upright by the time the move ends.
/// </summary>
public class SwitchLaneAnimation : MonoBehaviour
{
    /// <summary>
    /// The lean sequence that is playing, if any; only one is kept.
    /// </summary>
    private Sequence lean;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
    }

    void OnSwitchLeft()
    {
        Lean(20f);
    }

    void OnSwitchRight()
    {
        Lean(-20f);
    }

    void Lean(float angle)
    {
        if (!enabled)
        {
            return;
        }
        // Killing the running lean first stops two sequences from fighting over localRotation when
        // lane changes come quickly.
        if (lean != null)
        {
            lean.Kill();
        }
        // Each step takes half of leftRightSpeed; for example, a speed of 0.3 gives two 0.15
        // steps.
        float half = Player.sharedPlayer().leftRightSpeed / 2;
        lean = new Sequence();
        lean.Append(HOTween.To(transform, half, new TweenParms().Prop("localRotation", new Vector3(0, 0, angle))));
        lean.Append(HOTween.To(transform, half, new TweenParms().Prop("localRotation", Vector3.zero)));
        lean.Play();
    }
}
