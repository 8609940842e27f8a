using UnityEngine;

/// <summary>
/// Base of pooled behaviours: the pool calls Reset each time it hands the object out.
/// </summary>
public class PoolObjectBehavior : MonoBehaviour {
	public virtual void Reset(Transform bornTransform, Transform localTransform) {
	}
}
