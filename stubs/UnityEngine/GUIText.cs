// Stand-in for the engine's GUIText: on-screen text, which the host prints.
namespace UnityEngine {
	public class GUIText : Behaviour {
		public string text = "";
		public TextAlignment alignment;
		public TextAnchor anchor;
		public Vector2 pixelOffset;
		public int fontSize;
		public Color color = Color.white;
	}
}
