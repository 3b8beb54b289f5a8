// Stand-in for the engine's Component: a part of a GameObject, forwarding the lookups to it.
using System;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject m_gameObject;

		public GameObject gameObject {
			get { return m_gameObject; }
		}

		public Transform transform {
			get { return m_gameObject.transform; }
		}

		public override string name {
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		/// <summary>
		/// Read-only in this stub; the engine's Component.tag can also be set.
		/// </summary>
		public string tag {
			get { return m_gameObject.tag; }
		}

		public T GetComponent<T>() {
			return m_gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return m_gameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null) {
			m_gameObject.SendMessage(methodName, value);
		}
	}
}
