// Stand-in for the engine's Time: the frame's length scaled by timeScale, and the unscaled clock that menus run on.
namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float seconds) {
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			frameCount++;
		}
	}
}
