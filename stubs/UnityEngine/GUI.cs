// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIUtility, Event):
// rectangles are laid out as given; a Button is true when the mouse went up inside it this frame,
// RepeatButton while the mouse is held inside it, Toggle flips on a click inside, TextField gives the
// text the host typed while it has focus; Window, ScrollView and Group offset their contents; Label
// records its text so that the host can print what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, Used = 12 }
	public class Event
	{
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;
		public static Event current = new Event();
	}
	public static class GUIUtility
	{
		public static int hotControl, keyboardControl;
	}

	public static class GUI
	{
		/// <summary>What the screen shows this frame: labels, boxes and buttons, read by the host's show.</summary>
		public static List<string> Shown = new List<string>();
		/// <summary>Text the host typed for the focused field, taken on the next frame's OnGUI.</summary>
		public static string Typed;
		public static bool enabled = true;
		internal static Vector2 Offset;
		static Stack<Vector2> offsets = new Stack<Vector2>();
		static int controlId;
		static Vector2 mouse, downAt;
		static bool down, held, up;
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
		static string Text(object c) { return c is string ? (string)c : c is Texture ? "[" + ((Texture)c).name + "]" : ""; }

		public static void Label(Rect r, string text) { Shown.Add(text); }
		public static void DrawTexture(Rect r, Texture t) { }

		static bool ButtonCore(Rect r, object content)
		{
			Shown.Add("[" + Text(content) + "]");
			Control(r);
			return enabled && up && Hit(r, mouse) && Hit(r, downAt);
		}
		public static bool Button(Rect r, string text) { return ButtonCore(r, text); }
		static bool RepeatCore(Rect r, object content)
		{
			Shown.Add("[" + Text(content) + "]");
			Control(r);
			return enabled && held && Hit(r, mouse) && Hit(r, downAt);
		}
		public static bool RepeatButton(Rect r, Texture t) { return RepeatCore(r, t); }
		static bool ToggleCore(Rect r, bool value, object content)
		{
			Shown.Add((value ? "[x] " : "[ ] ") + Text(content));
			Control(r);
			if (enabled && up && Hit(r, mouse) && Hit(r, downAt)) return !value;
			return value;
		}
		public static bool Toggle(Rect r, bool value, string text) { return ToggleCore(r, value, text); }
		public static string TextField(Rect r, string text, int maxLength)
		{
			int id = Control(r);
			if (down && enabled && Hit(r, mouse)) GUIUtility.keyboardControl = id;
			Shown.Add("<" + text + ">");
			if (GUIUtility.keyboardControl == id && Typed != null)
			{
				typedUsed = true;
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

		public delegate void WindowFunction(int id);
		public static Rect Window(int id, Rect r, WindowFunction func, string title) { return WindowCore(id, r, func, title); }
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
		public static void BeginGroup(Rect r) { offsets.Push(Offset); Offset += new Vector2(r.x, r.y); }
		public static void EndGroup() { Offset = offsets.Pop(); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view)
		{
			offsets.Push(Offset);
			Offset += new Vector2(position.x - scroll.x, position.y - scroll.y);
			return scroll;
		}
		public static void EndScrollView() { Offset = offsets.Pop(); }
	}

	/// <summary>Automatic layout: controls stack down (or across inside BeginHorizontal) from the area's corner.</summary>
	public static class GUILayout
	{
		static Stack<bool> horizontal = new Stack<bool>();
		static Vector2 cursor = new Vector2(8, 20), rowStart;
		internal static void Reset() { horizontal.Clear(); cursor = new Vector2(8, 20); }
		static Rect Next(float w = 160)
		{
			Rect r = new Rect(cursor.x, cursor.y, w, 22);
			if (horizontal.Count > 0 && horizontal.Peek()) cursor.x += w + 4; else cursor.y += 26;
			return r;
		}
		public static void BeginVertical() { if (horizontal.Count == 0) cursor = new Vector2(8, 20); horizontal.Push(false); }
		public static void EndVertical() { if (horizontal.Count > 0) horizontal.Pop(); }
		public static void BeginHorizontal() { if (horizontal.Count == 0) cursor = new Vector2(8, 20); rowStart = cursor; horizontal.Push(true); }
		public static void EndHorizontal() { if (horizontal.Count > 0) horizontal.Pop(); cursor = new Vector2(rowStart.x, rowStart.y + 26); }
		public static void Space(float px) { if (horizontal.Count > 0 && horizontal.Peek()) cursor.x += px; else cursor.y += px; }
		public static void Label(string text) { GUI.Label(Next(), text); }
		// Across a row a button is as wide as its text, so that the row fits its window.
		public static bool Button(string text) { return GUI.Button(Next(horizontal.Count > 0 && horizontal.Peek() ? text.Length * 8 + 16 : 160), text); }
		public static bool Toggle(bool v, string text) { return GUI.Toggle(Next(), v, text); }
		public static string TextField(string text, int max) { return GUI.TextField(Next(), text, max); }
	}
}
