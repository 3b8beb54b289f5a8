// Stand-in for the engine's Material: nothing drawn.
namespace UnityEngine {
	public class Material : Object {
	}
}
