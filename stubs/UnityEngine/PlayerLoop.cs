// Stand-in for the engine's player loop: the live objects, the script lifecycle, trigger contacts and one call that runs a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class PlayerLoop {
		private const BindingFlags INSTANCE = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static List<GameObject> s_objects = new List<GameObject>();
		private static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		private static List<Collider> s_colliders = new List<Collider>();
		private static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();
		private static List<Object> s_destroyQueue = new List<Object>();
		private static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

		public static IEnumerable<GameObject> Objects {
			get { return s_objects.ToArray(); }
		}

		/// <summary>
		/// Runs one frame of the given length: trigger contacts, Start where due, every Update, every
		/// LateUpdate, then the destroys of the frame.
		/// </summary>
		public static void Frame(float seconds) {
			Time.Advance(seconds);
			Input.BeginFrame();
			// Trigger contacts are checked once per frame, before Start and Update. The engine
			// finds them in its physics step, which may run zero or several times a frame, and
			// this stub has no FixedUpdate.
			SendContacts();
			MonoBehaviour[] behaviours = s_behaviours.ToArray();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.m_started && behaviour.m_awoken && behaviour.isActiveAndEnabled) {
					behaviour.m_started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.m_update != null && behaviour.m_started && !behaviour.m_destroyed && behaviour.isActiveAndEnabled) {
					Call(behaviour, behaviour.m_update);
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.m_lateUpdate != null && behaviour.m_started && !behaviour.m_destroyed && behaviour.isActiveAndEnabled) {
					Call(behaviour, behaviour.m_lateUpdate);
				}
			}
			foreach (Object obj in s_destroyQueue.ToArray()) {
				DestroyNow(obj);
			}
			s_destroyQueue.Clear();
			Input.EndFrame();
		}

		internal static void Register(GameObject obj) {
			if (!obj.m_template) {
				s_objects.Add(obj);
			}
		}

		internal static void Added(Component component) {
			if (component.gameObject.m_template) {
				return;
			}
			if (component is Collider) {
				s_colliders.Add((Collider)component);
			}
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				behaviour.m_update = Bind(behaviour, "Update");
				behaviour.m_lateUpdate = Bind(behaviour, "LateUpdate");
				s_behaviours.Add(behaviour);
				if (behaviour.gameObject.activeInHierarchy) {
					Wake(behaviour);
				}
			}
		}

		internal static void ActivationChanged(GameObject obj, bool wasActive) {
			bool active = obj.activeInHierarchy;
			if (active != wasActive) {
				foreach (MonoBehaviour behaviour in obj.GetComponentsInChildren<MonoBehaviour>(true)) {
					if (active && behaviour.gameObject.activeInHierarchy) {
						Wake(behaviour);
					} else if (!active) {
						Disable(behaviour);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour component) {
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && !behaviour.m_destroyed && behaviour.gameObject.activeInHierarchy) {
				if (behaviour.enabled) {
					Wake(behaviour);
				} else {
					Disable(behaviour);
				}
			}
		}

		private static void Wake(MonoBehaviour behaviour) {
			if (!behaviour.m_awoken) {
				behaviour.m_awoken = true;
				Call(behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.m_onEnableCalled && !behaviour.m_destroyed) {
				behaviour.m_onEnableCalled = true;
				Call(behaviour, "OnEnable");
			}
		}

		private static void Disable(MonoBehaviour behaviour) {
			if (behaviour.m_onEnableCalled) {
				behaviour.m_onEnableCalled = false;
				Call(behaviour, "OnDisable");
			}
		}

		internal static void QueueDestroy(Object obj) {
			if ((object)obj != null && !s_destroyQueue.Contains(obj)) {
				s_destroyQueue.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj) {
			if ((object)obj == null || obj.m_destroyed) {
				return;
			}
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				foreach (Transform child in gameObject.transform) {
					DestroyNow(child.gameObject);
				}
				foreach (Component component in gameObject.m_components.ToArray()) {
					DestroyNow(component);
				}
				gameObject.transform.m_parent?.m_children.Remove(gameObject.transform);
				s_objects.Remove(gameObject);
			} else if (obj is Component) {
				Component component = (Component)obj;
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null) {
					Disable(behaviour);
					if (behaviour.m_awoken) {
						Call(behaviour, "OnDestroy");
					}
					s_behaviours.Remove(behaviour);
				}
				s_colliders.Remove(component as Collider);
				component.gameObject.m_components.Remove(component);
			}
			obj.m_destroyed = true;
		}

		/// <summary>
		/// Sends OnTriggerEnter once per new contact, to the behaviours on both objects, for the
		/// colliders whose objects listen for it.
		/// </summary>
		private static void SendContacts() {
			HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
			Collider[] colliders = s_colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
			foreach (Collider listener in colliders.Where(c => c.GetComponents<MonoBehaviour>().Any(b => FindMethod(b.GetType(), "OnTriggerEnter") != null))) {
				Bounds bounds = listener.bounds;
				foreach (Collider other in colliders) {
					// Any two overlapping enabled colliders count, whatever isTrigger says and
					// with no Rigidbody, whereas the engine needs a trigger and a Rigidbody on one
					// side.
					if (other != listener && other.gameObject != listener.gameObject && bounds.Intersects(other.bounds)) {
						contacts.Add((listener, other));
						if (!s_contacts.Contains((listener, other))) {
							listener.SendMessage("OnTriggerEnter", other);
							other.SendMessage("OnTriggerEnter", listener);
						}
					}
				}
			}
			// Contacts that end are only dropped, and no OnTriggerStay or OnTriggerExit is sent as
			// the engine would.
			s_contacts = contacts;
		}

		private static Action Bind(MonoBehaviour behaviour, string name) {
			MethodInfo method = FindMethod(behaviour.GetType(), name);
			return method == null ? null : (Action)method.CreateDelegate(typeof(Action), behaviour);
		}

		internal static MethodInfo FindMethod(Type type, string name) {
			MethodInfo method;
			if (!s_methods.TryGetValue((type, name), out method)) {
				for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethods(INSTANCE).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				s_methods[(type, name)] = method;
			}
			return method;
		}

		private static void Call(MonoBehaviour behaviour, string name) {
			MethodInfo method = FindMethod(behaviour.GetType(), name);
			if (method != null && method.GetParameters().Length == 0) {
				Call(behaviour, method, null);
			}
		}

		/// <summary>
		/// A script's exception is logged and the frame goes on, as in the engine.
		/// </summary>
		internal static void Call(MonoBehaviour behaviour, MethodInfo method, object[] args) {
			try {
				method.Invoke(behaviour, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		private static void Call(MonoBehaviour behaviour, Action action) {
			try {
				action();
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}
	}
}
