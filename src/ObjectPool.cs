using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Objects are pooled by prefab name: a pooled object keeps that name, and returnObjectToPool files
/// it under its name. An object is made from Resources.Load of the name when none is free; with no
/// such prefab GetObjectFromPool returns null. Handing an object out activates it and calls Reset of
/// its PoolObjectBehaviors with the transforms given.
/// </summary>
public class ObjectPool : MonoBehaviour {
	private static ObjectPool defaultObjectPool;
	private Dictionary<string, List<GameObject>> freeObjects = new Dictionary<string, List<GameObject>>();

	public static ObjectPool DefaultObjectPool {
		get {
			if (defaultObjectPool == null) {
				GameObject pool = new GameObject("ObjectPool");
				DontDestroyOnLoad(pool);
				defaultObjectPool = pool.AddComponent<ObjectPool>();
			}
			return defaultObjectPool;
		}
	}

	public GameObject GetObjectFromPool(string name) {
		return GetObjectFromPool(name, null, null);
	}

	public GameObject GetObjectFromPool(string name, Transform bornTransform, Transform localTransform) {
		GameObject obj = null;
		List<GameObject> free;
		if (freeObjects.TryGetValue(name, out free)) {
			free.RemoveAll(o => o == null);
			if (free.Count > 0) {
				obj = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
			}
		}
		if (obj == null) {
			GameObject prefab = Resources.Load(name) as GameObject;
			if (prefab == null) {
				return null;
			}
			obj = (GameObject)Instantiate(prefab);
			obj.name = name;
		}
		obj.SetActive(true);
		foreach (PoolObjectBehavior behavior in obj.GetComponents<PoolObjectBehavior>()) {
			behavior.Reset(bornTransform, localTransform);
		}
		return obj;
	}

	public void returnObjectToPool(GameObject obj) {
		if (obj == null) {
			return;
		}
		List<GameObject> free;
		if (!freeObjects.TryGetValue(obj.name, out free)) {
			free = new List<GameObject>();
			freeObjects[obj.name] = free;
		}
		obj.SetActive(false);
		if (!free.Contains(obj)) {
			free.Add(obj);
		}
	}

	public void returnObjectToPoolWithDelay(GameObject obj, float delay) {
		StartCoroutine(ReturnAfter(obj, delay));
	}

	private IEnumerator ReturnAfter(GameObject obj, float delay) {
		yield return new WaitForSeconds(delay);
		returnObjectToPool(obj);
	}
}
