// Stand-in for the UI toolkit's EventDelegate: a callback, or a target's public method by name (kept in fields that Instantiate copies), run alone or as a list.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate {
	public delegate void Callback();

	private MonoBehaviour m_target;
	private string m_methodName;
	[NonSerialized] private Callback m_callback;

	public EventDelegate(Callback call) {
		m_callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName) {
		m_target = target;
		m_methodName = methodName;
	}

	public void Execute() {
		if (m_callback != null) {
			m_callback();
		} else if (m_target != null) {
			((Action)Delegate.CreateDelegate(typeof(Action), m_target, m_methodName))();
		}
	}

	/// <summary>
	/// Runs a copy of the list, so a delegate may change it.
	/// </summary>
	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate del in list.ToArray()) {
			del.Execute();
		}
	}
}
