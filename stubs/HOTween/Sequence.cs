// Replacement for the HOTween plug-in (not in any registry): a Sequence plays appended tweens one after another; it waits for Play or Restart.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class Sequence : ABSTweenComponent
	{
		readonly List<(float start, ABSTweenComponent tween)> items = new List<(float, ABSTweenComponent)>();
		float cur;
		int lastLoop;

		public Sequence() : this(new SequenceParms())
		{
		}

		public Sequence(SequenceParms parms)
		{
			SetUp(parms);
			paused = true;
			HOTween.Add(this);
		}

		public float Append(ABSTweenComponent tween)
		{
			HOTween.Remove(tween);
			tween.autoKillOnComplete = false;
			items.Add((duration, tween));
			duration += tween.fullDuration;
			return duration;
		}

		internal override bool Started() { return true; }

		internal override void Apply(int loop, float lt, bool forward)
		{
			if (forward)
			{
				for (; lastLoop < loop; lastLoop++)
				{
					bool back = loopType == LoopType.Yoyo && lastLoop % 2 == 1;
					Seek(back ? 0f : duration);
					if (loopType != LoopType.Yoyo)
						Seek(0f);
				}
			}
			lastLoop = loop;
			Seek(lt);
		}

		// Brings the children from time cur to time to: forward in order, backward in reverse order.
		void Seek(float to)
		{
			if (to >= cur)
			{
				foreach (var item in items)
					if (item.start <= to && item.start + item.tween.fullDuration >= cur)
						item.tween.Goto(to - item.start, true);
			}
			else
			{
				for (int i = items.Count - 1; i >= 0; i--)
					if (items[i].start <= cur && items[i].start + items[i].tween.fullDuration >= to)
						items[i].tween.Goto(System.Math.Max(to - items[i].start, 0f), false);
			}
			cur = to;
		}
	}
}
