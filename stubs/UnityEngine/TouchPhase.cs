// Stand-in for the engine's TouchPhase.
namespace UnityEngine {
	public enum TouchPhase {
		Began, Moved, Stationary, Ended, Canceled
	}
}
