// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIUtility, Event, GUIStyle, GUIContent):
// rectangles are laid out as given; a Button is true when the mouse went up inside it this frame,
// RepeatButton while the mouse is held inside it, Toggle flips on a click inside, TextField gives the
// text the host typed while it has focus; Window, ScrollView and Group offset their contents; Label and
// Box record their text so that the host can print what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, Used = 12 }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class Event
	{
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition, delta;
		public int button, clickCount;
		public KeyCode keyCode;
		public char character;
		public bool shift, control, alt;
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; } }
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public void Use() { type = EventType.Used; }
		public static Event current = new Event();
	}
	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string t) { text = t; }
		public GUIContent(Texture i) { image = i; }
		public GUIContent(string t, Texture i) { text = t; image = i; }
		public static GUIContent none = new GUIContent();
	}
	public class GUIStyleState { public Color textColor = Color.white; public Texture2D background; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public Font font;
		public GUIStyle() { }
		public GUIStyle(GUIStyle o) { fontSize = o.fontSize; fontStyle = o.fontStyle; alignment = o.alignment; wordWrap = o.wordWrap; }
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}
	public class GUISkin : Object { public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle(); }
	public class GUILayoutOption { internal float w = -1, h = -1; }
	public static class GUIUtility
	{
		public static int hotControl, keyboardControl;
		public static Vector2 GUIToScreenPoint(Vector2 p) { return p + GUI.Offset; }
		public static Vector2 ScreenToGUIPoint(Vector2 p) { return p - GUI.Offset; }
	}

	public static class GUI
	{
		/// <summary>What the screen shows this frame: labels, boxes and buttons, read by the host's show.</summary>
		public static List<string> Shown = new List<string>();
		/// <summary>Text the host typed for the focused field, taken on the next frame's OnGUI.</summary>
		public static string Typed;
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true, changed;
		public static int depth;
		public static GUISkin skin = new GUISkin();
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static Vector2 Offset;
		static Stack<Vector2> offsets = new Stack<Vector2>();
		static int controlId;
		static Vector2 mouse, downAt;
		static bool down, held, up;
		static Rect? draggingWindow;
		static int dragWindowId = -1, currentWindow = -1;
		static bool typedUsed;
		static Dictionary<int, Rect> windowRects = new Dictionary<int, Rect>();
		// Windows from the bottom up: a new window opens on top, a pressed one comes to the top, and only
		// the top one under the press takes the mouse.
		static List<int> windowOrder = new List<int>();
		static int pressWindow = -1;

		internal static void Reset() { Shown.Clear(); Typed = null; offsets.Clear(); Offset = Vector2.zero; GUIUtility.hotControl = GUIUtility.keyboardControl = 0; dragWindowId = -1; windowRects.Clear(); windowOrder.Clear(); pressWindow = -1; }
		internal static void BeginFrame()
		{
			Shown.Clear();
			controlId = 0;
			mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			down = Input.GetMouseButtonDown(0); up = Input.GetMouseButtonUp(0); held = Input.GetMouseButton(0);
			if (down) downAt = mouse;
			Event e = Event.current = new Event { mousePosition = mouse };
			e.type = down ? EventType.MouseDown : up ? EventType.MouseUp : held ? EventType.MouseDrag : EventType.Repaint;
			if (down && !windowRects.Values.Any(r => r.Contains(mouse))) GUIUtility.keyboardControl = 0;
			if (down)
			{
				pressWindow = -1;
				foreach (int id in windowOrder) if (windowRects.ContainsKey(id) && windowRects[id].Contains(mouse)) pressWindow = id;
				if (windowOrder.Remove(pressWindow)) windowOrder.Add(pressWindow);
			}
			windowRects.Clear();
		}
		internal static void BeginScript() { offsets.Clear(); Offset = Vector2.zero; }
		internal static void EndFrame()
		{
			if (up) dragWindowId = -1;
			if (typedUsed) { Typed = null; typedUsed = false; }
		}

		static Rect Abs(Rect r) { return new Rect(r.x + Offset.x, r.y + Offset.y, r.width, r.height); }
		static bool Hit(Rect r, Vector2 p) { return Abs(r).Contains(p); }
		static int Control(Rect r)
		{
			int id = ++controlId;
			if (down && enabled && Hit(r, mouse)) GUIUtility.hotControl = id;
			return id;
		}
		static string Text(object c) { return c is string ? (string)c : c is GUIContent ? ((GUIContent)c).text : c is Texture ? "[" + ((Texture)c).name + "]" : ""; }

		public static void Label(Rect r, string text) { Shown.Add(text); }
		public static void Label(Rect r, string text, GUIStyle s) { Shown.Add(text); }
		public static void Label(Rect r, Texture t) { }
		public static void Label(Rect r, GUIContent c) { Shown.Add(c.text); }
		public static void Label(Rect r, GUIContent c, GUIStyle s) { Shown.Add(c.text); }
		public static void Box(Rect r, string text) { Shown.Add(text); }
		public static void Box(Rect r, string text, GUIStyle s) { Shown.Add(text); }
		public static void Box(Rect r, GUIContent c) { Shown.Add(c.text); }
		public static void DrawTexture(Rect r, Texture t) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha) { }

		static bool ButtonCore(Rect r, object content)
		{
			Shown.Add("[" + Text(content) + "]");
			Control(r);
			return enabled && up && Hit(r, mouse) && Hit(r, downAt);
		}
		public static bool Button(Rect r, string text) { return ButtonCore(r, text); }
		public static bool Button(Rect r, string text, GUIStyle s) { return ButtonCore(r, text); }
		public static bool Button(Rect r, Texture t) { return ButtonCore(r, t); }
		public static bool Button(Rect r, Texture t, GUIStyle s) { return ButtonCore(r, t); }
		public static bool Button(Rect r, GUIContent c) { return ButtonCore(r, c); }
		public static bool Button(Rect r, GUIContent c, GUIStyle s) { return ButtonCore(r, c); }
		static bool RepeatCore(Rect r, object content)
		{
			Shown.Add("[" + Text(content) + "]");
			Control(r);
			return enabled && held && Hit(r, mouse) && Hit(r, downAt);
		}
		public static bool RepeatButton(Rect r, string text) { return RepeatCore(r, text); }
		public static bool RepeatButton(Rect r, Texture t) { return RepeatCore(r, t); }
		public static bool RepeatButton(Rect r, GUIContent c) { return RepeatCore(r, c); }
		public static bool RepeatButton(Rect r, Texture t, GUIStyle s) { return RepeatCore(r, t); }
		static bool ToggleCore(Rect r, bool value, object content)
		{
			Shown.Add((value ? "[x] " : "[ ] ") + Text(content));
			Control(r);
			if (enabled && up && Hit(r, mouse) && Hit(r, downAt)) { changed = true; return !value; }
			return value;
		}
		public static bool Toggle(Rect r, bool value, string text) { return ToggleCore(r, value, text); }
		public static bool Toggle(Rect r, bool value, string text, GUIStyle s) { return ToggleCore(r, value, text); }
		public static bool Toggle(Rect r, bool value, Texture t) { return ToggleCore(r, value, t); }
		public static bool Toggle(Rect r, bool value, GUIContent c) { return ToggleCore(r, value, c); }
		public static string TextField(Rect r, string text) { return TextField(r, text, int.MaxValue); }
		public static string TextField(Rect r, string text, GUIStyle s) { return TextField(r, text, int.MaxValue); }
		public static string TextField(Rect r, string text, int maxLength, GUIStyle s) { return TextField(r, text, maxLength); }
		public static string TextField(Rect r, string text, int maxLength)
		{
			int id = Control(r);
			if (down && enabled && Hit(r, mouse)) GUIUtility.keyboardControl = id;
			Shown.Add("<" + text + ">");
			if (GUIUtility.keyboardControl == id && Typed != null)
			{
				typedUsed = true; changed = true;
				return Typed.Length > maxLength ? Typed.Substring(0, maxLength) : Typed;
			}
			return text;
		}
		public static float HorizontalSlider(Rect r, float value, float min, float max)
		{
			Control(r);
			if (enabled && held && Hit(r, downAt) && r.width > 0) return Mathf.Clamp(min + (mouse.x - Abs(r).x) / r.width * (max - min), Math.Min(min, max), Math.Max(min, max));
			return value;
		}
		public static float VerticalSlider(Rect r, float value, float top, float bottom)
		{
			Control(r);
			if (enabled && held && Hit(r, downAt) && r.height > 0) return Mathf.Clamp(top + (mouse.y - Abs(r).y) / r.height * (bottom - top), Math.Min(top, bottom), Math.Max(top, bottom));
			return value;
		}

		public delegate void WindowFunction(int id);
		public static Rect Window(int id, Rect r, WindowFunction func, string title) { return WindowCore(id, r, func, title); }
		public static Rect Window(int id, Rect r, WindowFunction func, string title, GUIStyle s) { return WindowCore(id, r, func, title); }
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent title) { return WindowCore(id, r, func, title.text); }
		static Rect WindowCore(int id, Rect r, WindowFunction func, string title)
		{
			if (!string.IsNullOrEmpty(title)) Shown.Add("== " + title + " ==");
			Rect abs = Abs(r);
			windowRects[id] = abs;
			if (!windowOrder.Contains(id)) windowOrder.Add(id);
			bool wasDown = down, wasHeld = held, wasUp = up;
			if (id != pressWindow) down = held = up = false;
			if (down && abs.Contains(mouse) && GUIUtility.hotControl == 0) GUIUtility.hotControl = -1000 - id;
			offsets.Push(Offset);
			Offset = new Vector2(abs.x, abs.y);
			int outer = currentWindow; currentWindow = id;
			Rect result = r;
			try { func(id); }
			finally { Offset = offsets.Pop(); currentWindow = outer; down = wasDown; held = wasHeld; up = wasUp; }
			if (dragWindowId == id && held && !down)
			{
				Vector3 d = Input.mousePosition - lastMouse;
				result = new Rect(r.x + d.x, r.y - d.y, r.width, r.height);
			}
			return result;
		}
		internal static Vector3 lastMouse;
		public static void DragWindow() { DragWindow(new Rect(0, 0, 10000, 10000)); }
		public static void DragWindow(Rect handle)
		{
			if (down && Hit(handle, mouse) && (GUIUtility.hotControl == 0 || GUIUtility.hotControl <= -1000)) dragWindowId = currentWindow;
		}
		public static void FocusWindow(int id) { }
		public static void BringWindowToFront(int id) { }
		public static void BeginGroup(Rect r) { offsets.Push(Offset); Offset += new Vector2(r.x, r.y); }
		public static void EndGroup() { Offset = offsets.Pop(); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view)
		{
			offsets.Push(Offset);
			Offset += new Vector2(position.x - scroll.x, position.y - scroll.y);
			return scroll;
		}
		public static void EndScrollView() { Offset = offsets.Pop(); }
		public static void EndScrollView(bool handleScrollWheel) { EndScrollView(); }
	}
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public struct Matrix4x4 { public static Matrix4x4 identity { get { return new Matrix4x4(); } } public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s) { return identity; } }

	/// <summary>Automatic layout: controls stack down (or across inside BeginHorizontal) from the area's corner.</summary>
	public static class GUILayout
	{
		static Stack<bool> horizontal = new Stack<bool>();
		static Vector2 cursor = new Vector2(8, 20), rowStart;
		internal static void Reset() { horizontal.Clear(); cursor = new Vector2(8, 20); }
		static Rect Next(GUILayoutOption[] o, float w = 160, float h = 22)
		{
			foreach (GUILayoutOption x in o) { if (x.w >= 0) w = x.w; if (x.h >= 0) h = x.h; }
			Rect r = new Rect(cursor.x, cursor.y, w, h);
			if (horizontal.Count > 0 && horizontal.Peek()) cursor.x += w + 4; else cursor.y += h + 4;
			return r;
		}
		public static GUILayoutOption Width(float w) { return new GUILayoutOption { w = w }; }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption { h = h }; }
		public static GUILayoutOption ExpandWidth(bool e) { return new GUILayoutOption(); }
		public static void BeginVertical(params GUILayoutOption[] o) { if (horizontal.Count == 0) cursor = new Vector2(8, 20); horizontal.Push(false); }
		public static void EndVertical() { if (horizontal.Count > 0) horizontal.Pop(); }
		public static void BeginHorizontal(params GUILayoutOption[] o) { if (horizontal.Count == 0) cursor = new Vector2(8, 20); rowStart = cursor; horizontal.Push(true); }
		public static void EndHorizontal() { if (horizontal.Count > 0) horizontal.Pop(); cursor = new Vector2(rowStart.x, rowStart.y + 26); }
		public static void Space(float px) { if (horizontal.Count > 0 && horizontal.Peek()) cursor.x += px; else cursor.y += px; }
		public static void FlexibleSpace() { }
		public static void Label(string text, params GUILayoutOption[] o) { GUI.Label(Next(o), text); }
		public static void Label(Texture t, params GUILayoutOption[] o) { Next(o); }
		// Across a row a button is as wide as its text, so that the row fits its window.
		public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Button(Next(o, horizontal.Count > 0 && horizontal.Peek() ? text.Length * 8 + 16 : 160), text); }
		public static bool Button(Texture t, params GUILayoutOption[] o) { return GUI.Button(Next(o), t); }
		public static bool Toggle(bool v, string text, params GUILayoutOption[] o) { return GUI.Toggle(Next(o), v, text); }
		public static string TextField(string text, params GUILayoutOption[] o) { return GUI.TextField(Next(o), text); }
		public static string TextField(string text, int max, params GUILayoutOption[] o) { return GUI.TextField(Next(o), text, max); }
		public static float HorizontalSlider(float v, float min, float max, params GUILayoutOption[] o) { return GUI.HorizontalSlider(Next(o), v, min, max); }
	}
}
