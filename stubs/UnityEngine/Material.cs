// Stand-in for the engine's Material: a colour, nothing drawn.
namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;
	}
}
