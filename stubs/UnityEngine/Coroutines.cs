// Stand-in for Unity's WaitForSeconds and Coroutine (engine not here); EngineLoop resumes them.
using System.Collections;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string method;
		internal object wait;
		internal Coroutine waiter, child;
		internal int frame;
		internal float until;
		internal bool done;
	}
}
