using UnityEngine;

/// <summary>
/// How much of the icon shows, from 0 to 1; timers tween it down.
/// </summary>
public class IconCutOffBlendModifier : MonoBehaviour {
	public float alpha = 1f;
}
