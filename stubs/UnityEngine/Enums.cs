// Stand-in for Unity's small engine enums (engine not here).
namespace UnityEngine
{
	public enum Space { World, Self }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
