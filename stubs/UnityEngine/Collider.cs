// Stand-in for the engine's Collider: the player loop sends OnTriggerEnter when two enabled colliders start to overlap.
namespace UnityEngine {
	public abstract class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public abstract Bounds bounds { get; }
	}
}
