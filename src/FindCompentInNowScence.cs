using UnityEngine;

/// <summary>
/// Finds a component of the given type in the loaded scene.
/// </summary>
public class FindCompentInNowScence : MonoBehaviour {
	public T GetComponentPathInSence<T>() where T : Component {
		return (T)FindObjectOfType(typeof(T));
	}
}
