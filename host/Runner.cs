/*
 * Plays input into the scene that Scenes built, one command line at a time, and advances the
 * engine through EngineHost a frame at a time. Each command becomes mouse moves and clicks, key
 * presses, typed text, waits or SendMessage calls, and most of them end with one or more frames.
 * Calls from the game out to the page or the Android side are printed. Session requests and level
 * loads are queued during a frame and carried out when that frame returns. Engine errors collect
 * in Errors, and the gui and show commands print the recorded controls and the board state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

// Plays the user, the web page and the phone app: runs the host commands against the scene that Scenes built
public class Runner
{
	/// <summary>
	/// Kinds of GUI control that Find prefers when a label matches several controls.
	/// </summary>
	static readonly string[] Clickable = { "Button", "Toggle", "RepeatButton", "TextField", "TextArea", "HorizontalSlider", "VerticalSlider", "Window" };
	readonly TextWriter output;
	/// <summary>
	/// Work raised by engine callbacks while a frame runs, such as session replies and scene
	/// rebuilds, which Frame runs in order after the engine frame returns.
	/// </summary>
	readonly List<Action> afterFrame = new List<Action>();
	/// <summary>
	/// Stays false until the first frame after a build, so that the first command on a fresh scene
	/// is preceded by 0.1 s of frames.
	/// </summary>
	bool started;
	/// <summary>
	/// When this is null, session requests from the page or the app are printed but not answered.
	/// </summary>
	public string Session;
	public readonly List<string> Errors = new List<string>();

	public Runner(TextWriter output)
	{
		this.output = output;
		Hook();
	}

	void Hook()
	{
		EngineHost.ExternalCall = (name, args) => {
			// A null argument array prints as empty parentheses.
			output.WriteLine("page: {0}({1})", name, string.Join(", ", args ?? new object[0]));
			// The reply is queued rather than sent here, so it arrives after the frame that asked
			// for it.
			if (name == "SendSessionParams" && Session != null) afterFrame.Add(SendSession);
		};
		EngineHost.AndroidCall = call => {
			output.WriteLine("android: " + call);
			if (call.EndsWith(".sendSessionParams()") && Session != null) afterFrame.Add(SendSession);
		};
		// The level name is lowercased, so it must be one of the four scene names, otherwise Build
		// throws inside the next Frame and that command fails. Clearing started makes the next
		// command wait 0.1 s on the new scene.
		EngineHost.LoadLevel = name => afterFrame.Add(() => {
			Scenes.Build(name.ToLowerInvariant());
			started = false;
		});
		// Engine errors are kept as well as printed, and any of them turns the exit code to 1.
		EngineHost.Error = message => { Errors.Add(message); Console.Error.WriteLine(message); };
	}

	void SendSession()
	{
		GameObject.Find("SaveLoad").SendMessage("ReceiveSessionParams", Session);
	}

	public void Frame()
	{
		EngineHost.Frame();
		started = true;
		// The count is read again on each pass, so an action that queues another has it run in the
		// same drain, first in first out.
		while (afterFrame.Count > 0) {
			Action a = afterFrame[0];
			afterFrame.RemoveAt(0);
			a();
		}
	}

	void Frames(float seconds)
	{
		// The frame count is rounded, so with a FrameTime of 0.02, 1.2 s gives 60 frames and
		// anything under half a frame gives none.
		for (int n = (int)Math.Round(seconds / EngineHost.FrameTime); n > 0; n--) Frame();
	}

	public void Run(string commandLine)
	{
		// Text after a # is a comment, and a line with nothing left does nothing.
		string line = commandLine.Split('#')[0].Trim();
		if (line.Length == 0) return;
		if (!started) Frames(0.1f); // the board is drawn and laid out before the user acts
		// For example, "click Save As 2" gives w = click, Save, As, 2 and rest = "Save As 2",
		// which keeps its inner spaces.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0]) {
			case "click": Click(rest); break;
			// Button 0 is the left mouse button and 1 is the right; coordinates are parsed with
			// the invariant culture.
			case "pitch": Pitch(F(w[1]), F(w[2]), 0, 1); break;
			case "rpitch": Pitch(F(w[1]), F(w[2]), 1, 1); break;
			case "dblpitch": Pitch(F(w[1]), F(w[2]), 0, 2); break;
			case "drag": // drag X1 Z1 X2 Z2 on the pitch, or drag LABEL DX DY: a GUI control pulled DX, DY screen pixels (right, down)
				float x1;
				// If the first argument reads as a number, this is the pitch form. Otherwise the
				// last two words are DX and DY and everything between is the label, so "drag
				// Volume 40 0" pulls the control "Volume" 40 pixels right.
				if (float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x1)) Drag(x1, F(w[2]), F(w[3]), F(w[4]));
				else Click(string.Join(" ", w, 1, w.Length - 3), F(w[w.Length - 2]), F(w[w.Length - 1]));
				break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				// Return and KeypadEnter type a newline, KeyCode values below Delete double as
				// their ASCII character, and any other key types no character.
				EngineHost.PressKey(key, key == KeyCode.Return || key == KeyCode.KeypadEnter ? '\n' : key < KeyCode.Delete ? (char)key : '\0');
				Frame(); Frame();
				break;
			// The text is sent as written, apart from the trimmed ends.
			case "type": EngineHost.TypeText(rest); Frame(); break;
			case "wait": Frames(F(w[1])); break;
			case "send": Send(w); break;
			case "gui":
				foreach (GuiControlRecord c in EngineHost.Controls) output.WriteLine(Describe(c));
				break;
			case "show": output.Write(Show()); break;
			default: throw new ArgumentException("unknown command: " + line);
		}
	}

	// A GUI control by text, tooltip, style or texture name, Nth match: a button or field of the last pass, else of the next (any control)
	void Click(string label, float dx = 0, float dy = 0)
	{
		List<(string, int)> tries = new List<(string, int)>();
		int sp = label.LastIndexOf(' '), n;
		if (label.StartsWith("\"")) {
			int end = label.IndexOf('"', 1);
			string rest = label.Substring(end + 1).Trim();
			tries.Add((label.Substring(1, end - 1), rest.Length > 0 ? int.Parse(rest) : 1));
		} else {
			tries.Add((label, 1));
			if (sp > 0 && int.TryParse(label.Substring(sp + 1), out n)) tries.Add((label.Substring(0, sp), n));
		}
		GuiControlRecord c = null;
		// Pass 0 searches the controls recorded in the last frame and accepts only clickable
		// kinds. Pass 1 plays one frame first and also accepts non-clickable kinds when no
		// clickable one matches.
		for (int pass = 0; pass < 2 && c == null; pass++) {
			if (pass == 1) Frame();
			foreach ((string, int) t in tries) if ((c = Find(t.Item1, t.Item2, pass == 0)) != null) break;
		}
		if (c == null) throw new ArgumentException("no control " + label);
		// GUI rects count y down from the top while the mouse counts y up from the bottom, so a
		// rect at y 100, height 20, on a 600-pixel screen gives a mouse y of 490.
		Vector3 at = new Vector3(c.rect.x + c.rect.width / 2, Screen.height - (c.rect.y + c.rect.height / 2), 0);
		EngineHost.SetMousePosition(at);
		// The mouse rests on the control for a frame before the button goes down, and the press
		// gets a frame of its own.
		Frame();
		EngineHost.SetMouseButton(0, true);
		Frame();
		// A drag moves in ten equal steps, and DY is negated because the mouse y grows upward
		// while DY counts down.
		for (int i = 1; i <= 10 && (dx != 0 || dy != 0); i++) {
			EngineHost.SetMousePosition(at + new Vector3(dx * i / 10, -dy * i / 10, 0));
			Frame();
		}
		EngineHost.SetMouseButton(0, false);
		Frame();
	}

	GuiControlRecord Find(string label, int n, bool clickableOnly)
	{
		List<GuiControlRecord> found = new List<GuiControlRecord>();
		foreach (GuiControlRecord c in EngineHost.Controls)
			if (c.text == label || c.tooltip == label || c.style == label || c.texture == label) found.Add(c);
		List<GuiControlRecord> active = found.FindAll(c => Array.IndexOf(Clickable, c.kind) >= 0);
		// Non-clickable matches count only when clickable ones are allowed to be skipped and none
		// matched.
		if (active.Count > 0 || clickableOnly) found = active;
		// The index is 1-based, and an index outside the matches gives null so that the caller can
		// try its next reading.
		return n >= 1 && n <= found.Count ? found[n - 1] : null;
	}

	Vector3 ScreenPoint(float x, float z)
	{
		// The active camera of the CameraManager is used when one exists, otherwise Camera.main.
		Camera camera = ObjectManager.cameraManager != null ? ObjectManager.cameraManager.GetActiveCamera() : Camera.main;
		// The point is taken on the ground plane y = 0, and its depth is dropped because a mouse
		// position has none.
		Vector3 p = camera.WorldToScreenPoint(new Vector3(x, 0, z));
		return new Vector3(p.x, p.y, 0);
	}

	// The hand moves to the pitch point and rests 1.2 s, then clicks (twice quickly for a double click)
	void Pitch(float x, float z, int button, int clicks)
	{
		EngineHost.SetMousePosition(ScreenPoint(x, z));
		Frames(1.2f);
		for (int i = 0; i < clicks; i++) {
			EngineHost.SetMouseButton(button, true);
			Frame();
			EngineHost.SetMouseButton(button, false);
			Frame();
		}
		// One more frame follows the last release.
		Frame();
	}

	void Drag(float x1, float z1, float x2, float z2)
	{
		EngineHost.SetMousePosition(ScreenPoint(x1, z1));
		Frames(1.2f);
		EngineHost.SetMouseButton(0, true);
		Frame();
		// Each of the ten steps is a ground point projected again, so the pointer follows the
		// straight ground path from start to end rather than a straight screen line.
		for (int i = 1; i <= 10; i++) {
			EngineHost.SetMousePosition(ScreenPoint(x1 + (x2 - x1) * i / 10, z1 + (z2 - z1) * i / 10));
			Frame();
		}
		EngineHost.SetMouseButton(0, false);
		Frame();
	}

	// send OBJECT METHOD [ARG]: a string for a method taking one (quotes around it are dropped), else a number when it reads as one
	void Send(string[] w)
	{
		GameObject go = GameObject.Find(w[1]);
		if (go == null) throw new ArgumentException("no object " + w[1]);
		// With no argument, the method is sent without a value.
		if (w.Length < 4) { go.SendMessage(w[2]); Frame(); return; }
		string text = string.Join(" ", w, 3, w.Length - 3);
		// Quotes are dropped only when the text both starts and ends with one and is longer than a
		// single character.
		if (text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\"")) text = text.Substring(1, text.Length - 2);
		object arg = text;
		bool takesString = false;
		// The text stays a string if any MonoBehaviour on the object has a method of that name,
		// public or not, taking one string.
		foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
			MethodInfo m = b.GetType().GetMethod(w[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string)) takesString = true;
		}
		int i; float f;
		// Otherwise integer is tried before float, so "3" is sent as 3, "2.5" as 2.5f, and "red"
		// stays a string.
		if (!takesString && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) arg = i;
		else if (!takesString && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) arg = f;
		go.SendMessage(w[2], arg);
		Frame();
	}

	static string Describe(GuiControlRecord c)
	{
		StringBuilder s = new StringBuilder(c.kind);
		// Only the text has its newlines escaped, so each control stays on one line.
		if (!string.IsNullOrEmpty(c.text)) s.Append(" text=\"" + c.text.Replace("\n", "\\n") + "\"");
		if (!string.IsNullOrEmpty(c.tooltip)) s.Append(" tooltip=\"" + c.tooltip + "\"");
		if (!string.IsNullOrEmpty(c.style)) s.Append(" style=" + c.style);
		if (!string.IsNullOrEmpty(c.texture)) s.Append(" texture=" + c.texture);
		if (c.kind == "Toggle") s.Append(" value=" + c.value);
		if (c.kind.EndsWith("Slider")) s.Append(" value=" + N(c.sliderValue) + " min=" + N(c.sliderMin) + " max=" + N(c.sliderMax));
		s.AppendFormat(" rect={0},{1},{2},{3}", N(c.rect.x), N(c.rect.y), N(c.rect.width), N(c.rect.height));
		return s.ToString();
	}

	// The state, one item a line
	public string Show()
	{
		StringBuilder s = new StringBuilder();
		PitchManager pm = ObjectManager.pitchManager;
		GuiMain gm = ObjectManager.guiMain;
		StripManager sm = ObjectManager.stripManager;
		DrawingManager dm = ObjectManager.drawingManager;
		CameraManager cm = ObjectManager.cameraManager;
		List<string> shown = new List<string>();
		// A layout under PitchLines is listed if any of its renderers is enabled, and each name
		// appears only once.
		foreach (Transform layout in GameObject.FindGameObjectWithTag("PitchLines").transform)
			foreach (MeshRenderer r in layout.GetComponentsInChildren<MeshRenderer>()) if (r.enabled && !shown.Contains(layout.name)) shown.Add(layout.name);
		bool candy = Array.Exists(GameObject.FindGameObjectWithTag("PitchEyeCandy").GetComponentsInChildren<MeshRenderer>(), r => r.enabled);
		s.AppendLine("pitch " + pm.pitchType + " lines=" + string.Join(",", shown.ToArray()) + " eyecandy=" + (candy ? "on" : "off")
			+ " linecolour=" + C(GameObject.FindGameObjectWithTag("PitchLines").GetComponentInChildren<MeshRenderer>().sharedMaterial.color));
		s.AppendLine(string.Format("toggles autoplay={0} numbers={1} names={2} hidegoalsflags={3} balltrails={4} movementlines={5} grid={6} repeat={7} slow={8} record={9} tooltips={10} actionwindow={11} cone={12} edit={13} admin={14} gui={15} fullscreen={16}",
			pm.autoPlayOnActionCreation, pm.showPlayerNo, pm.showPlayerName, pm.goalsFlags, pm.ballsHighlighted, pm.showMovementLines, pm.grid,
			pm.repeatPlay, pm.slowMotion, gm.statusRecordMode, Private(gm, "toolTipsEnabled"), gm.showDebugWindow, Private(gm, "coneColor"),
			gm.editMode, gm.adminMode, gm.statusGuiEnabled, Screen.fullScreen));
		Camera cam = cm.GetActiveCamera();
		s.AppendLine(string.Format("camera {0} position={1} rotation={2} fov={3}", cm.GetActiveType(), V(cam.transform.position), V(cam.transform.eulerAngles), N(cam.fieldOfView)));
		s.AppendLine(string.Format("timeline time={0} playing={1} paused={2} length={3}", N(pm.timeLine), pm.playing, pm.paused, N(pm.TimelineMaxLength())));
		s.AppendLine(string.Format("kits home={0} {1} away={2} {3}", sm.Team1Color, sm.Team1Type, sm.Team2Color, sm.Team2Type));
		// Each public Material field of StripManager is printed, as a texture name or else a
		// colour.
		foreach (FieldInfo f in typeof(StripManager).GetFields())
			if (f.FieldType == typeof(Material)) s.AppendLine("kit " + f.Name + " " + Look((Material)f.GetValue(sm)));
		foreach (PitchObjectInitiliser o in pm.initilisationObjects) {
			GameObject c = o.clone;
			// An initialisation entry whose clone no longer exists is still listed, marked as
			// gone.
			if (c == null) { s.AppendLine("object " + o.id + " (gone)"); continue; }
			s.Append(string.Format("object {0} {1} position={2} roty={3}", o.id, c.name, V(c.transform.position), N(c.transform.eulerAngles.y)));
			Player p = c.GetComponent<Player>();
			Ball b = c.GetComponent<Ball>();
			if (p != null) {
				// In players built by Scenes, the children of PlayerModel are Bip01 and then Body,
				// so child 1 is the body whose material is the kit.
				Transform body = c.transform.FindChild("PlayerModel").GetChild(1);
				s.Append(string.Format(" player number={0} name=\"{1}\" team={2} type={3} highlight={4} touchline={5} connector={6} strip={7}",
					p.playerNumber, p.playerName, p.home ? "home" : "away", p.type, p.playerHighlighted, p.touchlineConnected,
					p.connectorPlayer != null && p.connectorPlayer.toPlayer != null ? p.connectorPlayer.toPlayer.id.ToString() : "-",
					p.customStrip ? p.customStripColor + "/" + p.customStripType : "team") + " kit=" + Look(body.renderer.sharedMaterial)
					+ " text=\"" + c.transform.FindChild("PlayerText").GetComponent<TextMesh>().text + "\"");
				// The card is found by name among all descendants, wherever it sits under the
				// hand.
				Renderer card = Array.Find(c.GetComponentsInChildren<Transform>(), t => t.name == "Card").renderer;
				s.Append(" anim=\"" + c.transform.FindChild("PlayerModel").animation.lastPlayed + "\" card=" + (card.enabled ? C(card.sharedMaterial.color) : "off"));
			}
			if (b != null) {
				// The holder is the Player on the ball's parent, if it has one.
				Player holder = c.transform.parent != null ? c.transform.parent.GetComponent<Player>() : null;
				s.Append(" ball holder=" + (holder != null ? holder.id.ToString() : "-") + " trail=" + c.transform.FindChild("BallModel").GetComponent<TrailRenderer>().enabled);
			}
			s.AppendLine();
		}
		for (int i = 0; i < pm.actionStore.Count; i++) {
			PlayerAction a = pm.actionStore[i];
			s.Append(string.Format("action {0} player={1} {2} \"{3}\" start={4} duration={5} target={6}", i, a.player != null ? a.player.id.ToString() : "-",
				a.GetType().Name, a.title, N(a.start), N(a.duration), V(a.target)));
			PlayerMovementAction m = a as PlayerMovementAction;
			if (m != null) s.Append(" speed=" + N(m.movementSpeed) + " rotation=" + N(m.rotation));
			PlayerBallAction ba = a as PlayerBallAction;
			if (ba != null) s.Append(string.Format(" force={0} height={1} speed={2} curve={3} receiver={4}", ba.kickInfo != null ? N(ba.kickInfo.force) : "-",
				N(ba.height), N(ba.speed), N(ba.curve), ba.receiver != null ? ba.receiver.id.ToString() : "-"));
			// Kick details are printed only when the action has kick info.
			if (ba != null && ba.kickInfo != null) s.Append(string.Format(" kick={0} bounces={1} direction={2}", ba.kickInfo.kickType, ba.kickInfo.expectedBounces, V(ba.kickInfo.direction)));
			s.AppendLine();
		}
		foreach (PitchLine l in dm.lines) s.AppendLine(string.Format("drawing {0} colour={1} arrow={2} points={3} look={4} head={5}", l.type, l.color, l.arrowHead != null, Points(l.points),
			Look(l.line.material), l.arrowHead != null ? Points(l.arrowHead.vertices) : "-"));
		foreach (PitchLine l in dm.movementLines) s.AppendLine(string.Format("movementline {0} arrow={1} points={2} look={3}", l.type, l.arrowHead != null, Points(l.points), Look(l.line.material)));
		List<PitchDrawing> shapes = new List<PitchDrawing>();
		// Shapes print as all circles, then quadrilaterals, then triangles.
		shapes.AddRange(dm.circles.ToArray()); shapes.AddRange(dm.quadrilaterals.ToArray()); shapes.AddRange(dm.triangles.ToArray());
		foreach (PitchDrawing d in shapes)
			s.AppendLine(string.Format("drawing {0} colour={1} border={2} fill={3} points={4} mesh={5}", d.GetType().Name, d.color, d.outlineColor, Look(d.renderer.sharedMaterial), Points(d.vertices),
				d is Circle ? "-" : Points(d.GetComponent<MeshFilter>().mesh.vertices)));
		foreach (TextBoxDetails t in gm.textAreas)
			s.AppendLine(string.Format("textbox \"{0}\" rect={1},{2},{3},{4} fill={5} font={6} opacity={7} size={8}", t.text.Replace("\n", "\\n"),
				N(t.rect.x), N(t.rect.y), N(t.rect.width), N(t.rect.height), C(t.windowColor), C(t.textStyle.normal.textColor), N(t.opacity), t.fontSize));
		// Newlines are escaped so the debug text stays on one line.
		s.AppendLine("debug \"" + gm.debugWindow.Replace("\n", "\\n") + "\"");
		return s.ToString();
	}

	static object Private(object o, string field)
	{
		return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	static string Look(Material m)
	{
		// A null material prints "-", and a texture name is preferred over the colour.
		return m == null ? "-" : m.mainTexture != null ? m.mainTexture.name : C(m.color);
	}

	static string Points(Vector3[] points)
	{
		List<string> p = new List<string>();
		// A null point array gives an empty string.
		if (points != null) foreach (Vector3 v in points) p.Add(V(v));
		return string.Join(" ", p.ToArray());
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Values with a magnitude under 0.005 print as 0.00, so -0.004 does not show as -0.00, while
	/// 1.234 prints as 1.23, always with a dot.
	/// </summary>
	static string N(float f) { return (Math.Abs(f) < 0.005f ? 0f : f).ToString("0.00", CultureInfo.InvariantCulture); }
	static string V(Vector3 v) { return "(" + N(v.x) + "," + N(v.y) + "," + N(v.z) + ")"; }
	static string C(Color c) { return "(" + N(c.r) + "," + N(c.g) + "," + N(c.b) + "," + N(c.a) + ")"; }
}
