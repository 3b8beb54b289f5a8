// Stand-in for the engine's LayerMask: the engine's built-in layers and the project's own.
using System;

namespace UnityEngine {
	public struct LayerMask {
		private static readonly string[] LAYERS = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "UI Background" };

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(LAYERS, layerName);
		}
	}
}
