// Stand-in for Unity's ParticleSystem (engine not here): keeps its play state, emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float time;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public bool isStopped => !isPlaying && !isPaused;

		public void Play() { isPlaying = true; isPaused = false; }
		public void Stop() { isPlaying = false; isPaused = false; time = 0f; }
		public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
		public void Clear() { }
		public void Simulate(float t) { time += t; isPlaying = false; isPaused = true; }
	}
}
