// Stand-in for the engine's Sprite: blank placeholder art.
namespace UnityEngine {
	public class Sprite : Object {
	}
}
