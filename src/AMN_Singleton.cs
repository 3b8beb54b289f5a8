using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A behaviour made, on an object of its own, on first use of Instance; dispatch reaches the
/// listeners added for that event name.
/// </summary>
public class AMN_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T s_instance;

	private Dictionary<string, Action<object>> m_listeners = new Dictionary<string, Action<object>>();

	public static T Instance {
		get {
			if (s_instance == null) {
				s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return s_instance;
		}
	}

	public void addEventListener(string eventName, Action<object> listener) {
		Action<object> listeners;
		m_listeners.TryGetValue(eventName, out listeners);
		m_listeners[eventName] = listeners + listener;
	}

	protected void dispatch(string eventName, object data) {
		Action<object> listeners;
		if (m_listeners.TryGetValue(eventName, out listeners)) {
			listeners(data);
		}
	}
}
