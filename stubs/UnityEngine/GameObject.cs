// Stand-in for the engine's GameObject: components, activation and the hierarchy through its Transform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> m_components = new List<Component>();
		[NonSerialized] internal bool m_template;
		[NonSerialized] private bool m_activeSelf = true;
		[NonSerialized] private Transform m_transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name, params Type[] components) {
			this.name = name;
			m_template = Resources.s_loading;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			PlayerLoop.Register(this);
			foreach (Type type in components) {
				AddComponent(type);
			}
		}

		public Transform transform {
			get { return m_transform; }
		}

		public bool activeSelf {
			get { return m_activeSelf; }
		}

		/// <summary>
		/// A loaded resource is a template outside the scene, so it is never active in it.
		/// </summary>
		public bool activeInHierarchy {
			get { return m_activeSelf && !m_template && !m_destroyed && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value != m_activeSelf) {
				bool wasActive = activeInHierarchy;
				m_activeSelf = value;
				PlayerLoop.ActivationChanged(this, wasActive);
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Required components come first; a live object's new behaviour wakes at once.
		/// </summary>
		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true)) {
				if (GetComponent(required.m_Type0) == null) {
					AddComponent(required.m_Type0);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.m_gameObject = this;
			m_components.Add(component);
			PlayerLoop.Added(component);
			return component;
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return m_components.FirstOrDefault(c => !c.m_destroyed && type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>() {
			return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray();
		}

		/// <summary>
		/// Depth first from this object; inactive objects are skipped unless asked for.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy) {
				found.AddRange(GetComponents<T>());
				foreach (Transform child in m_transform) {
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Calls the named method, with or without the value, on every behaviour of an active object.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in activeInHierarchy ? GetComponents<MonoBehaviour>() : new MonoBehaviour[0]) {
				MethodInfo method = PlayerLoop.FindMethod(behaviour.GetType(), methodName);
				if (method != null) {
					PlayerLoop.Call(behaviour, method, method.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
		}
	}
}
