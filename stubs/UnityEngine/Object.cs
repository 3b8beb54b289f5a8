// Stand-in for the engine's UnityEngine.Object: a named object that compares equal to null once destroyed.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool m_destroyed;
		[NonSerialized] private string m_name = "";

		public virtual string name {
			get { return m_name; }
			set { m_name = value; }
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.m_destroyed;
			bool bNull = (object)b == null || b.m_destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original) {
			return Cloner.Instantiate(original);
		}

		/// <summary>
		/// Takes effect at the end of the frame, as in the engine.
		/// </summary>
		public static void Destroy(Object obj) {
			PlayerLoop.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj) {
			PlayerLoop.DestroyNow(obj);
		}

		/// <summary>
		/// There is one scene and it is never unloaded, so every object already lasts.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) {
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject obj in PlayerLoop.Objects) {
				if (obj.activeInHierarchy) {
					found.AddRange(obj.GetComponents<T>());
				}
			}
			return found.ToArray();
		}
	}
}
