// Stand-in for the engine's Resources: Load reads Resources/<path>.json from the program folder, a plain prefab description, into a template outside the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	/// <summary>
	/// A prefab file is one object: {"name", "active", "pos", "scale", "layer", "components": [{"type",
	/// field: value…}], "children": […]}. A string for a field of object type is a path inside the
	/// prefab ("" is its root), an array of numbers is a vector or a colour, an object fills a plain
	/// class, and a list of {"target", "method"} builds delegates for the method of the component on
	/// the target that has it.
	/// </summary>
	public static class Resources {
		private const BindingFlags INSTANCE = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static bool s_loading;
		private static Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object loaded;
			if (!s_loaded.TryGetValue(path, out loaded)) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
				if (File.Exists(file)) {
					s_loading = true;
					List<(Component, JsonElement)> pending = new List<(Component, JsonElement)>();
					GameObject root = Build(JsonDocument.Parse(File.ReadAllText(file)).RootElement, null, pending);
					s_loading = false;
					foreach ((Component component, JsonElement element) in pending) {
						foreach (JsonProperty property in element.EnumerateObject().Where(p => p.Name != "type")) {
							SetMember(component, property.Name, property.Value, root);
						}
					}
					loaded = root;
				}
				s_loaded[path] = loaded;
			}
			return loaded;
		}

		public static T Load<T>(string path) where T : Object {
			Object loaded = Load(path);
			return loaded is GameObject && typeof(Component).IsAssignableFrom(typeof(T)) ? ((GameObject)loaded).GetComponent<T>() : loaded as T;
		}

		private static GameObject Build(JsonElement element, Transform parent, List<(Component, JsonElement)> pending) {
			GameObject obj = new GameObject(element.GetProperty("name").GetString());
			JsonElement value;
			if (element.TryGetProperty("active", out value)) {
				obj.SetActive(value.GetBoolean());
			}
			if (element.TryGetProperty("layer", out value)) {
				obj.layer = value.GetInt32();
			}
			if (element.TryGetProperty("pos", out value)) {
				obj.transform.localPosition = (Vector3)Convert(value, typeof(Vector3), null);
			}
			if (element.TryGetProperty("scale", out value)) {
				obj.transform.localScale = (Vector3)Convert(value, typeof(Vector3), null);
			}
			obj.transform.m_parent = parent;
			parent?.m_children.Add(obj.transform);
			if (element.TryGetProperty("components", out value)) {
				foreach (JsonElement component in value.EnumerateArray()) {
					string typeName = component.GetProperty("type").GetString();
					Type type = FindType(typeName) ?? throw new InvalidDataException("No component type " + typeName);
					// Unity prefabs may hold two components of one type, but here a second entry
					// of the same type reuses and refills the first. A component already on the
					// object is also filled rather than added again.
					pending.Add((obj.GetComponent(type) ?? obj.AddComponent(type), component));
				}
			}
			if (element.TryGetProperty("children", out value)) {
				foreach (JsonElement child in value.EnumerateArray()) {
					Build(child, obj.transform, pending);
				}
			}
			return obj;
		}

		private static Type FindType(string name) {
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}

		private static void SetMember(object target, string name, JsonElement value, GameObject root) {
			for (Type type = target.GetType(); type != null; type = type.BaseType) {
				FieldInfo field = type.GetField(name, INSTANCE | BindingFlags.DeclaredOnly);
				if (field != null) {
					field.SetValue(target, Convert(value, field.FieldType, root));
					return;
				}
			}
			PropertyInfo property = target.GetType().GetProperty(name) ?? throw new InvalidDataException("No member " + name + " on " + target.GetType().Name);
			property.SetValue(target, Convert(value, property.PropertyType, root));
		}

		private static object Convert(JsonElement value, Type type, GameObject root) {
			if (value.ValueKind == JsonValueKind.Null) {
				return null;
			}
			if (type.IsEnum) {
				return Enum.Parse(type, value.GetString());
			}
			// Unity prefabs may reference outside assets such as materials or sprites. Here an
			// object-typed member can only point at an object inside the same prefab, and a path
			// that names no such object throws.
			if (typeof(Object).IsAssignableFrom(type)) {
				GameObject obj = Find(root, value.GetString());
				return type == typeof(GameObject) ? obj : (object)obj.GetComponent(type);
			}
			if (value.ValueKind == JsonValueKind.Object) {
				object obj = Activator.CreateInstance(type);
				foreach (JsonProperty property in value.EnumerateObject()) {
					SetMember(obj, property.Name, property.Value, root);
				}
				return obj;
			}
			if (value.ValueKind == JsonValueKind.Array && (type.IsArray || type.IsGenericType)) {
				Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
				foreach (JsonElement element in value.EnumerateArray()) {
					list.Add(element.ValueKind == JsonValueKind.Object ? Delegate(element, elementType, root) : Convert(element, elementType, root));
				}
				if (type.IsArray) {
					Array array = Array.CreateInstance(elementType, list.Count);
					list.CopyTo(array, 0);
					return array;
				}
				return list;
			}
			if (value.ValueKind == JsonValueKind.Array) {
				float[] n = value.EnumerateArray().Select(e => e.GetSingle()).ToArray();
				if (type == typeof(Color)) {
					return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
				}
				return type == typeof(Vector2) ? (object)new Vector2(n[0], n[1]) : new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
			}
			if (type == typeof(string)) {
				return value.GetString();
			}
			if (type == typeof(bool)) {
				return value.GetBoolean();
			}
			return System.Convert.ChangeType(value.GetDouble(), type);
		}

		private static object Delegate(JsonElement element, Type type, GameObject root) {
			GameObject target = Find(root, element.GetProperty("target").GetString());
			string method = element.GetProperty("method").GetString();
			MonoBehaviour behaviour = target.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method) != null) ?? throw new InvalidDataException("No method " + method + " on " + target.name);
			return Activator.CreateInstance(type, behaviour, method);
		}

		private static GameObject Find(GameObject root, string path) {
			GameObject obj = root;
			foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries)) {
				obj = obj.transform.m_children.Select(t => t.gameObject).FirstOrDefault(o => o.name == name) ?? throw new InvalidDataException("No object " + path + " in " + root.name);
			}
			return obj;
		}
	}
}
