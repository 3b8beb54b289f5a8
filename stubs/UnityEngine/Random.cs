// Stand-in for the engine's Random, with a seed the host may set.
namespace UnityEngine {
	public static class Random {
		private static System.Random s_random = new System.Random();

		public static void InitState(int seed) {
			s_random = new System.Random(seed);
		}

		public static float Range(float min, float max) {
			return min + (max - min) * (float)s_random.NextDouble();
		}

		/// <summary>
		/// The maximum is left out, as in the engine.
		/// </summary>
		public static int Range(int min, int max) {
			return max <= min ? min : s_random.Next(min, max);
		}
	}
}
