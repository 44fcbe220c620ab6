// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent): nothing is drawn, every control is recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public RectOffset border = new RectOffset(), padding = new RectOffset(), margin = new RectOffset(), overflow = new RectOffset();
		public int fontSize;
		public bool wordWrap, richText = true, stretchWidth = true;
		public float fixedWidth, fixedHeight;
		public GUIStyle() { }
		// Plain text metrics: a character is 0.6 font size wide, a line 1.3 font size high (font size 0 means 12).
		float CharWidth { get { return (fontSize > 0 ? fontSize : 12) * 0.6f; } }
		float LineHeight { get { return (fontSize > 0 ? fontSize : 12) * 1.3f; } }
		public Vector2 CalcSize(GUIContent content)
		{
			string t = content == null ? "" : content.text ?? "";
			float w = 0f; int lines = 0;
			foreach (string l in t.Split('\n')) { w = Mathf.Max(w, l.Length * CharWidth); lines++; }
			float h = lines * LineHeight;
			if (content != null && content.image != null) { w += content.image.width; h = Mathf.Max(h, content.image.height); }
			return new Vector2(fixedWidth > 0f ? fixedWidth : w + padding.horizontal, fixedHeight > 0f ? fixedHeight : h + padding.vertical);
		}
		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0f) return fixedHeight;
			string t = content == null ? "" : content.text ?? "";
			int perLine = Mathf.Max(1, (int)((width - padding.horizontal) / CharWidth)), lines = 0;
			// With wordWrap on, each line breaks every perLine characters wherever words fall,
			// unlike Unity, which breaks at spaces by the font's glyph widths; e.g. width 100,
			// font size 10, no padding gives perLine 16, so a 40-character line takes 3 lines, 39
			// px.
			foreach (string l in t.Split('\n')) lines += wordWrap ? Mathf.Max(1, (l.Length + perLine - 1) / perLine) : 1;
			return lines * LineHeight + padding.vertical;
		}
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	// One control drawn in a GUI pass; rect in screen coordinates, top-left origin.
	public class GuiControlRecord
	{
		public string kind, text, tooltip, style, texture, owner;
		public Rect rect;
		public bool value;
		public float sliderValue, sliderMin, sliderMax;
		public override string ToString()
		{
			return kind + " '" + text + "'" + (string.IsNullOrEmpty(tooltip) ? "" : " tip='" + tooltip + "'") + (string.IsNullOrEmpty(style) ? "" : " style=" + style)
				+ (texture == null ? "" : " tex=" + texture) + " " + rect + " " + owner + (kind == "Toggle" ? " " + value : "")
				+ (kind.EndsWith("Slider") ? " " + sliderValue + " [" + sliderMin + ".." + sliderMax + "]" : "");
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static string tooltip = "";
		public static bool changed, enabled = true;

		static readonly Rect everywhere = new Rect(-1e6f, -1e6f, 2e6f, 2e6f);
		struct Frame { public Vector2 offset; public Rect clip; public int window; public Rect windowRect; }
		static readonly Stack<Frame> groups = new Stack<Frame>();
		static Vector2 offset;
		static Rect clip = everywhere, windowRect;
		static int window = -1, dragWindow = -1;
		static string owner = "", dragOwner, focusKey, nextName, hot;
		static Vector2 dragGrab;
		static List<GuiControlRecord> pass = new List<GuiControlRecord>();
		static readonly Dictionary<string, int> keyCounts = new Dictionary<string, int>();
		static readonly Dictionary<string, string> named = new Dictionary<string, string>();
		internal static string pendingText;
		internal static float GroupWidth { get { return groups.Count == 0 ? Screen.width : clip.width; } }

		// ---- The host's door (the engine's frame loop calls these; scripts don't) ----
		public static List<GuiControlRecord> Controls = new List<GuiControlRecord>();
		public static void BeginPass(Event e) { Event.current = e ?? new Event(); if (Event.current.type == EventType.MouseDown) hot = null; pass = new List<GuiControlRecord>(); keyCounts.Clear(); named.Clear(); }
		public static void BeginBehaviour(string ownerName)
		{
			RunWindows();
			owner = ownerName ?? ""; groups.Clear(); offset = Vector2.zero; clip = everywhere; window = -1; nextName = null;
			color = backgroundColor = contentColor = Color.white; enabled = true; changed = false; tooltip = ""; GUILayout.Reset();
		}
		public static void EndPass() { RunWindows(); Controls = pass; }
		internal static void Reset() { Controls = new List<GuiControlRecord>(); pass = new List<GuiControlRecord>(); focusKey = null; dragWindow = -1; windows.Clear(); pendingText = null; Event.current = null; }
		// ----

		static Event Ev { get { return Event.current ?? (Event.current = new Event()); } }
		static Rect ToScreen(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }
		static Rect Intersect(Rect a, Rect b)
		{
			float x = Mathf.Max(a.x, b.x), y = Mathf.Max(a.y, b.y);
			return new Rect(x, y, Mathf.Max(0f, Mathf.Min(a.xMax, b.xMax) - x), Mathf.Max(0f, Mathf.Min(a.yMax, b.yMax) - y));
		}
		static bool Hover(Rect screen) { Vector2 m = Ev.mousePosition; return screen.Contains(m) && clip.Contains(m); }
		static GUIContent C(string t) { return new GUIContent(t ?? ""); }
		static GUIContent C(Texture t) { return new GUIContent(t); }
		static string TexName(Texture t) { return t != null ? t.name : null; }

		static GuiControlRecord Record(string kind, GUIContent c, GUIStyle s, string defaultStyle, Rect screen)
		{
			if (nextName != null) nextName = null;
			GuiControlRecord r = new GuiControlRecord { kind = kind, text = c == null ? "" : c.text ?? "", tooltip = c == null ? "" : c.tooltip ?? "",
				style = s != null ? s.name : defaultStyle, texture = c == null ? null : TexName(c.image), rect = Intersect(screen, clip), owner = owner };
			pass.Add(r);
			if (!string.IsNullOrEmpty(r.tooltip) && Hover(screen)) tooltip = r.tooltip;
			return r;
		}

		// Button and Toggle take the MouseDown and fire on the MouseUp inside their rect, if the MouseDown was theirs; the first in code order uses the event.
		static bool Click(Rect screen)
		{
			Event e = Ev;
			if (!enabled || !Hover(screen)) return false;
			string id = owner + "|" + screen;
			if (e.type == EventType.MouseDown) { hot = id; e.Use(); }
			else if (e.type == EventType.MouseUp && hot == id) { e.Use(); changed = true; return true; }
			return false;
		}
		public static bool Button(Rect r, GUIContent c, GUIStyle s) { Rect sr = ToScreen(r); Record("Button", c, s, "button", sr); return Click(sr); }
		public static bool Button(Rect r, string t, GUIStyle s) { return Button(r, C(t), s); }
		public static bool Button(Rect r, string t) { return Button(r, C(t), null); }
		public static bool Button(Rect r, Texture t, GUIStyle s) { return Button(r, C(t), s); }

		/// <summary>
		/// Returns true on any Repaint while the left button is held over it, even if the press
		/// began elsewhere; in Unity the button must have taken the press.
		/// </summary>
		public static bool RepeatButton(Rect r, GUIContent c, GUIStyle s)
		{
			Rect sr = ToScreen(r); Record("RepeatButton", c, s, "button", sr);
			if (!enabled || !Hover(sr)) return false;
			if (Ev.type == EventType.MouseDown || Ev.type == EventType.MouseUp) Ev.Use();
			return Input.GetMouseButton(0) && Ev.type == EventType.Repaint;
		}
		public static bool RepeatButton(Rect r, string t, GUIStyle s) { return RepeatButton(r, C(t), s); }

		public static bool Toggle(Rect r, bool value, GUIContent c, GUIStyle s)
		{
			Rect sr = ToScreen(r); GuiControlRecord rec = Record("Toggle", c, s, "toggle", sr);
			if (Click(sr)) value = !value;
			rec.value = value;
			return value;
		}
		public static bool Toggle(Rect r, bool value, string t, GUIStyle s) { return Toggle(r, value, C(t), s); }

		public static void Label(Rect r, GUIContent c, GUIStyle s) { Record("Label", c, s, "label", ToScreen(r)); }
		public static void Label(Rect r, string t, GUIStyle s) { Label(r, C(t), s); }
		public static void Label(Rect r, string t) { Label(r, C(t), null); }

		public static void DrawTexture(Rect r, Texture t) { Record("DrawTexture", C(t), null, "", ToScreen(r)); }

		// TextField/TextArea: a click inside focuses it (known by owner, kind, screen rect and order); the host's typed text replaces its text.
		static string TextControl(string kind, Rect r, string text, int maxLength, GUIStyle s)
		{
			Rect sr = ToScreen(r); Event e = Ev;
			string key = owner + "|" + kind + "|" + sr; int n; keyCounts.TryGetValue(key, out n); keyCounts[key] = n + 1; key += "#" + n;
			if (nextName != null) named[nextName] = key;
			if (enabled && Hover(sr) && (e.type == EventType.MouseDown || e.type == EventType.MouseUp)) { focusKey = key; e.Use(); }
			if (focusKey == key && pendingText != null && e.type == EventType.KeyDown)
			{
				text = pendingText; pendingText = null; changed = true;
				if (maxLength > 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
			}
			Record(kind, C(text), s, kind.ToLowerInvariant(), sr);
			return text ?? "";
		}
		public static string TextField(Rect r, string text) { return TextControl("TextField", r, text, -1, null); }
		public static string TextField(Rect r, string text, int maxLength, GUIStyle s) { return TextControl("TextField", r, text, maxLength, s); }
		public static string TextArea(Rect r, string text) { return TextControl("TextArea", r, text, -1, null); }
		public static string TextArea(Rect r, string text, GUIStyle s) { return TextControl("TextArea", r, text, -1, s); }
		/// <summary>
		/// Only text controls record the name, and Record clears it for any other control, so
		/// FocusControl finds only text fields; in Unity any named control can be focused.
		/// </summary>
		public static void SetNextControlName(string name) { nextName = name ?? ""; }
		public static void FocusControl(string name) { string k; focusKey = name != null && named.TryGetValue(name, out k) ? k : null; }

		// Sliders: while the mouse is pressed inside, the value follows the mouse (vertical: top is the first bound).
		static float Slider(string kind, Rect r, float value, float first, float second, GUIStyle s, bool horizontal)
		{
			Rect sr = ToScreen(r); Event e = Ev;
			GuiControlRecord rec = Record(kind, C(""), s, kind.ToLowerInvariant(), sr);
			// A MouseDrag over the rect moves the value even if the press began elsewhere, and the
			// thumb style is ignored; in Unity the slider must have taken the press.
			if (enabled && Hover(sr) && (e.type == EventType.MouseDown || e.type == EventType.MouseDrag))
			{
				float t = horizontal ? (e.mousePosition.x - sr.x) / sr.width : (e.mousePosition.y - sr.y) / sr.height;
				value = first + (second - first) * Mathf.Clamp01(t); changed = true;
				if (e.type == EventType.MouseDown) e.Use();
			}
			rec.sliderValue = value; rec.sliderMin = first; rec.sliderMax = second;
			return value;
		}
		public static float HorizontalSlider(Rect r, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) { return Slider("HorizontalSlider", r, value, leftValue, rightValue, slider, true); }
		public static float VerticalSlider(Rect r, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb) { return Slider("VerticalSlider", r, value, topValue, bottomValue, slider, false); }

		// Groups (and areas and windows) offset and clip their contents.
		static void Push(Rect screen, int win)
		{
			groups.Push(new Frame { offset = offset, clip = clip, window = window, windowRect = windowRect });
			offset = new Vector2(screen.x, screen.y); clip = Intersect(clip, screen); window = win;
		}
		static void Pop() { if (groups.Count == 0) return; Frame f = groups.Pop(); offset = f.offset; clip = f.clip; window = f.window; windowRect = f.windowRect; }
		public static void BeginGroup(Rect r) { Push(ToScreen(r), window); }
		public static void EndGroup() { Pop(); }

		// Like Unity, a window's function runs once the script's OnGUI has returned (GUI.Window answers the rect at once)
		static readonly List<Action> windows = new List<Action>();
		static void RunWindows()
		{
			Action[] run = windows.ToArray();
			windows.Clear();
			foreach (Action w in run) try { w(); } catch (Exception e) { EngineHost.Report(e); }
		}
		// Windows are placed in screen space; GUI.DragWindow moves the window while the left button stays held after a press on it.
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent c, GUIStyle s)
		{
			Event e = Ev;
			if (dragWindow == id && dragOwner == owner)
			{
				if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) { r.x = e.mousePosition.x - dragGrab.x; r.y = e.mousePosition.y - dragGrab.y; }
				if (!Input.GetMouseButton(0)) dragWindow = -1;
			}
			Rect at = r;
			windows.Add(() => {
				Frame saved = new Frame { offset = offset, clip = clip };
				offset = Vector2.zero; clip = everywhere;
				Record("Window", c, s, "window", at);
				Push(at, id); windowRect = at;
				try { func(id); }
				finally { Pop(); offset = saved.offset; clip = saved.clip; }
			});
			return r;
		}
		public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle s) { return Window(id, r, func, C(text), s); }
		public static void DragWindow() { DragWindow(new Rect(0, 0, 10000, 10000)); }
		public static void DragWindow(Rect r)
		{
			Event e = Ev;
			if (window < 0 || e.type != EventType.MouseDown || e.button != 0 || !Hover(ToScreen(r))) return;
			dragWindow = window; dragOwner = owner; dragGrab = e.mousePosition - new Vector2(windowRect.x, windowRect.y); e.Use();
		}
	}

	// GUILayout: controls stack top-down inside areas and verticals; a row is the style's fixed size, else 25 px high and the group's width.
	public static class GUILayout
	{
		class Group { public float x, y, width, cursor, extent; public bool area; }
		static readonly Stack<Group> stack = new Stack<Group>();
		internal static void Reset() { stack.Clear(); }

		static Rect Next(GUIStyle s)
		{
			if (stack.Count == 0) stack.Push(new Group { width = GUI.GroupWidth });
			Group g = stack.Peek();
			float w = s != null && s.fixedWidth > 0f ? s.fixedWidth : g.width;
			float h = s != null && s.fixedHeight > 0f ? s.fixedHeight : 25f;
			Rect r = new Rect(g.x, g.y + g.cursor, w, h);
			Advance(g, w, h);
			return r;
		}
		static void Advance(Group g, float w, float h)
		{
			g.cursor += h; g.extent = Mathf.Max(g.extent, w);
		}
		public static void BeginVertical()
		{
			// Outside an area, a top-level vertical clears the stack and starts again at the
			// group's top, so it overlaps controls and verticals laid out before it; Unity places
			// it below them.
			if (stack.Count < 2 && (stack.Count == 0 || !stack.Peek().area)) { stack.Clear(); stack.Push(new Group { width = GUI.GroupWidth }); }
			Group p = stack.Peek();
			stack.Push(new Group { x = p.x, y = p.y + p.cursor, width = p.width });
		}
		public static void EndVertical()
		{
			if (stack.Count < 2 || stack.Peek().area) return;
			Group g = stack.Pop();
			Advance(stack.Peek(), g.extent, g.cursor);
		}
		public static void BeginArea(Rect r) { GUI.BeginGroup(r); stack.Push(new Group { width = r.width, area = true }); }
		public static void EndArea()
		{
			while (stack.Count > 0 && !stack.Peek().area) stack.Pop();
			if (stack.Count > 0) stack.Pop();
			GUI.EndGroup();
		}
		public static bool Button(GUIContent c, GUIStyle s) { return GUI.Button(Next(s), c, s); }
		public static bool Button(string t, GUIStyle s) { return Button(new GUIContent(t ?? ""), s); }
	}
}
