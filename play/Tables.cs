using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene table and the prefab table: for each scene (by build index and name) and each resource path,
/// the objects that the scripts look up or that must exist for them to start, one line each:
///   "path/of/object #Tag: Component Component {field=value, array[]=N}"
/// A leading '!' makes the object inactive. An object that carries a collider gets its own spot in front
/// of the cameras, so that a tap reaches it alone. Unset script fields are filled by the engine stand-in.
/// </summary>
public static partial class Tables
{
	static readonly List<KeyValuePair<string, string[]>> Scenes = new List<KeyValuePair<string, string[]>>();
	static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>();
	static readonly HashSet<string> LeftEmpty = new HashSet<string>();

	/// <summary>A scene at the next build index.</summary>
	static void Scene(string name, params string[] lines) { Scenes.Add(new KeyValuePair<string, string[]>(name, lines)); }
	static void Prefab(string path, params string[] lines) { Prefabs[path] = lines; }
	/// <summary>Fields that the scenes leave empty (None), as the code expects: it falls back when they are null.</summary>
	static void Empty(params string[] fields) { LeftEmpty.UnionWith(fields); }

	static partial void MenuScenes();
	static partial void GameScenes();
	static partial void StoryboardScenes();
	static partial void EditorScenes();
	static partial void ScriptScenes();

	public static void Register()
	{
		if (Scenes.Count == 0)
		{
			Scene("language",
				"GUICamera: Camera {orthographic=true}",
				"languageLoop: languageLoop",
				"arabic: TouchButton BoxCollider",
				"english: TouchButton BoxCollider");
			Empty("TouchButton.CameraRay", "TouchButton.scaledObject");
			MenuScenes();
			GameScenes();
			StoryboardScenes();
			EditorScenes();
			ScriptScenes();
		}
		Engine.Scenes.Clear();
		foreach (var s in Scenes) { string[] lines = s.Value; Engine.Scenes.Add(new KeyValuePair<string, Action>(s.Key, () => Make(lines, false))); }
		Engine.LeftEmpty = new HashSet<string>(LeftEmpty);
		Engine.PrefabList = () => Prefabs.Keys;
		Engine.PrefabLoader = path => Prefabs.ContainsKey(path) ? Engine.BuildPrefab(() => Make(Prefabs[path], true)) : null;
	}

	/// <summary>Makes the objects of one table entry; returns the first one made (a prefab's root).</summary>
	static GameObject Make(string[] lines, bool prefab)
	{
		GameObject first = null;
		var made = new Dictionary<string, GameObject>();
		foreach (string raw in lines)
		{
			string line = raw.Trim();
			bool inactive = line.StartsWith("!");
			if (inactive) line = line.Substring(1);
			string settings = "";
			int brace = line.IndexOf('{');
			if (brace >= 0) { settings = line.Substring(brace + 1).TrimEnd('}', ' '); line = line.Substring(0, brace); }
			int colon = line.IndexOf(':');
			string head = colon >= 0 ? line.Substring(0, colon).Trim() : line.Trim();
			string[] comps = colon >= 0 ? line.Substring(colon + 1).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
			string tag = null;
			int hash = head.IndexOf('#');
			if (hash >= 0) { tag = head.Substring(hash + 1).Trim(); head = head.Substring(0, hash).Trim(); }
			int slash = head.LastIndexOf('/');
			string parentPath = slash >= 0 ? head.Substring(0, slash) : null, name = slash >= 0 ? head.Substring(slash + 1) : head;
			GameObject g;
			if (!made.TryGetValue(head, out g))
			{
				g = new GameObject(name);
				if (parentPath != null) g.transform.SetParentForTable(made[parentPath].transform);
				made[head] = g;
			}
			if (first == null) first = g;
			if (tag != null) g.tag = tag;
			foreach (string c in comps)
			{
				Type t = Engine.FindType(c);
				if (t == null) throw new Exception("table: no component type " + c);
				if (g.GetComponent(t) == null) g.AddComponent(t);
			}
			foreach (string set in settings.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) Set(g, set.Trim(), made);
			// A prefab's root is placed where it is instantiated: it takes no spot.
			if (g.GetComponent<Collider>() != null && g.transform.localPosition == Vector3.zero && !(prefab && g == first)) { g.transform.position = Engine.NextSpot(g); g.transform.localScale = Vector3.one * Engine.SpotScale; }
			if (inactive) g.SetActive(false);
		}
		return first;
	}

	static void Set(GameObject g, string assignment, Dictionary<string, GameObject> made)
	{
		int eq = assignment.IndexOf('=');
		string field = assignment.Substring(0, eq).Trim(), value = assignment.Substring(eq + 1).Trim();
		bool arrayLength = field.EndsWith("[]");
		if (arrayLength) field = field.Substring(0, field.Length - 2);
		if (arrayLength && field.Contains(".")) { Engine.ArrayLengths[field] = int.Parse(value); return; }
		foreach (Component c in g.GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) continue;
			if (arrayLength) { Engine.ArrayLengths[f.DeclaringType.Name + "." + field] = int.Parse(value); return; }
			f.SetValue(c, Parse(f.FieldType, value, made));
			return;
		}
		if (field == "position") { g.transform.position = (Vector3)Parse(typeof(Vector3), value, made); return; }
		if (field == "scale") { g.transform.localScale = (Vector3)Parse(typeof(Vector3), value, made); return; }
		throw new Exception("table: no field " + field + " on " + g.name);
	}

	/// <summary>A value as the scene gives it; an array is its elements separated by spaces, objects by their table paths
	/// (by ';' when an element holds spaces, and by '|' when an element is an array); a serializable class is its first field.</summary>
	static object Parse(Type t, string v, Dictionary<string, GameObject> made)
	{
		bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		if (t.IsArray || list)
		{
			// "Prefabs/*:Enemy" stands for every prefab under Prefabs/ whose root carries an Enemy.
			string[] items = v.Split(new[] { v.Contains('|') ? '|' : v.Contains(';') ? ';' : ' ' }, StringSplitOptions.RemoveEmptyEntries).SelectMany(x => !x.Contains("*:") ? new[] { x }
				: Prefabs.Keys.Where(p => p.StartsWith(x.Remove(x.IndexOf('*'))) && ((GameObject)Resources.Load(p)).GetComponent(Engine.FindType(x.Substring(x.IndexOf(':') + 1))) != null)).ToArray();
			Type e = list ? t.GetGenericArguments()[0] : t.GetElementType();
			Array a = Array.CreateInstance(e, items.Length);
			for (int i = 0; i < items.Length; i++) a.SetValue(Parse(e, items[i], made), i);
			return list ? Activator.CreateInstance(t, a) : a;
		}
		// An object of this table entry by its path, else a prefab by its resource path.
		if (t == typeof(GameObject)) return made.ContainsKey(v) || !Prefabs.ContainsKey(v) ? made[v] : Resources.Load(v);
		if (typeof(Component).IsAssignableFrom(t)) return ((GameObject)Parse(typeof(GameObject), v, made)).GetComponent(t);
		if (t == typeof(string)) return v;
		if (t.IsClass && t.GetCustomAttribute<SerializableAttribute>() != null) { object o = Activator.CreateInstance(t); FieldInfo f = t.GetFields()[0]; f.SetValue(o, Parse(f.FieldType, v, made)); return o; }
		if (t == typeof(bool)) return bool.Parse(v);
		if (t.IsEnum) return Enum.Parse(t, v);
		if (t == typeof(Rect)) { float[] p = v.Split(' ').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray(); return new Rect(p[0], p[1], p[2], p[3]); }
		if (t == typeof(Vector3)) { float[] p = v.Split(' ').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray(); return new Vector3(p[0], p[1], p[2]); }
		return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
	}
}
