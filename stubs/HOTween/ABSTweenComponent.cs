// Replacement for the HOTween plug-in (not in any registry): what Tweener and Sequence share — timing with delay and loops, play state and the OnComplete call.
using System;

namespace Holoville.HOTween.Core
{
	public abstract class ABSTweenComponent
	{
		internal float duration, delay, position;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool paused, killed;
		Action onComplete;
		Action<TweenEvent> onCompleteWParms;
		object[] completeParms;

		public bool autoKillOnComplete = true;
		public bool isComplete { get; private set; }

		internal float fullDuration { get { return loops < 0 ? float.PositiveInfinity : delay + duration * Math.Max(loops, 1); } }

		internal void SetUp<T>(ABSTweenParms<T> p) where T : ABSTweenParms<T>
		{
			loops = p.loops;
			loopType = p.loopType;
			onComplete = p.onComplete;
			onCompleteWParms = p.onCompleteWParms;
			completeParms = p.completeParms;
		}

		public void Play() { paused = false; }
		public void Pause() { paused = true; }

		public void Restart()
		{
			Goto(0f, false);
			paused = false;
		}

		public void Complete()
		{
			if (loops >= 0)
				Goto(fullDuration, true);
		}

		public void Kill()
		{
			killed = true;
			HOTween.Remove(this);
		}

		internal void Update(float dt)
		{
			if (!paused && !isComplete)
				Goto(position + dt, true);
		}

		// Moves to time t of the whole tween (delay and loops included); going back fires no OnComplete.
		internal void Goto(float t, bool forward)
		{
			if (killed)
				return;
			position = Math.Min(t, fullDuration);
			bool wasComplete = isComplete;
			isComplete = forward && position >= fullDuration;
			if (position < delay && !Started())
				return;
			float local = Math.Max(position - delay, 0f);
			int loop = 0;
			float lt = duration;
			if (duration > 0f)
			{
				loop = isComplete ? Math.Max(loops, 1) - 1 : (int)(local / duration);
				lt = isComplete ? duration : local - loop * duration;
			}
			if (loopType == LoopType.Yoyo && loop % 2 == 1)
				lt = duration - lt;
			Apply(loop, lt, forward);
			if (!killed && isComplete && !wasComplete)
			{
				if (autoKillOnComplete)
					Kill();
				onComplete?.Invoke();
				onCompleteWParms?.Invoke(new TweenEvent(completeParms));
			}
		}

		internal abstract bool Started();
		internal abstract void Apply(int loop, float lt, bool forward);
	}
}
