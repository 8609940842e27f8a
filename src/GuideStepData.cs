using UnityEngine;

/// <summary>
/// One step of a tutorial: the coach dialogue (Conversation and IsCoachTalking run in parallel,
/// as do IsHideMode and hideData), the highlighted position and its text, an optional effect,
/// and for fly-mode steps the click hint to show.
/// </summary>
public class GuideStepData
{
	public bool IsCoachMod;
	public string[] Conversation;
	public bool[] IsCoachTalking;
	public bool[] IsHideMode;
	public Vector2[] hideData;

	public Vector3 stepPosition;
	public float stepDelay;
	public string stepDisc;
	public Vector3 stepDiscPositon;

	public string FXname;
	public Vector3 FXPosition;

	public bool isFlyMod;
	public int flyModClickType;
	public Vector3 flyModClickTypePosition;
	public bool hasArrow;
}
