// Stand-in for the engine's MeshRenderer: placeholder art, a renderer with no mesh.
namespace UnityEngine {
	public class MeshRenderer : Renderer {
	}
}
