// Stand-in for the engine's AndroidJavaClass: a class of the Android bridge's stand-in.
namespace UnityEngine {
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
