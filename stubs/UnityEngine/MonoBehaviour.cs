// Stand-in for the engine's MonoBehaviour: a script whose Awake, OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy the player loop finds by name.
using System;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool m_awoken;
		[NonSerialized] internal bool m_started;
		[NonSerialized] internal bool m_onEnableCalled;
		[NonSerialized] internal Action m_update;
		[NonSerialized] internal Action m_lateUpdate;
	}
}
