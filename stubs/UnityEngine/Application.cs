// Stand-in for the engine's Application: quitting and opening addresses print what they do; the data folder is the host's.
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate = -1;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static event Action quitting;

		public static void Quit() {
			Console.WriteLine("[quit]");
			quitting?.Invoke();
		}

		public static void OpenURL(string url) {
			Console.WriteLine("[url] " + url);
		}
	}
}
