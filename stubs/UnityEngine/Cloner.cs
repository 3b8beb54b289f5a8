// Stand-in for the engine's Instantiate: a deep copy of a hierarchy whose inner references point at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	internal static class Cloner {
		private const BindingFlags INSTANCE = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// Builds the copy outside the scene, copies the fields, then brings it to life, so every
		/// Awake sees its fields set.
		/// </summary>
		internal static Object Instantiate(Object original) {
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool loading = Resources.s_loading;
			Resources.s_loading = true;
			GameObject copy = CopyObject(source, map);
			Resources.s_loading = loading;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			BringToLife(copy);
			return map[original];
		}

		private static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.m_components) {
				if (!(component is Transform)) {
					Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
					clone.m_gameObject = copy;
					copy.m_components.Add(clone);
					map[component] = clone;
				}
			}
			foreach (Transform child in source.transform) {
				GameObject childCopy = CopyObject(child.gameObject, map);
				childCopy.transform.m_parent = copy.transform;
				copy.transform.m_children.Add(childCopy.transform);
			}
			return copy;
		}

		private static void BringToLife(GameObject obj) {
			obj.m_template = false;
			PlayerLoop.Register(obj);
			foreach (Component component in obj.m_components.ToArray()) {
				PlayerLoop.Added(component);
			}
			foreach (Transform child in obj.transform) {
				BringToLife(child.gameObject);
			}
		}

		private static void CopyFields(object source, object copy, Dictionary<Object, Object> map) {
			for (Type type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(INSTANCE)) {
					// Private fields are copied too unless marked NonSerialized, whereas the
					// engine's copy carries only public fields and those marked SerializeField.
					if (!field.IsNotSerialized && !field.IsInitOnly && Copies(field.FieldType)) {
						field.SetValue(copy, CopyValue(field.GetValue(source), map));
					}
				}
			}
		}

		/// <summary>
		/// What the engine would serialise: plain values, objects, lists and arrays of them, and
		/// serializable classes. Any other field keeps the copy's own initial value.
		/// </summary>
		private static bool Copies(Type type) {
			if (type.IsArray) {
				return Copies(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				return Copies(type.GetGenericArguments()[0]);
			}
			// A Dictionary is marked Serializable in .NET, so it passes this test and is copied as
			// well; the engine does not serialise dictionaries, so there the copy keeps its own
			// initial value.
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type));
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map) {
			if (value == null || value is string || value.GetType().IsValueType) {
				return value;
			}
			Object obj = value as Object;
			if ((object)obj != null) {
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			if (value is Array) {
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return array;
			}
			if (value is IList) {
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object element in (IList)value) {
					list.Add(CopyValue(element, map));
				}
				return list;
			}
			object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
