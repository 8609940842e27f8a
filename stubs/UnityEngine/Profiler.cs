// Stand-in for the profiler component the game adds (engine not here): it measures and shows nothing.
namespace UnityEngine
{
	public class Profiler : MonoBehaviour { }
}
