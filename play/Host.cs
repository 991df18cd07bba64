/*
 * Runs the game headless. The constructor points Application at the save and data folders, sends
 * the engine's log into Lines and Output, limits script lookup to one assembly and registers the
 * tables. Start loads a scene. Run splits a command line and turns it into touch, mouse or key
 * state in Input. It steps the engine frame by frame while that state holds, then returns only the
 * lines logged meanwhile. Command coordinates are pixels from the top-left corner, which Pt turns
 * into bottom-up screen space. Missing arguments, bad numbers and HostError failures come back as
 * logged lines rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does what the Unity player does for the game: holds the scene and prefab tables (Tables.cs), loads
/// scenes, runs frames and passes the typed commands in as input. Tests drive the same class.
/// Screen coordinates of the commands are pixels from the top-left corner, as GUI rectangles are given.
/// </summary>
public class Host
{
	/// <summary>
	/// Starts as a no-op so that Say and the engine log can call it before a caller assigns a
	/// printer.
	/// </summary>
	public Action<string> Output = s => { };
	/// <summary>
	/// Holds every engine log line and every Say line in order; Run returns the slice added after
	/// its starting count.
	/// </summary>
	public List<string> Lines = new List<string>();
	/// <summary>
	/// Grows with each tap, hold and swipe; the % 10 turns it into finger ids 0 to 9 in turn.
	/// </summary>
	int nextFinger;

	public Host(string saveDir, string dataDir)
	{
		Engine.Reset();
		Application.persistentDataPath = Path.GetFullPath(saveDir);
		Directory.CreateDirectory(Application.persistentDataPath);
		Application.dataPath = Path.GetFullPath(dataDir ?? Path.Combine(RepoRoot(), "data"));
		Engine.ScriptAssemblies.Clear();
		Engine.ScriptAssemblies.Add(typeof(languageLoop).Assembly);
		// The game's log and the host's own messages share Lines, so Run returns both in the order
		// they happened.
		Engine.Log = s => { Lines.Add(s); Output(s); };
		Tables.Register();
	}

	public static string RepoRoot()
	{
		// Walks up from the build output folder to the first ancestor that holds both data/assets
		// and src; the current directory is the fallback when no ancestor does.
		for (string d = AppContext.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
			if (Directory.Exists(Path.Combine(d, "data", "assets")) && Directory.Exists(Path.Combine(d, "src"))) return d;
		return Directory.GetCurrentDirectory();
	}

	public void Start(string scene)
	{
		int index;
		// Null loads build index 0, a numeric string such as "2" loads that index, and any other
		// text is a scene name; the object casts let both branches of the conditional share one
		// type.
		Engine.LoadScene(scene == null ? (object)0 : int.TryParse(scene, out index) ? (object)index : scene);
		// Runs three frames so that the scene has stepped before the first command.
		Frames(3);
	}

	public void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }
	/// <summary>
	/// Rounds to whole frames with a floor of one: at a frame time of 0.02, 0.5 s gives 25 frames
	/// and 0.001 s still gives 1.
	/// </summary>
	public void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime))); }

	/// <summary>Runs one typed command; returns the lines the game logged while it ran.</summary>
	public List<string> Run(string line)
	{
		int from = Lines.Count;
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// The text after the command word, inner spaces kept, which "type" sends whole.
		string rest = line.Trim().Length > a[0].Length ? line.Trim().Substring(a[0].Length).Trim() : "";
		try
		{
			switch (a[0])
			{
				case "wait": Wait(F(a[1])); break;
				// A tap lasts one frame time, so Touch's hold loop runs no frames and goes
				// straight from Began to release.
				case "tap": Touch(Target(a[1]), Engine.FrameTime); break;
				case "hold": Touch(Target(a[1]), F(a[2])); break;
				case "swipe": Swipe(Pt(a[1], a[2]), Pt(a[3], a[4])); break;
				// Start and end are the same point, so Mouse presses and releases without move
				// frames.
				case "click": Mouse(Pt(a[1], a[2]), Pt(a[1], a[2])); break;
				case "drag": Mouse(Pt(a[1], a[2]), Pt(a[3], a[4])); break;
				case "key": Key(a[1]); break;
				case "type": GUI.Typed = rest; Frames(1); break;
				case "move": Move(Target(a[1]), F(a[2]), F(a[3]), a.Length > 4 ? F(a[4]) : 0, a.Length > 5 ? F(a[5]) : 0); break;
				case "show": Show(); break;
				default: Say("unknown command: " + a[0] + " (wait, tap, hold, swipe, click, drag, key, type, move, show)"); break;
			}
		}
		catch (HostError e) { Say(e.Message); }
		catch (IndexOutOfRangeException) { Say("missing argument: " + line); }
		catch (FormatException) { Say("bad number: " + line); }
		// Only this command's lines, counted from where Lines stood before it ran.
		return Lines.Skip(from).ToList();
	}
	/// <summary>
	/// Marks failures meant for the user; Run catches it and logs its message.
	/// </summary>
	class HostError : Exception { public HostError(string m) : base(m) { } }
	void Say(string s) { Lines.Add(s); Output(s); }
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Flips y from top-down to bottom-up: with a screen height of 600, y 100 becomes 500.
	/// </summary>
	static Vector3 Pt(string x, string y) { return new Vector3(F(x), Screen.height - F(y), 0); }

	/// <summary>The screen point where the camera that the object's button casts rays from sees it.</summary>
	public Vector3 ScreenPointOf(GameObject g)
	{
		// Camera order: the button's CameraRay, then the camera of the object named GUICamera,
		// then Camera.main; with none of them, the command fails.
		TouchButton b = g.GetComponent<TouchButton>();
		Camera cam = b != null && b.CameraRay != null ? b.CameraRay : null;
		if (cam == null) { GameObject gui = GameObject.Find("GUICamera"); cam = gui != null ? gui.camera : null; }
		if (cam == null) cam = Camera.main;
		if (cam == null) throw new HostError("no camera sees " + g.name);
		// Aims at the collider's centre when there is one, so that the point lies on what a ray
		// can hit.
		Vector3 p = g.collider != null ? g.collider.bounds.center : g.transform.position;
		Vector3 s = cam.WorldToScreenPoint(p);
		return new Vector3(s.x, s.y, 0);
	}
	GameObject Target(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) throw new HostError("no active object named " + name);
		return g;
	}
	void SetTouch(Vector3 p, Vector2 delta, TouchPhase phase, int finger)
	{
		Input.Touches.Clear();
		Input.Touches.Add(new UnityEngine.Touch { fingerId = finger, position = p, deltaPosition = delta, phase = phase, tapCount = 1, deltaTime = Engine.FrameTime });
		Input.mousePosition = p;
	}
	void Touch(GameObject g, float seconds)
	{
		Vector3 p = ScreenPointOf(g);
		int f = nextFinger++ % 10;
		SetTouch(p, Vector2.zero, TouchPhase.Began, f);
		// Mouse0 goes down with the touch, so handling that reads mouse buttons sees the tap too.
		Input.held.Add(KeyCode.Mouse0); Input.down.Add(KeyCode.Mouse0);
		Frames(1);
		// The Began frame counts toward the hold: five frame times give Began, four Stationary
		// frames (i 1 to 4), then the release.
		for (int i = 1; i < Math.Round(seconds / Engine.FrameTime); i++) { SetTouch(p, Vector2.zero, TouchPhase.Stationary, f); Frames(1); }
		Release(p, f);
	}
	void Release(Vector3 p, int f)
	{
		SetTouch(p, Vector2.zero, TouchPhase.Ended, f);
		Input.held.Remove(KeyCode.Mouse0); Input.up.Add(KeyCode.Mouse0);
		Frames(1);
		// After the Ended frame the touch list is emptied and three idle frames follow, so the
		// game sees no finger before the next command.
		Input.Touches.Clear();
		Frames(3);
	}
	void Swipe(Vector3 from, Vector3 to)
	{
		int f = nextFinger++ % 10, steps = 10;
		SetTouch(from, Vector2.zero, TouchPhase.Began, f);
		Input.held.Add(KeyCode.Mouse0); Input.down.Add(KeyCode.Mouse0);
		Frames(1);
		for (int i = 1; i <= steps; i++)
		{
			// Each frame's delta is one step: going from x 0 to x 100, the touch moves 10 per
			// frame with a delta of 10.
			Vector3 p = Vector3.Lerp(from, to, i / (float)steps), q = Vector3.Lerp(from, to, (i - 1) / (float)steps);
			SetTouch(p, p - q, TouchPhase.Moved, f);
			Frames(1);
		}
		Release(to, f);
	}
	void Mouse(Vector3 from, Vector3 to)
	{
		Input.Touches.Clear();
		Input.mousePosition = from;
		Input.held.Add(KeyCode.Mouse0); Input.down.Add(KeyCode.Mouse0);
		Frames(1);
		// A click (the same point twice) gets no move frames; a drag gets ten.
		int steps = from == to ? 0 : 10;
		for (int i = 1; i <= steps; i++) { Input.mousePosition = Vector3.Lerp(from, to, i / (float)steps); Frames(1); }
		Input.held.Remove(KeyCode.Mouse0); Input.up.Add(KeyCode.Mouse0);
		Frames(1);
		Frames(1);
	}
	/// <summary>Stands in for the engine's physics, which the stand-in lacks: puts the object at (x, y), z kept, and sets its velocity.</summary>
	void Move(GameObject g, float x, float y, float vx, float vy)
	{
		g.transform.position = new Vector3(x, y, g.transform.position.z);
		// Only objects with a Rigidbody get the velocity; the position is set either way.
		if (g.rigidbody != null) g.rigidbody.velocity = new Vector3(vx, vy, 0);
		Frames(1);
	}
	void Key(string name)
	{
		KeyCode k;
		if (!Enum.TryParse(name, true, out k)) throw new HostError("unknown key " + name);
		Input.held.Add(k); Input.down.Add(k);
		Frames(1);
		Input.held.Remove(k); Input.up.Add(k);
		Frames(1);
		Frames(1);
	}

	/// <summary>The loaded scene, what the screen shows (active TextMesh texts, GUI labels and buttons) and the PlayerPrefs.</summary>
	public string Show()
	{
		var o = new List<string>();
		o.Add("scene: " + Application.loadedLevel + " " + Application.loadedLevelName);
		foreach (GameObject g in Engine.Objects().Where(g => g.activeInHierarchy))
		{
			TextMesh t = g.GetComponent<TextMesh>();
			// A TextMesh counts only while its renderer is missing or enabled; line breaks become
			// " / " to keep one output line per text.
			if (t != null && !string.IsNullOrEmpty(t.text) && (g.renderer == null || g.renderer.enabled)) o.Add("text " + PathOf(g) + ": " + t.text.Replace("\n", " / "));
			GUIText gt = g.GetComponent<GUIText>();
			if (gt != null && gt.enabled && !string.IsNullOrEmpty(gt.text)) o.Add("text " + PathOf(g) + ": " + gt.text.Replace("\n", " / "));
		}
		if (GUI.Shown.Count > 0) o.Add("gui: " + string.Join(" ", GUI.Shown));
		// Keys are sorted ordinally, so the output order does not depend on the store's own order.
		o.Add("prefs: " + string.Join(", ", PlayerPrefsView().Select(kv => kv.Key + "=" + kv.Value)));
		foreach (string s in o) Say(s);
		return string.Join("\n", o);
	}
	public static IEnumerable<KeyValuePair<string, object>> PlayerPrefsView()
	{
		// Reads the non-public static Store property of PlayerPrefs by reflection and expects it
		// to be a Dictionary<string, object>.
		var store = (Dictionary<string, object>)typeof(PlayerPrefs).GetProperty("Store", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		return store.OrderBy(kv => kv.Key, StringComparer.Ordinal);
	}
	/// <summary>
	/// The full path from the root, for example HUD/Right_HUD/WeaponText_HUD.
	/// </summary>
	static string PathOf(GameObject g) { return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }
}
