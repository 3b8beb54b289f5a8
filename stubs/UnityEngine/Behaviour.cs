// Stand-in for the engine's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine {
	public class Behaviour : Component {
		private bool m_enabled = true;

		public bool enabled {
			get { return m_enabled; }
			set {
				if (value != m_enabled) {
					m_enabled = value;
					PlayerLoop.EnabledChanged(this);
				}
			}
		}

		public bool isActiveAndEnabled {
			get { return m_enabled && gameObject.activeInHierarchy; }
		}
	}
}
