// Stand-in for Unity's ParticleSystem (engine not here): it emits nothing, so playing, stopping, pausing and clearing have nothing to do.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
		public void Pause() { }
		public void Clear() { }
	}
}
