// Replacement for the HOTween plug-in (not in any registry): the chained settings of a Tweener (TweenParms) and of a Sequence (SequenceParms).
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenParms : ABSTweenParms<TweenParms>
	{
		internal readonly List<(string name, object value, bool relative)> props = new List<(string, object, bool)>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal Action onUpdate;

		public TweenParms Prop(string propName, object endVal) { return Prop(propName, endVal, false); }
		public TweenParms Prop(string propName, object endVal, bool isRelative) { props.Add((propName, endVal, isRelative)); return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float delay) { this.delay = delay; return this; }
		public TweenParms OnUpdate(Action function) { onUpdate = function; return this; }
	}

	public class SequenceParms : ABSTweenParms<SequenceParms>
	{
	}
}

namespace Holoville.HOTween.Core
{
	public abstract class ABSTweenParms<T> where T : ABSTweenParms<T>
	{
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Action onComplete;
		internal Action<TweenEvent> onCompleteWParms;
		internal object[] completeParms;

		public T Loops(int loops) { this.loops = loops; return (T)this; }
		public T Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return (T)this; }
		public T OnComplete(Action function) { onComplete = function; return (T)this; }
		public T OnComplete(Action<TweenEvent> function, params object[] funcParms) { onCompleteWParms = function; completeParms = funcParms; return (T)this; }
	}
}
