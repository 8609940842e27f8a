using UnityEngine;

/// <summary>
/// Shared state for the swipe list. UIStage sets it up, and UIStageItemMove and PlayerSelectUI read
/// it.
/// </summary>
public class Globe {
	/// <summary>
	/// The list_count.
	/// </summary>
	public static int list_count;
	/// <summary>
	/// The list_current index.
	/// </summary>
	public static int list_currentIndex;
	/// <summary>
	/// The list_offset.
	/// </summary>
	public static float list_offset;
	/// <summary>
	/// The list_go_name.
	/// </summary>
	public static string list_go_name;
	/// <summary>
	/// The screen world width.
	/// </summary>
	public static float screenWorldWidth;
	/// <summary>
	/// The list panel  
	/// </summary>
	public static GameObject ListPanel;
}
