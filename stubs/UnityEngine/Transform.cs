// Stand-in for Unity's Transform (engine not here): the hierarchy and real TRS math, world = parent world * local TRS.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => parentT; set => SetParent(value); }
		void SetParent(Transform parent)
		{
			if ((object)parent != null && parent.destroyed) parent = null;
			for (Transform t = parent; t != null; t = t.parentT) if (ReferenceEquals(t, this)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentT?.children.Remove(this);
			parentT = parent;
			parent?.children.Add(this);
			position = pos;
			rotation = rot;
			localScale = parent == null ? scale : Div(scale, parent.lossyScale);
			gameObject.Sync();
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// A root transform keeps its place here, while Unity also reorders root objects within the
		/// scene.
		/// </summary>
		public void SetSiblingIndex(int index)
		{
			if (parentT == null) return;
			parentT.children.Remove(this);
			parentT.children.Insert(System.Math.Max(0, System.Math.Min(index, parentT.children.Count)), this);
		}
		public void DetachChildren() { foreach (Transform t in children.ToArray()) t.parent = null; }
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Transform Find(string name)
		{
			Transform at = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform t in at.children) if (t.gameObject.name == part) { next = t; break; }
				if (next == null) return null;
				at = next;
			}
			return at;
		}
		public Transform FindChild(string name) => Find(name);

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 point)
		{
			point = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentT == null ? point : parentT.TransformPoint(point);
		}
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (parentT != null) point = parentT.InverseTransformPoint(point);
			return Div(Quaternion.Inverse(localRotation) * (point - localPosition), localScale);
		}
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		/// <summary>
		/// relativeTo is ignored and the translation is always turned by this rotation, as with
		/// Space.Self; in Unity, Space.World moves along the world axes unchanged.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += TransformDirection(translation);
		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);

		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
	}
}
