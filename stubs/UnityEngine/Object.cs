// Stand-in for Unity's Object (engine not here): name, Unity's null test of destroyed objects, Instantiate, Destroy and the finds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public Object() { }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;

		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal virtual void DestroyNow() { destroyed = true; }

		public static Object Instantiate(Object original) => Copy(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Copy(original, position, rotation);

		static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, null, map);
			foreach (Object o in map.Values) if (o is Component c && !(c is Transform)) Rebind(c, map);
			root.name = source.name + "(Clone)";
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			root.Sync();
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeNow = false };
			g.SetActiveRaw(source.activeSelf);
			Transform t = g.transform, s = source.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			map[source] = g; map[s] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, including private ones that are not
				// serialized, so the copy starts with the source's runtime values; Unity's
				// Instantiate copies only serialized fields and leaves the others at their initial
				// values.
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = g;
				if (copy is MonoBehaviour m) m.ResetState();
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in s.children) CopyTree(child.gameObject, t, map);
			return g;
		}

		// Unity points references inside the copied hierarchy at the copies, and copies arrays and lists.
		static void Rebind(Component c, Dictionary<object, Object> map)
		{
			for (Type type = c.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o) { if (map.TryGetValue(o, out Object to)) f.SetValue(c, to); }
					else if (v is Array a) { var copy = (Array)a.Clone(); for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object to)) copy.SetValue(to, i); f.SetValue(c, copy); }
					else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						var copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in l) copy.Add(e is Object eo && map.TryGetValue(eo, out Object to) ? to : e);
						f.SetValue(c, copy);
					}
				}
		}

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj != null) EngineLoop.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { if (obj != null) obj.DestroyNow(); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in EngineLoop.objects)
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}
}
