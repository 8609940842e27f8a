// Replacement for the HOTween plug-in (not in any registry): HOTween.To/From, and the hidden "HOTween" object whose Update advances every live tween by Time.deltaTime.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Only ten ease types exist in this stub, while HOTween itself also offers others, such as the
	/// sine, elastic and bounce families.
	/// </summary>
	public enum EaseType { Linear, EaseOutQuad, EaseInCubic, EaseOutCubic, EaseInQuart, EaseOutQuint, EaseOutCirc, EaseInBack, EaseOutBack, EaseInOutBack }

	public enum LoopType { Restart, Yoyo, Incremental }

	public class TweenEvent
	{
		public object[] parms { get; }

		internal TweenEvent(object[] parms) { this.parms = parms; }
	}

	public class HOTween : MonoBehaviour
	{
		static HOTween runner;
		static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener t = new Tweener(target, duration, parms, false);
			Add(t);
			return t;
		}

		public static Tweener To(object target, float duration, string propName, object endVal)
		{
			return To(target, duration, new TweenParms().Prop(propName, endVal));
		}

		public static Tweener To(object target, float duration, string propName, object endVal, bool isRelative, EaseType easeType, float delay)
		{
			return To(target, duration, new TweenParms().Prop(propName, endVal, isRelative).Ease(easeType).Delay(delay));
		}

		public static Tweener From(object target, float duration, TweenParms parms)
		{
			Tweener t = new Tweener(target, duration, parms, true);
			Add(t);
			t.Goto(0f, true);
			return t;
		}

		internal static void Add(ABSTweenComponent t)
		{
			if (runner == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<HOTween>();
			}
			tweens.Add(t);
		}

		internal static void Remove(ABSTweenComponent t)
		{
			tweens.Remove(t);
		}

		void Update()
		{
			foreach (ABSTweenComponent t in tweens.ToArray())
				t.Update(Time.deltaTime);
		}
	}
}
