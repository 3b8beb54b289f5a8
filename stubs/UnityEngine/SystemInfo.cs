// Stand-in for the engine's SystemInfo: the device model the host names and this machine's memory.
using System;

namespace UnityEngine {
	public static class SystemInfo {
		public static string deviceModel = "PC";

		public static int systemMemorySize {
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}
	}
}
