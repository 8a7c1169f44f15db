// Stand-in for Unity's Resources: prefabs are plain text files Resources/<path>.prefab beside the game assembly
// (format in DESIGN.md), read once and cached; sprites, sounds and textures are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Type> componentTypes;

		public static Object Load(string path, Type type)
		{
			if (type == typeof(GameObject))
			{
				if (!prefabs.TryGetValue(path, out var prefab))
				{
					var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
					prefab = File.Exists(file) ? Parse(File.ReadAllLines(file)) : null;
					prefabs[path] = prefab;
				}
				return prefab;
			}
			// Any other type gives a fresh blank named after the last path part, even for a path
			// with no asset, where Unity returns null.
			var blank = (Object)Activator.CreateInstance(type);
			blank.name = path.Substring(path.LastIndexOf('/') + 1);
			return blank;
		}

		/// <summary>
		/// Always empty in this stub, while Unity returns every asset of type T under the path.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

		static GameObject Parse(string[] lines)
		{
			var stack = new List<GameObject>();
			GameObject root = null;
			foreach (var raw in lines)
			{
				var text = raw.TrimEnd();
				if (text.Trim().Length == 0 || text.TrimStart().StartsWith("#")) { continue; }
				int depth = (text.Length - text.TrimStart().Length) / 2;
				text = text.Trim();
				bool inactive = text.StartsWith("-");
				if (inactive) { text = text.Substring(1); }
				int colon = text.IndexOf(" : ");
				var go = new GameObject(colon < 0 ? text : text.Substring(0, colon), true);
				go.SetActiveQuietly(!inactive);
				if (colon >= 0) { AddComponents(go, text.Substring(colon + 3)); }
				if (stack.Count > depth) { stack.RemoveRange(depth, stack.Count - depth); }
				if (depth == 0) { root = root ?? go; } else { go.transform.SetParentQuietly(stack[depth - 1].transform); }
				stack.Add(go);
			}
			return root;
		}

		static void AddComponents(GameObject go, string list)
		{
			int level = 0, start = 0;
			for (int i = 0; i <= list.Length; i++)
			{
				if (i < list.Length && list[i] == '(') { level++; }
				if (i < list.Length && list[i] == ')') { level--; }
				if (i == list.Length || (list[i] == ',' && level == 0))
				{
					AddComponent(go, list.Substring(start, i - start).Trim());
					start = i + 1;
				}
			}
		}

		static void AddComponent(GameObject go, string spec)
		{
			int paren = spec.IndexOf('(');
			var typeName = paren < 0 ? spec : spec.Substring(0, paren);
			var component = go.AddComponent(FindType(typeName.Trim()));
			if (paren < 0) { return; }
			FieldInfo field = null;
			var values = new List<string>();
			foreach (var token in spec.Substring(paren + 1, spec.LastIndexOf(')') - paren - 1).Split(','))
			{
				int eq = token.IndexOf('=');
				if (eq >= 0)
				{
					if (field != null) { field.SetValue(component, Convert(field.FieldType, values)); }
					var fieldName = token.Substring(0, eq).Trim();
					field = component.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						?? throw new InvalidDataException(typeName + " has no field " + fieldName);
					values = new List<string> { token.Substring(eq + 1).Trim() };
				}
				else { values.Add(token.Trim()); }
			}
			if (field != null) { field.SetValue(component, Convert(field.FieldType, values)); }
		}

		static object Convert(Type type, List<string> values)
		{
			if (!type.IsArray) { return ConvertOne(type, string.Join(",", values)); }
			var array = Array.CreateInstance(type.GetElementType(), values.Count);
			for (int i = 0; i < values.Count; i++) { array.SetValue(ConvertOne(type.GetElementType(), values[i]), i); }
			return array;
		}

		static object ConvertOne(Type type, string value)
		{
			if (type == typeof(string)) { return value; }
			if (type.IsEnum) { return Enum.Parse(type, value); }
			if (typeof(Object).IsAssignableFrom(type)) { return Load(value, type); }
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		static Type FindType(string name)
		{
			if (componentTypes == null)
			{
				componentTypes = new Dictionary<string, Type>();
				foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					foreach (var t in types.Where(t => typeof(Component).IsAssignableFrom(t))) { componentTypes[t.Name] = t; }
				}
			}
			return componentTypes.TryGetValue(name, out var type) ? type : throw new InvalidDataException("no component type " + name);
		}
	}
}
