// Stand-in for the engine's Renderer: nothing is drawn, the flags and the material are kept.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		public int sortingOrder;
	}
}
