// Stand-in for the engine's Input: keys with down, held and up edges per frame, and touches, both set by the host.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		private static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_heldLastFrame = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_heldThisFrame = new HashSet<KeyCode>();
		private static List<Touch> s_touches = new List<Touch>();
		private static Touch[] s_frameTouches = new Touch[0];

		public static bool GetKey(KeyCode key) {
			return s_heldThisFrame.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return s_heldThisFrame.Contains(key) && !s_heldLastFrame.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return !s_heldThisFrame.Contains(key) && s_heldLastFrame.Contains(key);
		}

		public static int touchCount {
			get { return s_frameTouches.Length; }
		}

		public static Touch[] touches {
			get { return (Touch[])s_frameTouches.Clone(); }
		}

		/// <summary>
		/// The host holds or lets go of a key; the frames that follow see the edges.
		/// </summary>
		public static void SimulateKey(KeyCode key, bool held) {
			if (held) {
				s_held.Add(key);
			} else {
				s_held.Remove(key);
			}
		}

		/// <summary>
		/// The host puts one finger on the screen at a pixel, or lifts it with null.
		/// </summary>
		public static void SimulateTouch(Vector2? position) {
			s_touches.Clear();
			if (position.HasValue) {
				s_touches.Add(new Touch { position = position.Value });
			}
		}

		internal static void BeginFrame() {
			s_heldThisFrame = new HashSet<KeyCode>(s_held);
			s_frameTouches = s_touches.ToArray();
		}

		internal static void EndFrame() {
			s_heldLastFrame = s_heldThisFrame;
		}
	}
}
