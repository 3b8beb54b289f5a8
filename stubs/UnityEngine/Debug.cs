// Stand-in for the engine's Debug: the log lines go to standard output.
using System;

namespace UnityEngine {
	public static class Debug {
		public static bool isDebugBuild;

		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogException(Exception exception) {
			Console.WriteLine("[exception] " + exception);
		}
	}
}
