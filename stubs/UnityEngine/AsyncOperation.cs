// Stand-in for Unity's AsyncOperation (engine not here): nothing loads in the background, so an operation is done when returned.
namespace UnityEngine
{
	public class AsyncOperation
	{
		public bool isDone { get; internal set; } = true;
	}
}
