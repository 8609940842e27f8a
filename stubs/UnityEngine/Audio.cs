// Stand-in for Unity's audio (engine not here): a source keeps its volume and pitch; no clip is here, so it never plays and no sound is made.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying => false;

		public void Play() { }
		public void Stop() { }
	}
}
