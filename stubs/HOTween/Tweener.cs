// Replacement for the HOTween plug-in (not in any registry): a Tweener moves named fields/properties of its target (float, int, Vector2, Vector3, Color, Rect, Quaternion via Euler angles, string) with ease and loops.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener : ABSTweenComponent
	{
		class PropTween
		{
			public string name;
			public object value, from, to;
			public bool relative, rotation;
			public PropertyInfo property;
			public FieldInfo field;
		}

		readonly object target;
		readonly bool isFrom;
		readonly EaseType ease;
		readonly Action onUpdate;
		readonly List<PropTween> props = new List<PropTween>();
		bool started;

		internal Tweener(object target, float duration, TweenParms parms, bool isFrom)
		{
			this.target = target;
			this.duration = duration;
			this.isFrom = isFrom;
			SetUp(parms);
			delay = parms.delay;
			ease = parms.ease;
			onUpdate = parms.onUpdate;
			foreach (var p in parms.props)
				props.Add(new PropTween { name = p.name, value = p.value, relative = p.relative });
		}

		internal override bool Started() { return started; }

		void Startup()
		{
			started = true;
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			foreach (PropTween p in props)
			{
				p.property = target.GetType().GetProperty(p.name, flags);
				if (p.property == null)
					p.field = target.GetType().GetField(p.name, flags);
				// A name that is neither a property nor a field throws here in this stub; HOTween
				// logs a warning and skips that property.
				Type type = p.property != null ? p.property.PropertyType : p.field.FieldType;
				object current = p.property != null ? p.property.GetValue(target) : p.field.GetValue(target);
				object other;
				if (type == typeof(Quaternion))
				{
					p.rotation = true;
					Vector3 cur = ((Quaternion)current).eulerAngles;
					Vector3 e = p.value is Quaternion q ? q.eulerAngles : (Vector3)p.value;
					if (!p.relative)
						e -= cur;
					if (!p.relative || p.value is Quaternion)
						e = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
					current = cur;
					other = cur + e;
				}
				else
				{
					object v = type == typeof(float) ? Convert.ToSingle(p.value) : type == typeof(int) ? Convert.ToInt32(p.value) : p.value;
					other = p.relative ? Add(current, v) : v;
				}
				p.from = isFrom ? other : current;
				p.to = isFrom ? current : other;
			}
		}

		internal override void Apply(int loop, float lt, bool forward)
		{
			if (target is UnityEngine.Object o && o == null)
			{
				Kill();
				return;
			}
			if (!started)
				Startup();
			float t = Ease(ease, duration > 0f ? lt / duration : forward ? 1f : 0f);
			if (loopType == LoopType.Incremental)
				t += loop;
			foreach (PropTween p in props)
			{
				object v = Lerp(p.from, p.to, t);
				if (p.rotation)
					v = Quaternion.Euler((Vector3)v);
				if (p.property != null)
					p.property.SetValue(target, v);
				else
					p.field.SetValue(target, v);
			}
			onUpdate?.Invoke();
		}

		static float Wrap(float angle) { return Mathf.Repeat(angle + 180f, 360f) - 180f; }

		static object Add(object a, object b)
		{
			switch (a)
			{
				case float f: return f + (float)b;
				case int i: return i + (int)b;
				case Vector2 v: return v + (Vector2)b;
				case Vector3 v: return v + (Vector3)b;
				case Color c: return c + (Color)b;
				default: return b;
			}
		}

		static object Lerp(object a, object b, float t)
		{
			switch (a)
			{
				case float f: return f + ((float)b - f) * t;
				case int i: return (int)Math.Round(i + ((int)b - i) * t);
				case Vector2 v: return v + ((Vector2)b - v) * t;
				case Vector3 v: return v + ((Vector3)b - v) * t;
				case Color c: return c + ((Color)b - c) * t;
				case Rect r:
					Rect e = (Rect)b;
					return new Rect(r.x + (e.x - r.x) * t, r.y + (e.y - r.y) * t, r.width + (e.width - r.width) * t, r.height + (e.height - r.height) * t);
				case string s:
					string end = (string)b;
					int n = Math.Max(0, Math.Min(end.Length, (int)Math.Round(end.Length * t)));
					return end.Substring(0, n) + (n < s.Length ? s.Substring(n) : "");
				default: return t >= 1f ? b : a;
			}
		}

		static float Ease(EaseType ease, float t)
		{
			const float s = 1.70158f, s2 = s * 1.525f;
			float u = t - 1f;
			switch (ease)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseOutCubic: return u * u * u + 1f;
				case EaseType.EaseInQuart: return t * t * t * t;
				case EaseType.EaseOutQuint: return u * u * u * u * u + 1f;
				case EaseType.EaseOutCirc: return (float)Math.Sqrt(1f - u * u);
				case EaseType.EaseInBack: return t * t * ((s + 1f) * t - s);
				case EaseType.EaseOutBack: return u * u * ((s + 1f) * u + s) + 1f;
				case EaseType.EaseInOutBack:
					float d = t * 2f;
					if (d < 1f)
						return 0.5f * d * d * ((s2 + 1f) * d - s2);
					d -= 2f;
					return 0.5f * (d * d * ((s2 + 1f) * d + s2) + 2f);
				default: return -t * (t - 2f);
			}
		}
	}
}
