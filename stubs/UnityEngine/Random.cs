// Stand-in for Unity's Random (engine not here): a pseudo-random source under Unity's names.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static float value => (float)rng.NextDouble();
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int RandomRange(int min, int max) => Range(min, max);
		public static float RandomRange(float min, float max) => Range(min, max);
	}
}
