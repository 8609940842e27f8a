// Stand-in helper (not a Unity type) that plays Unity's frame: Start, Update, coroutines, LateUpdate, pending destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();

		/// <summary>
		/// A frame here sends only Start, Update and LateUpdate, while Unity's frame also sends
		/// FixedUpdate, OnGUI and its physics and render messages.
		/// </summary>
		public static void Step(float dt = 1f / 60f)
		{
			Time.Advance(dt);
			var behaviours = objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour m in behaviours) if (m.Live && !m.started) { m.started = true; m.Call("Start"); }
			foreach (MonoBehaviour m in behaviours) if (m.Live && m.started) m.Call("Update");
			Resume();
			foreach (MonoBehaviour m in behaviours) if (m.Live && m.started) m.Call("LateUpdate");
			foreach (var d in doomed.ToArray())
				if (d.Value <= Time.time) { doomed.Remove(d); d.Key.DestroyNow(); }
		}

		public static void Run(int frames, float dt = 1f / 60f) { for (int i = 0; i < frames; i++) Frame(dt); }

		// While a download is under way, frames also take real time, so the download can finish within them.
		static void Frame(float dt)
		{
			Step(dt);
			if (WWW.pending > 0) Thread.Sleep((int)(dt * 1000f));
		}

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				Frame(1f / 60f);
			}
			return done();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) g.DestroyNow();
			objects.Clear();
			coroutines.Clear();
			doomed.Clear();
			Time.Reset();
			Application.loadedLevelName = null;
			Application.LastLoadRequested = null;
			Resources.cache.Clear();
		}

		static void Resume()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c)) Run(c);
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case Coroutine k: return k.done;
				case WaitForSeconds _: return Time.frameCount > c.frame && Time.time >= c.until;
				case WWW w: return Time.frameCount > c.frame && w.isDone;
				case AsyncOperation a: return Time.frameCount > c.frame && a.isDone;
				default: return Time.frameCount > c.frame;
			}
		}

		// Steps the coroutine until it yields something it has to wait for.
		internal static void Run(Coroutine c)
		{
			while (!c.done)
			{
				bool more;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (c.done) return;
				if (!more) { Finish(c); return; }
				object y = c.routine.Current;
				c.frame = Time.frameCount;
				c.child = null;
				if (y is IEnumerator nested)
				{
					var k = new Coroutine { routine = nested, owner = c.owner };
					coroutines.Add(k);
					c.child = k;
					y = k;
					Run(k);
				}
				if (y is WaitForSeconds s) c.until = Time.time + s.seconds;
				c.wait = y;
				if (y is Coroutine inner)
				{
					if (inner.done) continue;
					inner.waiter = c;
				}
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			Coroutine w = c.waiter;
			if (w != null && !w.done && w.wait == c) Run(w);
		}

		internal static void Stop(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			if (c.child != null) Stop(c.child);
		}
	}
}
