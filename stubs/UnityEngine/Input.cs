// Stand-in for the Unity engine's input (Input, KeyCode, Event, EventType): the host feeds mouse and keys, one edge a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		// What the host asked for, applied in order by BeginFrame: moves at once, then at most one button/key/text edge a frame.
		struct Feed { public int kind, button; public bool held; public Vector3 pos; public KeyCode key; public char ch; public string text; }
		static readonly Queue<Feed> queue = new Queue<Feed>();
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static Vector3 mouse;
		internal static char lastChar;
		internal static bool moved;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int b) { return b >= 0 && b < 3 && held[b]; }
		public static bool GetMouseButtonDown(int b) { return b >= 0 && b < 3 && down[b]; }
		public static bool GetMouseButtonUp(int b) { return b >= 0 && b < 3 && up[b]; }
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(k); }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || down[0] || down[1] || down[2]; } }

		// The host's door (EngineHost calls these).
		internal static void SetMousePosition(Vector3 p) { queue.Enqueue(new Feed { kind = 0, pos = p }); }
		internal static void SetMouseButton(int button, bool isHeld) { queue.Enqueue(new Feed { kind = 1, button = button, held = isHeld }); }
		internal static void PressKey(KeyCode key, char character) { queue.Enqueue(new Feed { kind = 2, key = key, ch = character }); }
		internal static void TypeText(string text) { queue.Enqueue(new Feed { kind = 3, text = text ?? "" }); }
		internal static void Reset()
		{
			queue.Clear(); keysDown.Clear(); keysUp.Clear(); mouse = Vector3.zero; lastChar = '\0';
			for (int i = 0; i < 3; i++) held[i] = down[i] = up[i] = false;
		}
		// Start of a frame: last frame's key presses are released, then queued feeds are applied up to the first edge.
		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keysUp.Clear(); keysUp.UnionWith(keysDown); keysDown.Clear(); lastChar = '\0';
			Vector3 before = mouse;
			while (queue.Count > 0)
			{
				Feed f = queue.Dequeue();
				if (f.kind == 0) { mouse = f.pos; continue; }
				if (f.kind == 1)
				{
					if (f.button < 0 || f.button > 2 || held[f.button] == f.held) continue;
					held[f.button] = f.held; if (f.held) down[f.button] = true; else up[f.button] = true;
				}
				else if (f.kind == 2) { keysDown.Add(f.key); lastChar = f.ch; }
				else GUI.pendingText = f.text;
				break;
			}
			moved = mouse != before;
		}
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12, Ignore = 11 }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;
		public int button, clickCount;
		public KeyCode keyCode;
		public char character;
		public static Event current;
		public void Use() { type = EventType.Used; }

		// The frame's event from the Input state (GUI coordinates: top-left origin).
		public static Event FromInput()
		{
			// Makes one event per call, in this order: a press or release of the lowest changed
			// button, a key press, typed text, a drag, a key release, else Repaint; no Layout
			// event is made, whereas Unity sends Layout and Repaint each frame besides input
			// events.
			Event e = new Event();
			e.mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			for (int b = 0; b < 3; b++)
			{
				if (Input.GetMouseButtonDown(b)) { e.type = EventType.MouseDown; e.button = b; e.clickCount = 1; return e; }
				if (Input.GetMouseButtonUp(b)) { e.type = EventType.MouseUp; e.button = b; e.clickCount = 1; return e; }
			}
			foreach (KeyCode k in Input.keysDown) { e.type = EventType.KeyDown; e.keyCode = k; e.character = Input.lastChar; return e; }
			if (GUI.pendingText != null) e.type = EventType.KeyDown;
			else if (Input.moved && (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))) e.type = EventType.MouseDrag;
			else foreach (KeyCode k in Input.keysUp) { e.type = EventType.KeyUp; e.keyCode = k; }
			return e;
		}
	}
}
