// Stand-in for Unity's Screen (engine not here): a fixed 1280x720 screen the host may change.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}
}
