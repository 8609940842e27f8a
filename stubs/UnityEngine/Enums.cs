// Stand-in for Unity's small engine enums (engine not here).
namespace UnityEngine
{
	public enum Space { Self }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
