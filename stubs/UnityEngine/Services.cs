// Stand-in for the Unity engine's services: Time, Input (set by the host each frame), PlayerPrefs (a real
// store kept in a file), Application (paths, scene loading through the host), WWW over local files,
// Resources (the host's prefab table, else blank assets), Debug, Screen, Physics (raycasts against
// collider bounds, the plain physics step), LayerMask, Social (no user signs in), GL (records nothing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's services. The host advances Time and fills Input each frame, PlayerPrefs
	/// persists to a text file, and WWW reads local files at once. Resources asks Engine for
	/// prefabs, and Physics raycasts against bounds and sends trigger and collision messages based
	/// on bounds overlap.
	/// </summary>
	public static class Time
	{
		public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1, timeSinceLevelLoad;
		/// <summary>
		/// Returns the raw deltaTime, whereas Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		internal static void Reset() { time = deltaTime = timeSinceLevelLoad = 0; timeScale = 1; }
		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime; timeSinceLevelLoad += deltaTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}
	public enum KeyCode
	{
		None, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, RightShift = 303, LeftShift, RightControl, LeftControl,
		Mouse0 = 323, Mouse1, Menu = 319
	}
	public static class Input
	{
		/// <summary>Set by the host for the coming frame.</summary>
		public static List<Touch> Touches = new List<Touch>();
		public static Vector3 mousePosition;
		public static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static void Reset() { Touches.Clear(); held.Clear(); down.Clear(); up.Clear(); mousePosition = Vector3.zero; }
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		public static int touchCount { get { return Touches.Count; } }
		public static Touch[] touches { get { return Touches.ToArray(); } }
		public static Touch GetTouch(int i) { return Touches[i]; }
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }
	}

	/// <summary>A real store, kept in a file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		internal static Dictionary<string, object> Store
		{
			get
			{
				if (store != null) return store;
				store = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = Uri.UnescapeDataString(p[2]);
						store[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? (object)int.Parse(v) : p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return store;
			}
		}
		public static void Forget() { store = null; }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Store.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string k, object v) { Store[k] = v; Save(); }
		public static void SetInt(string k, int v) { Set(k, v); }
		public static void SetString(string k, string v) { Set(k, v); }
		public static int GetInt(string k) { return GetInt(k, 0); }
		public static int GetInt(string k, int d) { object v; return Store.TryGetValue(k, out v) && v is int ? (int)v : d; }
		public static string GetString(string k) { return GetString(k, ""); }
		public static string GetString(string k, string d) { object v; return Store.TryGetValue(k, out v) && v is string ? (string)v : d; }
		public static bool HasKey(string k) { return Store.ContainsKey(k); }
		public static void DeleteAll() { Store.Clear(); Save(); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public class AsyncOperation : YieldInstruction { public bool isDone { get { return true; } } }
	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-save");
		public static string dataPath = "data";
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void LoadLevel(int i) { Engine.RequestLevel(i); }
		public static void LoadLevel(string n) { Engine.RequestLevel(n); }
		/// <summary>
		/// The level is requested at once and the returned operation always reports done, unlike
		/// Unity's, which completes over later frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string n) { LoadLevel(n); return new AsyncOperation(); }
		/// <summary>
		/// Only logs the address, whereas Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
	}

	/// <summary>Reads local files; jar:file://&lt;dataPath&gt;!/assets/&lt;name&gt; reads &lt;dataPath&gt;/assets/&lt;name&gt;.</summary>
	public class WWW
	{
		public string url, error;
		public byte[] bytes = new byte[0];
		public WWW(string url)
		{
			this.url = url;
			string path = url;
			int bang = path.IndexOf("!/");
			if (path.StartsWith("jar:file://") && bang > 0) path = path.Substring(11, bang - 11) + "/" + path.Substring(bang + 2);
			else if (path.StartsWith("file://")) path = path.Substring(7);
			// The file is read synchronously in the constructor, so isDone is always true, whereas
			// Unity's WWW completes over later frames.
			if (File.Exists(path)) bytes = File.ReadAllBytes(path);
			else error = "Couldn't open file " + path;
		}
		public bool isDone { get { return true; } }
	}

	public static class Resources
	{
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static void Reset() { prefabs.Clear(); }
		internal static Object Blank(Type t, string name)
		{
			if (t == typeof(Texture)) t = typeof(Texture2D);
			if (t == typeof(Texture2D)) return new Texture2D(64, 64) { name = name };
			if (t == typeof(Object) || t.IsAbstract || t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}
		static GameObject Prefab(string path)
		{
			GameObject g;
			if (!prefabs.TryGetValue(path, out g)) prefabs[path] = g = Engine.PrefabLoader(path);
			return g;
		}
		public static Object Load(string path) { return Prefab(path); }
		public static Object Load(string path, Type t)
		{
			GameObject g = Prefab(path);
			if (g != null) return t == typeof(GameObject) || t == typeof(Object) ? (Object)g : g.GetComponent(t);
			string n = path.Substring(path.LastIndexOf('/') + 1);
			return typeof(Texture).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t) || typeof(Material).IsAssignableFrom(t) ? Blank(t, n) : null;
		}
		public static Object[] LoadAll(string path, Type t)
		{
			return Engine.PrefabList().Where(p => p.StartsWith(path.TrimEnd('/') + "/")).Select(p => Load(p, t)).Where(o => o != null).ToArray();
		}
		/// <summary>
		/// Does nothing here, unlike Unity, which frees assets no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object m) { Engine.Log(Convert.ToString(m, CultureInfo.InvariantCulture)); }
		public static void LogWarning(object m) { Engine.Log("[warning] " + m); }
		public static void LogError(object m) { Engine.Log("[error] " + m); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 o, Vector3 d, Color c, float t) { }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size, whereas Unity reports the real screen's dimensions.
		/// </summary>
		public static int width = 1280, height = 800;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	/// <summary>Raycasts against the colliders' bounds; the step moves rigidbodies by their velocity and sends
	/// trigger and collision messages when two enabled colliders' bounds start, go on and stop overlapping.</summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		static HashSet<long> ignored = new HashSet<long>();
		static Dictionary<long, KeyValuePair<Collider, Collider>> touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		static GameObject mouseTarget;
		internal static void Reset() { ignored.Clear(); touching.Clear(); mouseTarget = null; }
		static long Key(Collider a, Collider b) { long x = a.GetInstanceID(), y = b.GetInstanceID(); return x < y ? (x << 32) ^ (uint)y : (y << 32) ^ (uint)x; }
		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { if (ignore) ignored.Add(Key(a, b)); else ignored.Remove(Key(a, b)); }
		static IEnumerable<Collider> Colliders()
		{
			return Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
		}
		internal static bool RaycastCollider(Collider c, Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Transform t = c.transform;
			Vector3 lo = t.InverseTransformPoint(ray.origin), ld = t.InverseTransformPoint(ray.origin + ray.direction) - lo;
			float lt;
			if (ld.sqrMagnitude < 1e-12f || !c.LocalRaycast(new Ray(lo, ld), out lt)) return false;
			Vector3 p = t.TransformPoint(lo + ld.normalized * lt);
			float d = Vector3.Distance(ray.origin, p);
			if (d > distance) return false;
			// The normal is just the reversed ray direction, not the surface normal Unity reports.
			hit.point = p; hit.distance = d; hit.collider = c; hit.normal = -ray.direction;
			return true;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				RaycastHit h;
				if (((1 << c.gameObject.layer) & layerMask) != 0 && RaycastCollider(c, ray, out h, distance)) hits.Add(h);
			}
			return hits.ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] all = RaycastAll(ray, distance, layerMask);
			hit = all.OrderBy(h => h.distance).FirstOrDefault();
			return all.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }

		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Engine.Objects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList()) r.Integrate(dt);
			var cols = Colliders().Select(c => new KeyValuePair<Collider, Bounds>(c, c.bounds)).OrderBy(p => p.Value.min.x).ToList();
			var now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count && cols[j].Value.min.x <= cols[i].Value.max.x; j++)
				{
					Collider a = cols[i].Key, b = cols[j].Key;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ra == rb) || !cols[i].Value.Intersects(cols[j].Value)) continue;
					long k = Key(a, b);
					if (!ignored.Contains(k)) now[k] = new KeyValuePair<Collider, Collider>(a, b);
				}
			foreach (var p in now) Contact(p.Value.Key, p.Value.Value, touching.ContainsKey(p.Key) ? "Stay" : "Enter");
			foreach (var p in touching) if (!now.ContainsKey(p.Key)) Contact(p.Value.Key, p.Value.Value, "Exit");
			touching = now;
		}
		static void Contact(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			foreach (var pair in new[] { new[] { a, b }, new[] { b, a } })
			{
				Collider self = pair[0], other = pair[1];
				// A collider that a script turned off (or whose object it deactivated) earlier in this step reports nothing more, as in Unity.
				if (self.destroyed || other.destroyed || self.gameObject == null || !self.enabled || !other.enabled || !self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) continue;
				object arg = other;
				if (!trigger)
				{
					Vector3 pt = other.bounds.center;
					arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = pt, normal = (self.bounds.center - pt).normalized, thisCollider = self, otherCollider = other } } };
				}
				string m = (trigger ? "OnTrigger" : "OnCollision") + phase;
				Engine.Send(self.gameObject, m, arg);
				Rigidbody r = self.attachedRigidbody;
				if (r != null && r.gameObject != self.gameObject) Engine.Send(r.gameObject, m, arg);
			}
		}
		/// <summary>OnMouseDown, OnMouseDrag and OnMouseUp for the collider under the mouse, seen from the main camera.</summary>
		internal static void MouseEvents()
		{
			Camera cam = Camera.main;
			if (Input.GetMouseButtonDown(0) && cam != null)
			{
				RaycastHit h;
				mouseTarget = Raycast(cam.ScreenPointToRay(Input.mousePosition), out h) ? h.collider.gameObject : null;
				if (mouseTarget != null) Engine.Send(mouseTarget, "OnMouseDown", null);
			}
			else if (Input.GetMouseButton(0) && mouseTarget != null && !mouseTarget.destroyed) Engine.Send(mouseTarget, "OnMouseDrag", null);
			if (Input.GetMouseButtonUp(0) && mouseTarget != null)
			{
				if (!mouseTarget.destroyed) Engine.Send(mouseTarget, "OnMouseUp", null);
				mouseTarget = null;
			}
		}
	}

	/// <summary>
	/// Returns 0 without attaching the thread, which Unity does attach.
	/// </summary>
	public static class AndroidJNI { public static int AttachCurrentThread() { return 0; } }
	public static class GL
	{
		public const int LINES = 1;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
		public static void Color(Color c) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { string userName { get; } string id { get; } bool underage { get; } void Authenticate(Action<bool> callback); }
}

namespace UnityEngine
{
	/// <summary>Unity's social API: no user signs in on this machine.</summary>
	public static class Social
	{
		class NoUser : SocialPlatforms.ILocalUser
		{
			public string userName { get { return ""; } }
			public string id { get { return ""; } }
			public bool underage { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}
		public static SocialPlatforms.ILocalUser localUser = new NoUser();
		public static void ShowAchievementsUI() { Debug.Log("[Social] no user is signed in"); }
	}
}
