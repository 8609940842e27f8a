// Stand-in for Unity's legacy Animation and the Animator (engine not here): they record what plays, nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && s.enabled;

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode }; }

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string animation)
		{
			if (!states.TryGetValue(animation, out AnimationState state)) return false;
			Stop();
			state.enabled = true;
			state.time = 0f;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
		public void Stop(string name) { if (states.TryGetValue(name, out AnimationState s)) s.enabled = false; }

		public IEnumerator GetEnumerator() => states.Values.GetEnumerator();
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string playing;

		public void Play(string stateName) { playing = stateName; }
	}
}
