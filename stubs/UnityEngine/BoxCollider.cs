// Stand-in for the engine's BoxCollider: its world bounds are the box through the transform, made axis-aligned.
namespace UnityEngine {
	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Computed even for a disabled collider, where the engine gives an empty box.
		/// </summary>
		public override Bounds bounds {
			get {
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 max = -min;
				for (int corner = 0; corner < 8; corner++) {
					Vector3 local = center + Vector3.Scale(size / 2f, new Vector3((corner & 1) * 2 - 1, (corner & 2) - 1, (corner & 4) / 2 - 1));
					Vector3 world = transform.TransformPoint(local);
					min = new Vector3(Mathf.Min(min.x, world.x), Mathf.Min(min.y, world.y), Mathf.Min(min.z, world.z));
					max = new Vector3(Mathf.Max(max.x, world.x), Mathf.Max(max.y, world.y), Mathf.Max(max.z, world.z));
				}
				return new Bounds { min = min, max = max };
			}
		}
	}
}
