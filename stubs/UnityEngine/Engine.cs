// Stand-in for the Unity player loop: the scene's objects, component life cycle (Awake, OnEnable, Start,
// Update, FixedUpdate, LateUpdate, OnGUI), coroutines, messages, Instantiate and Destroy, scene
// loading through the host's scene table, the plain physics step, and the placeholders for unset
// scene fields (see shared/DESIGN.md). The host in play/ drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long, where Unity's frame time varies with the real frame
		/// rate.
		/// </summary>
		public const float FrameTime = 0.02f;
		/// <summary>The scale of an object laid at a spot, so that spots do not overlap.</summary>
		public const float SpotScale = 0.3f;
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static int building;
		static float fixedAccumulator;
		static object pendingLevel;
		/// <summary>The object laid at each spot; the spot of a destroyed one is free again.</summary>
		static Dictionary<int, GameObject> spots = new Dictionary<int, GameObject>();
		public static Action<string> Log = s => Console.WriteLine(s);
		/// <summary>The host's scene table: (name, builder) by build index.</summary>
		public static List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		/// <summary>The host's prefab table: a resource path gives a builder of the prefab's object tree.</summary>
		public static Func<string, GameObject> PrefabLoader = p => null;
		public static List<Assembly> ScriptAssemblies = new List<Assembly>();

		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear();
			pendingLevel = null; fixedAccumulator = 0; spots.Clear();
			Time.Reset(); Input.Reset(); GUI.Reset(); Physics.Reset(); Resources.Reset(); PlayerPrefs.Forget();
		}

		internal static void Register(GameObject g) { if (!g.isPrefab) objects.Add(g); }
		public static IEnumerable<GameObject> Objects() { return objects.Where(g => !g.destroyed).ToList(); }
		internal static bool PathMatches(GameObject g, string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			Transform t = g.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i]) return false;
			return !path.StartsWith("/") || t == null;
		}
		public static Type FindType(string name)
		{
			foreach (Assembly a in ScriptAssemblies.Concat(new[] { typeof(Engine).Assembly }))
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- building scenes and prefabs ----
		public static void Build(Action make)
		{
			var before = new HashSet<GameObject>(objects);
			ArrayLengths.Clear();
			building++;
			try { make(); Fill(objects.Where(g => !before.Contains(g)).ToList()); }
			finally { building--; }
			if (building == 0) foreach (GameObject g in objects.Where(g => !before.Contains(g)).ToList()) if (g.activeInHierarchy) Wake(g);
		}
		/// <summary>Makes a prefab: an object tree outside the scene, its unset fields filled.</summary>
		public static GameObject BuildPrefab(Func<GameObject> make)
		{
			GameObject root = null;
			building++;
			try
			{
				root = make();
				var tree = root.transform.Subtree().ToList();
				foreach (GameObject g in tree) { objects.Remove(g); g.isPrefab = true; }
				Fill(tree);
			}
			finally { building--; }
			return root;
		}
		public static Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();
		/// <summary>"Type.field" that the scenes leave empty (None), as the code expects of them.</summary>
		public static HashSet<string> LeftEmpty = new HashSet<string>();
		public static Vector3 NextSpot(GameObject owner)
		{
			int k = 0;
			GameObject held;
			while (spots.TryGetValue(k, out held) && !held.destroyed) k++;
			spots[k] = owner;
			return new Vector3(-7.7f + (k % 45) * 0.35f, 4.6f - (k / 45 % 25) * 0.35f, 10f + k / 1125);
		}
		static bool IsAssetType(Type t) { return typeof(Texture).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t) || typeof(Material).IsAssignableFrom(t) || typeof(AnimationClip).IsAssignableFrom(t); }
		static bool IsFillable(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || IsAssetType(t); }

		static void Fill(List<GameObject> made)
		{
			var queue = new Queue<MonoBehaviour>(made.SelectMany(g => g.components).OfType<MonoBehaviour>());
			int guard = 0;
			while (queue.Count > 0 && guard++ < 5000)
			{
				MonoBehaviour mb = queue.Dequeue();
				FillFields(mb, mb, queue);
			}
		}
		static bool IsSerializableClass(Type t) { return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.GetCustomAttribute<SerializableAttribute>() != null && t.Assembly != typeof(object).Assembly; }
		/// <summary>The public (and [SerializeField]) fields of a script, or of a serializable class it holds, as a scene gives them.</summary>
		static void FillFields(object target, MonoBehaviour mb, Queue<MonoBehaviour> queue)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				string key = f.DeclaringType.Name + "." + f.Name;
				if (f.GetCustomAttribute<NonSerializedAttribute>() != null || f.IsInitOnly || LeftEmpty.Contains(key)) continue;
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (t == typeof(string)) { if (v == null) f.SetValue(target, ""); continue; }
				if (t.IsArray)
				{
					Type e = t.GetElementType();
					Array old = v as Array;
					// An array the scene did not fill: none, or slots that the script made and left empty.
					if (old != null && (e.IsValueType || old.Cast<object>().Any(x => x != null && !(x is Object && (Object)x == null)))) continue;
					int n;
					if (!ArrayLengths.TryGetValue(key, out n)) n = old == null ? 0 : old.Length;
					Array a = Array.CreateInstance(e, n);
					for (int i = 0; i < n; i++)
					{
						if (IsFillable(e)) a.SetValue(Placeholder(mb, f.Name + i, e, queue), i);
						else if (e == typeof(string)) a.SetValue("", i);
						else if (IsSerializableClass(e)) { object o = Activator.CreateInstance(e); FillFields(o, mb, queue); a.SetValue(o, i); }
					}
					f.SetValue(target, a);
					continue;
				}
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				{
					// A list of values the scene holds: the table gives its length, {list[]=N}, as for an array.
					IList l = (IList)(v ?? Activator.CreateInstance(t));
					int n;
					Type e = t.GetGenericArguments()[0];
					if (l.Count == 0 && e.IsValueType && ArrayLengths.TryGetValue(key, out n)) for (int i = 0; i < n; i++) l.Add(Activator.CreateInstance(e));
					f.SetValue(target, l);
					continue;
				}
				if (v == null && IsSerializableClass(t)) { object o = Activator.CreateInstance(t); FillFields(o, mb, queue); f.SetValue(target, o); continue; }
				if (!IsFillable(t) || (v is Object && (Object)v != null)) continue;
				// Unity leaves an unassigned reference null. Here it takes the same-named object
				// found under the script's object or in the scene, or failing that a new
				// placeholder object or blank asset, unless the field is listed in LeftEmpty.
				f.SetValue(target, Find(mb, f.Name, t, f.DeclaringType) ?? Placeholder(mb, f.Name, t, queue));
			}
		}
		static int Depth(GameObject g) { int d = 0; for (Transform t = g.transform.parent; t != null; t = t.parent) d++; return d; }
		/// <summary>The object of the field's name under the script's own object, else in the scene but not
		/// inside another object whose script declares the same field (that one is the other's own).</summary>
		static object Find(MonoBehaviour mb, string name, Type t, Type declaring)
		{
			if (IsAssetType(t)) return null;
			// Only an object that carries the field's type can stand in it, as in the editor.
			Func<GameObject, bool> fits = x => x.name == name && (t == typeof(GameObject) || x.GetComponent(t) != null)
				&& !(x.transform.parent != null && x.transform.parent.GetComponentsInParentOf(declaring).Any(c => c != mb));
			GameObject g = mb.gameObject.transform.Subtree().Skip(1).FirstOrDefault(fits)
				?? (mb.gameObject.isPrefab ? mb.transform.root.Subtree() : objects.Where(x => !x.destroyed && !x.isPrefab)).Where(x => fits(x) && !x.placeholder).OrderBy(Depth).FirstOrDefault();
			if (g == null) return null;
			return t == typeof(GameObject) ? (object)g : g.GetComponent(t);
		}
		static object Placeholder(MonoBehaviour mb, string name, Type t, Queue<MonoBehaviour> queue)
		{
			if (IsAssetType(t)) return Resources.Blank(t, name);
			GameObject g = new GameObject(name, !mb.gameObject.isPrefab);
			g.isPrefab = mb.gameObject.isPrefab;
			g.placeholder = true;
			g.transform.SetParentRaw(mb.transform);
			g.transform.localScale = Vector3.one;
			g.transform.position = NextSpot(g);
			g.transform.rotation = Quaternion.identity;
			Vector3 ps = mb.transform.lossyScale;
			g.transform.localScale = new Vector3(SpotScale / ps.x, SpotScale / ps.y, SpotScale / ps.z);
			building++;
			try
			{
				if (t != typeof(GameObject) && t != typeof(Transform) && t != typeof(BoxCollider))
				{
					Type ct = t == typeof(Collider) ? typeof(BoxCollider) : t == typeof(Renderer) ? typeof(MeshRenderer) : t;
					if (!ct.IsAbstract) g.AddComponent(ct);
				}
				if (g.GetComponent<Collider>() == null) g.AddComponent<BoxCollider>();
			}
			finally { building--; }
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>()) queue.Enqueue(m);
			if (t == typeof(GameObject)) return g;
			return g.GetComponent(t);
		}

		// ---- components and activation ----
		internal static Component AddComponent(GameObject g, Type t)
		{
			foreach (RequireComponent rc in t.GetCustomAttributes<RequireComponent>(true))
				if (g.GetComponent(rc.type) == null) AddComponent(g, rc.type == typeof(Collider) ? typeof(BoxCollider) : rc.type);
			Component c = (Component)Activator.CreateInstance(t, true);
			c.Attach(g);
			g.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				behaviours.Add(mb);
				if (building == 0 && !g.isPrefab && g.activeInHierarchy) WakeBehaviour(mb);
			}
			return c;
		}
		static void Wake(GameObject g) { foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) WakeBehaviour(mb); }
		static void WakeBehaviour(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.go.destroyed || !mb.go.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.enabledCalled && mb.go.activeInHierarchy) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
		}
		static void Sleep(MonoBehaviour mb)
		{
			if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
		}
		internal static void SetActive(GameObject g, bool value, bool recursive)
		{
			var subtree = g.transform.Subtree().ToList();
			var was = subtree.ToDictionary(x => x, x => x.activeInHierarchy);
			g.selfActive = value;
			if (recursive) foreach (GameObject x in subtree) x.selfActive = value;
			if (g.isPrefab || building > 0) return;
			foreach (GameObject x in subtree)
			{
				bool now = x.activeInHierarchy;
				if (now == was[x]) continue;
				if (now) Wake(x);
				else
				{
					foreach (MonoBehaviour mb in x.components.OfType<MonoBehaviour>()) { Sleep(mb); StopCoroutines(mb, null); }
				}
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.go == null || mb.go.isPrefab || building > 0 || !mb.go.activeInHierarchy) return;
			if (mb.enabled) WakeBehaviour(mb); else Sleep(mb);
		}

		// ---- messages ----
		public static MethodInfo FindMethod(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
			methodCache[key] = m;
			return m;
		}
		static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			object r;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) arg = null;
			try { r = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) }); }
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return true;
			}
			if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, name);
			return true;
		}
		public static Func<IEnumerable<string>> PrefabList = () => new string[0];
		/// <summary>As in Unity, an exception in one script is logged and the frame goes on.</summary>
		static void LogException(Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
			Log("[exception] " + e.GetType().Name + ": " + e.Message + " " + at);
		}
		internal static bool Send(GameObject g, string method, object value)
		{
			bool any = false;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed) any |= Call(mb, method, value);
			return any;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = mb, method = method };
			c.stack.Push(routine);
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) c.wait = Time.time + ((WaitForSeconds)y).seconds;
				else c.wait = y;
				return;
			}
			c.done = true;
		}
		static bool Ready(Coroutine c)
		{
			if (c.wait is float) return Time.time >= (float)c.wait - 1e-5f;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
			// Any other yielded value, null included, resumes at the next frame's coroutine pass
			// after Update, so waits such as end of frame or fixed update are not timed as they
			// are in Unity.
			return true;
		}
		internal static void StopCoroutines(MonoBehaviour mb, string method)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == mb && (method == null || c.method == method)) c.done = true;
		}

		// ---- Instantiate and Destroy ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcRoot == null)
			{
				Object copy = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>();
			GameObject root = CopyTree(srcRoot, map);
			root.name = srcRoot.name + "(Clone)";
			root.keep = false;
			foreach (var pair in map.ToList())
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			// A copy of a non-prefab child gets the original's parent, where Unity's Instantiate
			// without a parent puts the copy at the scene root.
			if (srcRoot.transform.parent != null && !srcRoot.isPrefab) root.transform.SetParentRaw(srcRoot.transform.parent);
			if (pos.HasValue) root.transform.position = pos.Value;
			if (rot.HasValue) root.transform.rotation = rot.Value;
			if (building == 0) foreach (GameObject g in root.transform.Subtree()) if (g.activeInHierarchy) Wake(g);
			return original is GameObject ? (Object)root : (Object)map[original];
		}
		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, true);
			map[src] = g;
			g.tag = src.tag; g.layer = src.layer; g.selfActive = src.selfActive;
			g.components.Clear();
			foreach (Component c in src.components.Where(c => !c.destroyed))
			{
				// The copy's own Transform takes the original's local position, rotation and scale.
				Component n = c is Transform ? g.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(g);
				g.components.Add(n);
				if (n is MonoBehaviour) behaviours.Add((MonoBehaviour)n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, map).transform.SetParentRaw(g.transform);
			return g;
		}
		static object Remap(object v, Dictionary<object, object> map)
		{
			object r;
			if (v != null && map.TryGetValue(v, out r)) return r;
			if (v is Array && v.GetType().GetElementType() != null && !v.GetType().GetElementType().IsPrimitive)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is Array) return ((Array)v).Clone();
			if (v is IList && v.GetType().IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in (IList)v) l.Add(Remap(o, map));
				return l;
			}
			return v;
		}
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			bool engineType = src.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "go" || f.Name == "children" || f.Name == "parentTr" || f.Name == "awoken" || f.Name == "started" || f.Name == "enabledCalled") continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t != typeof(Behaviour)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}
		internal static void Destroy(Object o, float t)
		{
			if (ReferenceEquals(o, null)) return;
			destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, o));
		}
		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (GameObject x in g.transform.Subtree().Reverse().ToList())
				{
					foreach (Component c in x.components.ToList()) DestroyComponent(c);
					x.destroyed = true;
					objects.Remove(x);
				}
				g.transform.SetParentRaw(null);
				return;
			}
			if (o is Component) { DestroyComponent((Component)o); ((Component)o).go.components.Remove((Component)o); return; }
			o.destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.go.activeInHierarchy) Sleep(mb);
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb, null);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// ---- scenes ----
		internal static void RequestLevel(object level) { pendingLevel = level; }
		public static void LoadScene(object level)
		{
			int index = level is int ? (int)level : Scenes.FindIndex(s => s.Key == (string)level);
			if (index < 0 || index >= Scenes.Count) { Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index].Key;
			Time.timeSinceLevelLoad = 0;
			Log("[scene] loaded " + index + " " + Scenes[index].Key);
			Build(Scenes[index].Value);
			foreach (GameObject g in objects.Where(g => g.keep).ToList()) Send(g, "OnLevelWasLoaded", index);
		}

		// ---- one frame ----
		static IEnumerable<MonoBehaviour> Live() { return behaviours.Where(b => !b.destroyed && b.enabled && !b.go.destroyed && !b.go.isPrefab && b.go.activeInHierarchy).ToList(); }
		public static void Step()
		{
			Time.Advance(FrameTime);
			foreach (MonoBehaviour mb in Live()) if (!mb.started && mb.enabled && mb.go.activeInHierarchy) { mb.started = true; Call(mb, "Start"); }
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Physics.MouseEvents();
			// The GUI takes the mouse's release before the scripts' Update, so a control held since the press lets go.
			if (Input.GetMouseButtonUp(0)) GUIUtility.hotControl = 0;
			foreach (MonoBehaviour mb in Live()) if (mb.started && mb.enabled && mb.go.activeInHierarchy) Call(mb, "Update");
			foreach (Coroutine c in coroutines.ToList()) if (!c.done && Ready(c)) Advance(c);
			Player.Tick(Time.deltaTime);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			foreach (MonoBehaviour mb in Live()) if (mb.started && mb.enabled && mb.go.activeInHierarchy) Call(mb, "LateUpdate");
			GUI.BeginFrame();
			// Each script's OnGUI runs once per frame, where Unity calls it several times, once
			// for each layout, repaint and input event.
			foreach (MonoBehaviour mb in Live()) if (mb.started && mb.enabled && mb.go.activeInHierarchy) { GUI.BeginScript(); GUILayout.Reset(); Call(mb, "OnGUI"); }
			GUI.EndFrame();
			GUI.lastMouse = Input.mousePosition;
			foreach (Camera cam in Camera.allCameras) if (cam.enabled) { Camera.current = cam; Send(cam.gameObject, "OnPostRender", null); Camera.current = null; }
			foreach (var d in destroyQueue.Where(d => d.Key <= Time.time + 1e-5f).ToList()) { destroyQueue.Remove(d); DestroyNow(d.Value); }
			Input.EndFrame();
			if (pendingLevel != null) { object l = pendingLevel; pendingLevel = null; LoadScene(l); }
		}
	}
}
