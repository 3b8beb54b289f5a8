// Stand-in for the engine's Camera: nothing is drawn; main and the viewport maths from its pose and field of view.
using System;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		private static Camera s_main;

		/// <summary>
		/// The first enabled camera tagged MainCamera; the one found last is kept while it still is.
		/// </summary>
		public static Camera main {
			get {
				if (!IsMain(s_main)) {
					s_main = FindObjectsOfType<Camera>().FirstOrDefault(IsMain);
				}
				return s_main;
			}
		}

		private static bool IsMain(Camera camera) {
			return camera != null && camera.enabled && camera.gameObject.activeInHierarchy && camera.tag == "MainCamera";
		}

		/// <summary>
		/// 0 to 1 across the screen; z is the distance in front of the camera.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * local.z;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3((local.x / halfWidth + 1f) / 2f, (local.y / halfHeight + 1f) / 2f, local.z);
		}
	}
}
