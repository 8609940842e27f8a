using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Registers its scroll view so buttons can tell a drag from a tap; GameStarter clears the list
/// when a round starts.
/// </summary>
public class ScrollViewContainer : MonoBehaviour {
	public static List<UIScrollView> scrollViews = new List<UIScrollView>();

	void Awake() {
		scrollViews.Add(GetComponent<UIScrollView>());
	}
}
