// Stand-in for Unity's GameObject (engine not here): components, activation with Unity's messages, finds and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeNow = true, keep;
		bool self = true;

		/// <summary>
		/// Any string is taken here, while Unity throws when the tag isn't defined in the tag
		/// manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineLoop.objects.Add(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

		internal void SetActiveRaw(bool value) { self = value; }
		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Sync();
		}

		// Sends Awake/OnEnable or OnDisable where this object's or a child's active state has changed.
		internal void Sync()
		{
			bool now = activeInHierarchy;
			if (now != activeNow)
			{
				activeNow = now;
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour m && activeNow == now && !m.destroyed) { if (now) m.Activate(); else m.Deactivate(); }
			}
			foreach (Transform t in transform.children.ToArray()) t.gameObject.Sync();
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform t in transform.children.ToArray()) t.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) if (!(c is Transform)) c.DestroyNow();
			destroyed = true;
			activeNow = false;
			transform.destroyed = true;
			transform.parentT?.children.Remove(transform);
			EngineLoop.objects.Remove(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m && activeNow) m.Activate();
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

		IEnumerable<Component> Below(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			foreach (Component c in components) yield return c;
			foreach (Transform t in transform.children.ToArray())
				foreach (Component c in t.gameObject.Below(includeInactive)) yield return c;
		}

		public T GetComponentInChildren<T>() => Below(false).OfType<T>().FirstOrDefault();
		public Component GetComponentInChildren(Type type) => Below(false).FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Below(includeInactive).OfType<T>().ToArray();
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Below(includeInactive).Where(type.IsInstanceOfType).ToArray();
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parentT)
				if (t.gameObject.activeInHierarchy) foreach (Component c in t.gameObject.components) if (c is T found) return found;
			return default;
		}

		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour m) received |= m.Call(methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in EngineLoop.objects)
			{
				if (g.name != path[0] || !g.activeInHierarchy || (name.StartsWith("/") && g.transform.parentT != null)) continue;
				if (path.Length == 1) return g;
				Transform t = g.transform.Find(path[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}
}
