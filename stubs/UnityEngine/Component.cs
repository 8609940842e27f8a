// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine not here): the lifecycle messages by reflection and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		/// <summary>
		/// This is read-only here, while Unity's Component.tag can also be set.
		/// </summary>
		public string tag { get => gameObject.tag; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Renderer renderer => gameObject.renderer;

		internal override void DestroyNow()
		{
			if (destroyed || this is Transform) return;
			if (this is MonoBehaviour m) m.Remove();
			gameObject.components.Remove(this);
			destroyed = true;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set { if (on == value) return; on = value; EnabledChanged(); }
		}

		internal virtual void EnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		internal bool awoken, started, notified;

		internal bool Live => !destroyed && enabled && gameObject.activeNow;

		internal void ResetState() { awoken = started = notified = false; destroyed = false; }

		internal void Activate()
		{
			if (!awoken) { awoken = true; Call("Awake"); }
			if (enabled && !notified && gameObject.activeNow && !destroyed) { notified = true; Call("OnEnable"); }
		}

		internal void Deactivate()
		{
			if (notified) { notified = false; Call("OnDisable"); }
			StopAllCoroutines();
		}

		internal void Remove()
		{
			Deactivate();
			if (awoken) Call("OnDestroy");
		}

		internal override void EnabledChanged()
		{
			if (!awoken || !gameObject.activeNow) return;
			if (enabled && !notified) { notified = true; Call("OnEnable"); }
			else if (!enabled && notified) { notified = false; Call("OnDisable"); }
		}

		static MethodInfo[] Find(Type type, string name)
		{
			lock (methods)
			{
				if (!methods.TryGetValue(type, out var byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
				if (!byName.TryGetValue(name, out MethodInfo[] found))
				{
					var list = new List<MethodInfo>();
					for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
						list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
							.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
					byName[name] = found = list.ToArray();
				}
				return found;
			}
		}

		// Calls this behaviour's method by name as Unity sends a message; a method returning IEnumerator runs as a coroutine.
		internal bool Call(string name, object value = null, bool withValue = false)
		{
			MethodInfo[] found = Find(GetType(), name);
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == 0 && (!withValue || value == null))
				?? (withValue ? found.FirstOrDefault(m => m.GetParameters().Length == 1) : null)
				?? (withValue ? found.FirstOrDefault(m => m.GetParameters().Length == 0) : null);
			if (method == null) return false;
			object[] args = null;
			if (method.GetParameters().Length == 1)
			{
				Type p = method.GetParameters()[0].ParameterType;
				args = new[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
			}
			try
			{
				if (method.Invoke(this, args) is IEnumerator routine) StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = Find(GetType(), methodName).FirstOrDefault(m => typeof(IEnumerator).IsAssignableFrom(m.ReturnType));
			if (method == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			return Begin((IEnumerator)method.Invoke(this, args), methodName);
		}

		Coroutine Begin(IEnumerator routine, string method)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { routine = routine, owner = this, method = method };
			EngineLoop.coroutines.Add(c);
			EngineLoop.Run(c);
			return c;
		}

		public void StopCoroutine(string methodName) { foreach (Coroutine c in EngineLoop.coroutines.ToArray()) if (ReferenceEquals(c.owner, this) && c.method == methodName) EngineLoop.Stop(c); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in EngineLoop.coroutines.ToArray()) if (ReferenceEquals(c.owner, this) && c.routine == routine) EngineLoop.Stop(c); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.Stop(routine); }
		public void StopAllCoroutines() { foreach (Coroutine c in EngineLoop.coroutines.ToArray()) if (ReferenceEquals(c.owner, this)) EngineLoop.Stop(c); }

		public static void print(object message) => Debug.Log(message);
	}
}
