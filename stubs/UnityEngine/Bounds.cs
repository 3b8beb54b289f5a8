// Stand-in for the engine's Bounds: an axis-aligned box.
namespace UnityEngine {
	public struct Bounds {
		public Vector3 min;
		public Vector3 max;

		public bool Intersects(Bounds other) {
			return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;
		}
	}
}
