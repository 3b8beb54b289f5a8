// Stand-in for the engine's Android bridge: answers only the UI mode lookups; the mode is television (4) when the host says so, else normal (1).
using System;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		public static bool s_television;

		protected string m_name;

		public AndroidJavaObject(string name) {
			m_name = name;
		}

		public T GetStatic<T>(string field) {
			return Answer<T>(m_name + "." + field);
		}

		public T Call<T>(string method, params object[] args) {
			return Answer<T>(m_name + "." + method + "()");
		}

		/// <summary>
		/// No Java reference is held here, so there is nothing to release.
		/// </summary>
		public void Dispose() {
		}

		private static T Answer<T>(string lookup) {
			switch (lookup) {
				case "com.unity3d.player.UnityPlayer.currentActivity": return (T)(object)new AndroidJavaObject("activity");
				case "android.content.Context.UI_MODE_SERVICE": return (T)(object)new AndroidJavaObject("uimode");
				case "activity.getSystemService()": return (T)(object)new AndroidJavaObject("android.app.UiModeManager");
				case "android.app.UiModeManager.getCurrentModeType()": return (T)(object)(s_television ? 4 : 1);
				case "android.content.res.Configuration.UI_MODE_TYPE_TELEVISION": return (T)(object)4;
				default: throw new NotSupportedException("No Android here: " + lookup);
			}
		}
	}
}
