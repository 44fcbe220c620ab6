/*
 * Builds each scene from code after resetting EngineHost. The order is: pitch, cameras, the strip
 * materials and kit textures, the ball, then one prefab per GuiMain prefab field. After those come
 * the drawing shapes, force tester, SaveLoad and GuiMain, and for phone and tablet the app front
 * end. Kit materials are created before the players that use them, and the ball exists before the
 * prefabs that reference it. Every prefab is registered with EngineHost under its own name.
 * Objects are found afterwards by name and tag, which the rest of the game and Runner.Show rely
 * on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Builds the game's scenes in code (no scene files; the art is missing, so meshes and textures are blank placeholders).
// The pitch is 60 wide (touchlines at x = +-30) and 100 long (goal lines at z = +-50), as the scripts assume.
public static class Scenes
{
	/// <summary>
	/// This is the name of the scene most recently built.
	/// </summary>
	public static string Current;
	/// <summary>
	/// This is the Default material that parts without one of their own share, created again on
	/// each build.
	/// </summary>
	static Material plain;

	public static void Build(string scene, string src = null)
	{
		// An unknown name throws before the reset, so the current scene is left as it was.
		if (Array.IndexOf(new[] { "editor", "viewer", "phone", "tablet" }, scene) < 0) throw new ArgumentException("no scene " + scene);
		EngineHost.Reset();
		Current = scene;
		bool app = scene == "phone" || scene == "tablet";
		// A given src is used as it is. Without one, the viewer gets a fixed player URL ending in
		// "?view" and the other scenes get an empty string.
		Application.srcValue = src ?? (scene == "viewer" ? "http://www.production.example/player/board.unity3d?view" : "");
		Application.webSecurityHostUrl = "http://www.production.example/player/";
		if (app) Application.platform = RuntimePlatform.Android;
		plain = Mat("Default");

		BuildPitch();
		BuildCameras();
		StripManager strips = Obj("StripManager").AddComponent<StripManager>();
		foreach (FieldInfo f in typeof(StripManager).GetFields())
			if (f.FieldType == typeof(Material)) f.SetValue(strips, Mat(f.Name.Contains("Strip") ? f.Name + " kit" : f.Name));
		SetKits(strips);

		GameObject ball = MakeBall();
		Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		foreach (FieldInfo f in typeof(GuiMain).GetFields())
			if (f.FieldType == typeof(GameObject) && f.Name.StartsWith("prefab"))
				prefabs[f.Name] = f.Name == "prefabBall" ? ball : MakePrefab(f.Name.Substring(6), strips, ball);

		DrawingManager drawing = Obj("DrawingManager").AddComponent<DrawingManager>();
		drawing.materialSolidWhite = Mat("SolidWhite");
		drawing.trianglePrefab = Shape("Triangle", null);
		drawing.quadrilateralPrefab = Shape("Quadrilateral", null);
		// Only the circle gets a mesh at build time, and the triangle and quadrilateral start
		// without one.
		drawing.circlePrefab = Shape("Circle", Disc());
		GameObject grabber = Obj("Grabber", null, "DrawingGrabber");
		grabber.AddComponent<MeshFilter>().mesh = Disc();
		grabber.AddComponent<MeshRenderer>().material = plain;
		// The 0.5 collider radius matches the radius of the disc.
		grabber.AddComponent<SphereCollider>().radius = 0.5f;
		grabber.AddComponent<Grabber>();
		drawing.prefabGrabber = Prefab(grabber);

		ForceTester tester = Obj("ForceTester").AddComponent<ForceTester>();
		tester.playerPrefab = prefabs["prefabPlayer1"];
		tester.ballPrefab = ball;
		Obj("SaveLoad", null, "SaveLoad").AddComponent<SaveLoad>();

		GuiMain gui = Obj("GuiMain").AddComponent<GuiMain>();
		Fill(gui);
		foreach (KeyValuePair<string, GameObject> p in prefabs) typeof(GuiMain).GetField(p.Key).SetValue(gui, p.Value);
		// Editor and viewer stop here, while the phone and tablet scenes add the app front end.
		if (!app) return;
		gui.statusGuiEnabled = false;
		GameObject guiMan = Obj("GuiMan", null, "GuiMan");
		GameObject front = Obj(scene == "phone" ? "GuiPhone" : "GuiTablet", guiMan);
		Fill(scene == "phone" ? (MonoBehaviour)front.AddComponent<GuiPhone>() : front.AddComponent<GuiTablet>());
		if (scene == "phone") {
			// The phone front end starts inactive and a BootManager is added, while the tablet
			// front end stays active.
			front.active = false;
			Obj("BootManager").AddComponent<BootManager>();
		}
		Obj("iOSInterface").AddComponent<iOSInterface>();
	}

	// The pitch: model with grid, the lines of every pitch type, eye candy, the ground collider, static goals and corner flags
	static void BuildPitch()
	{
		GameObject pitch = Obj("Pitch", null, "Pitch");
		GameObject model = Obj("PitchModel", pitch, "PitchModel");
		Part("Turf", model, null);
		Part("Grid", model, null).active = false;
		GameObject lines = Obj("PitchLines", pitch, "PitchLines");
		Material white = Mat("PitchLine");
		// The layouts are indexed by the numeric value of PitchTypes, so their order must follow
		// the enum, and each enum value needs an entry.
		string[][] layouts = {
			new[] { "Touchlines", "GoalLines", "HalfwayLine", "CentreCircle", "PenaltyAreas", "GoalAreas" },
			new[] { "Outline" }, new[] { "Outline", "Divider" }, new[] { "Outline", "Divider1", "Divider2" },
			new[] { "Outline", "HalfwayLine", "Divider" }, new[] { "Box" }, new[] { "Box1", "Box2", "Box3", "Box4" } };
		foreach (PitchManager.PitchTypes type in Enum.GetValues(typeof(PitchManager.PitchTypes))) {
			GameObject layout = Obj(type.ToString(), lines);
			// Each layout is named after its pitch type and holds one part per line, all using the
			// PitchLine material.
			foreach (string line in layouts[(int)type]) Part(line, layout, white);
		}
		GameObject candy = Obj("PitchEyeCandy", pitch, "PitchEyeCandy");
		Part("Stands", candy, null);
		Part("Adverts", candy, null);
		GameObject ground = Obj("PitchCollider", pitch, "PitchCollider");
		BoxCollider box = ground.AddComponent<BoxCollider>();
		// The ground is 100 by 140 with its top at y = 0, reaching 20 past each touchline and goal
		// line.
		box.size = new Vector3(100, 1, 140);
		box.center = new Vector3(0, -0.5f, 0);
		for (int i = 0; i < 2; i++) {
			GameObject goal = Obj("StaticGoal" + (i + 1), pitch, "StaticGoal", new Vector3(0, 0, i == 0 ? 50 : -50));
			// The second goal is turned 180 degrees, so each goal's local +z points away from the
			// pitch.
			goal.transform.rotation = Quaternion.Euler(0, i * 180, 0);
			Part("Frame", goal, null);
			Part("Net", goal, null);
			// The mouth spans local z 0 to 2, so for both goals it lies just beyond its own goal
			// line.
			Box(Obj("GoalMouth", goal, "Goal"), new Vector3(7.32f, 2.44f, 2f), new Vector3(0, 1.22f, 1f));
		}
		for (int i = 0; i < 4; i++) {
			// Flag 1 is at (30, 50), flag 2 at (-30, 50), flag 3 at (30, -50) and flag 4 at (-30,
			// -50).
			GameObject flag = Obj("CornerFlag" + (i + 1), pitch, "StaticFlag", new Vector3(i % 2 == 0 ? 30 : -30, 0, i < 2 ? 50 : -50));
			Part("Pole", flag, null);
			Part("Flag", flag, null);
		}
		// PitchManager is added after the whole pitch hierarchy exists.
		pitch.AddComponent<PitchManager>();
	}

	// Free camera behind a goal, static camera 1 from the side, static camera 2 from above, the ball camera; static camera 1 starts
	static void BuildCameras()
	{
		CameraManager manager = Obj("CameraManager").AddComponent<CameraManager>();
		// The main camera stands 25 up and 65 behind the z = -50 goal, looking at the centre spot.
		manager.main = Cam("CameraMain", new Vector3(0, 25, -65), Quaternion.LookRotation(new Vector3(0, -25, 65)), false);
		manager.main.gameObject.tag = "MainCamera";
		manager.main.gameObject.AddComponent<CameraMain>();
		// The camera at (-60, 45, 0) looks at the centre and is the only one enabled at the start.
		manager.isometric = Cam("CameraIsometric", new Vector3(-60, 45, 0), Quaternion.LookRotation(new Vector3(60, -45, 0)), true);
		manager.isometric.gameObject.AddComponent<CameraOverview>();
		manager.topDown = Cam("CameraTopDown", new Vector3(0, 80, 0), Quaternion.Euler(90, 90, 0), false);
		manager.topDown.gameObject.AddComponent<CameraOverview>();
		// The ball camera's rotation looks back along its offset toward its own origin.
		manager.ball = Cam("BallCam", new Vector3(4, 3.5f, 0), Quaternion.LookRotation(new Vector3(-4, -3.5f, 0)), false);
		manager.ball.gameObject.AddComponent<BallCam>();
	}

	static Camera Cam(string name, Vector3 position, Quaternion rotation, bool on)
	{
		GameObject go = Obj(name, null, null, position);
		go.transform.rotation = rotation;
		Camera camera = go.AddComponent<Camera>();
		camera.fieldOfView = 60;
		camera.enabled = on;
		return camera;
	}

	// Kit textures for the starting team colours (home orange plain, away black stripes), as StripManager names them
	static void SetKits(StripManager s)
	{
		// These are the five outfield model folders, and the first and third kits share
		// footballer1.
		string[] models = { "footballer1", "footballer2", "footballer1", "footballer3", "footballer4" };
		Material[] home = { s.Player1Strip, s.Player1bStrip, s.Player1cStrip, s.Player1dStrip, s.Player1eStrip };
		Material[] away = { s.Player2Strip, s.Player2bStrip, s.Player2cStrip, s.Player2dStrip, s.Player2eStrip };
		for (int i = 0; i < 5; i++) {
			home[i].mainTexture = (Texture)Resources.Load("kits/" + models[i] + "/kit1/kit1_plain");
			away[i].mainTexture = (Texture)Resources.Load("kits/" + models[i] + "/kit2/kit2_stripe");
		}
		// The goalkeepers cross over: home uses kit2 and away uses kit1.
		s.Player1gStrip.mainTexture = (Texture)Resources.Load("kits/goalkeeper/kits/kit2");
		s.Player2gStrip.mainTexture = (Texture)Resources.Load("kits/goalkeeper/kits/kit1");
		// Home shapes and selection markers are orange (1, 0.6, 0), and away ones are black.
		s.Player1Shape.color = s.Player1Select.color = new Color(1, 0.6f, 0);
		s.Player2Shape.color = s.Player2Select.color = Color.black;
	}

	// A GuiMain prefab field (without "prefab"): players, officials and shapes of both teams, else equipment
	static GameObject MakePrefab(string name, StripManager s, GameObject ball)
	{
		if (name == "ActionTarget") {
			GameObject target = Obj(name);
			Part("Marker", target, null);
			return Prefab(target);
		}
		bool official = name.StartsWith("Referee") || name.StartsWith("Linesman");
		// Any name that is neither an official nor a player is built as equipment.
		if (!official && !name.StartsWith("Player")) return Equipment(name);
		// name[6] is the team digit after "Player", so "Player2c" is away with kind "c", and
		// officials always count as home.
		bool home = official || name[6] == '1';
		string kind = official ? "" : name.Substring(7);
		// An official's number comes from a final digit, else 1, so "Linesman3" gives 3 and
		// "Referee" gives 1.
		int n = official && char.IsDigit(name[name.Length - 1]) ? name[name.Length - 1] - '0' : 1;
		Player.PlayerTypes type;
		Material kit;
		if (official) {
			bool referee = name.StartsWith("Referee");
			type = referee ? (n == 1 ? Player.PlayerTypes.Referee : n == 2 ? Player.PlayerTypes.Referee2 : Player.PlayerTypes.Referee3)
				: (n == 1 ? Player.PlayerTypes.Linesman : n == 2 ? Player.PlayerTypes.Linesman2 : Player.PlayerTypes.Linesman3);
			// Linesmen use the referee materials too, numbered the same way.
			kit = Mat("referee" + (n > 1 ? n.ToString() : ""));
			kit.mainTexture = (Texture)Resources.Load("kits/referee" + (n > 1 ? n.ToString() : "") + "/referee_Black");
		} else {
			// The kinds map in order: "" to e become PlayerType1 to 5, g becomes Goalkeeper, sc
			// Circle, sh O, sr and ss Square, and sx X.
			int index = Array.IndexOf(new[] { "", "b", "c", "d", "e", "g", "sc", "sh", "sr", "ss", "sx" }, kind);
			type = new[] { Player.PlayerTypes.PlayerType1, Player.PlayerTypes.PlayerType2, Player.PlayerTypes.PlayerType3,
				Player.PlayerTypes.PlayerType4, Player.PlayerTypes.PlayerType5, Player.PlayerTypes.Goalkeeper, Player.PlayerTypes.Circle,
				Player.PlayerTypes.O, Player.PlayerTypes.Square, Player.PlayerTypes.Square, Player.PlayerTypes.X }[index];
			string team = home ? "Player1" : "Player2";
			// Shapes use the team Shape material, and others use team plus kind plus "Strip", so
			// Player2g takes Player2gStrip.
			kit = (Material)typeof(StripManager).GetField(team + (kind.StartsWith("s") ? "Shape" : kind + "Strip")).GetValue(s);
		}

		GameObject go = Obj(name, null, "Player");
		GameObject model = Obj("PlayerModel", go, "PlayerModel");
		// The collider stands on the ground, with its centre at half the 1.9 height.
		Box(model, new Vector3(0.8f, 1.9f, 0.8f), new Vector3(0, 0.95f, 0));
		Animation animation = model.AddComponent<Animation>();
		// The one-shot clips that "idle" is queued after (signals, kicks, throws): blank placeholders of one second, as the art is missing
		foreach (string clip in ("ref card,ref direct,ref indirect,lines flag up,lines offside 1 2,lines offside 2,lines offside far 2,lines offside near 2,"
			+ "lines swap ltor,lines swap rtol,lines throwin left 2,lines throwin right,goal throw,header,pass idle inside,shoot quick,throwin").Split(','))
			animation.AddClip(new AnimationClip { length = 1f }, clip);
		// The bone chain Bip01, Bip01 Spine1, Bip01 R Hand carries the card, which is hidden until
		// shown.
		GameObject spine = Obj("Bip01 Spine1", Obj("Bip01", model, null, new Vector3(0, 1, 0)), null, new Vector3(0, 0.2f, 0));
		GameObject hand = Obj("Bip01 R Hand", spine, null, new Vector3(0.35f, 0, 0.1f));
		Part("Card", hand, null).renderer.enabled = false;
		// Body is created after Bip01, which makes it child 1 of PlayerModel, as Runner.Show
		// expects. Shapes get only the kit, and players get the kit plus skin.
		Part("Body", model, null).renderer.materials = kind.StartsWith("s") ? new[] { kit } : new[] { kit, Mat("skin") };
		// The selection marker uses the team's Select material and starts hidden.
		Part("Model", Obj("Selected", go), home ? s.Player1Select : s.Player2Select).renderer.enabled = false;
		GameObject highlighter = Obj("Highlighter", go);
		Part("Beam", highlighter, null).renderer.enabled = false;
		Obj("Spotlight", highlighter, null, new Vector3(0, 6, 0)).AddComponent<Light>().enabled = false;
		GameObject text = Obj("PlayerText", go, null, new Vector3(0, 2.3f, 0));
		text.AddComponent<TextMesh>();
		text.AddComponent<MeshRenderer>();
		Player player = go.AddComponent<Player>();
		player.type = type;
		player.home = home;
		player.isShape = kind.StartsWith("s");
		player.ballPrefab = ball;
		return Prefab(go);
	}

	static GameObject MakeBall()
	{
		GameObject ball = Obj("Ball", null, "Ball");
		// The small solid collider is the ball itself, and the larger trigger below makes it
		// easier to click.
		ball.AddComponent<SphereCollider>().radius = 0.09f;
		ball.AddComponent<Rigidbody>().isKinematic = true;
		GameObject model = Part("BallModel", ball, null);
		model.AddComponent<TrailRenderer>().enabled = false;
		SphereCollider click = Obj("BallClickCollider", ball, "BallClickCollider").AddComponent<SphereCollider>();
		click.radius = 0.4f;
		click.isTrigger = true;
		ball.AddComponent<Ball>();
		return Prefab(ball);
	}

	// Equipment: a box model of the piece's size, goals with a Goal-tagged mouth; each turns to face the mouse when placed
	static GameObject Equipment(string name)
	{
		// Prefixes are checked in order, so "Goal7…" is matched before "Goal" and "HurdleHigh"
		// gives 1 by 0.8 by 0.1. Unmatched names get a 0.3 box, 0.45 tall for …Large and 0.15 for
		// …Small.
		Vector3 size = name.StartsWith("Bench") ? new Vector3(4, 1, 0.6f) : name.StartsWith("Goal7") ? new Vector3(5, 2, 2)
			: name.StartsWith("Goal") ? new Vector3(7.32f, 2.44f, 2) : name.StartsWith("Hurdle") ? new Vector3(1, name.EndsWith("High") ? 0.8f : name.EndsWith("Low") ? 0.3f : 0.5f, 0.1f)
			: name.StartsWith("Mannequin") ? new Vector3(0.5f, 1.8f, 0.5f) : name.StartsWith("PoleHor") ? new Vector3(name.EndsWith("Large") ? 2 : 1, 0.3f, 0.05f)
			: name.StartsWith("PoleVert") ? new Vector3(0.05f, name.EndsWith("Large") ? 1.8f : 1.2f, 0.05f) : name.StartsWith("Ladder") ? new Vector3(0.6f, 0.02f, 4)
			: name.StartsWith("DribbleArch") ? new Vector3(1, 0.5f, 0.1f) : name.StartsWith("Flag") ? new Vector3(0.1f, 1.5f, 0.1f)
			: new Vector3(0.3f, name.EndsWith("Large") ? 0.45f : name.EndsWith("Small") ? 0.15f : 0.3f, 0.3f);
		GameObject go = Obj(name);
		// The model's collider stands on the ground at its own height.
		Box(Part("Model", go, null), size, new Vector3(0, size.y / 2, 0));
		// A goal's mouth is 1 deep and lies behind the model, matching the static goals.
		if (name.StartsWith("Goal")) Box(Obj("GoalMouth", go, "Goal"), new Vector3(size.x, size.y, 1), new Vector3(0, size.y / 2, 0.5f));
		go.AddComponent<StaticPitchObject>();
		go.AddComponent<Rotatable>();
		return Prefab(go);
	}

	static GameObject Shape(string name, Mesh mesh)
	{
		GameObject go = Obj(name, null, "Shape", new Vector3(0, 0.01f, 0)); // just above the pitch, as the lines are
		go.AddComponent<MeshFilter>().mesh = mesh;
		go.AddComponent<MeshRenderer>().material = plain;
		go.AddComponent<MeshCollider>().sharedMesh = mesh;
		// The drawing component is chosen by name, and any name other than Triangle or Circle gets
		// Quadrilateral.
		if (name == "Triangle") go.AddComponent<Triangle>();
		else if (name == "Circle") go.AddComponent<Circle>();
		else go.AddComponent<Quadrilateral>();
		return Prefab(go);
	}

	// A flat disc of diameter 1 (the circle drawing is scaled to its size)
	static Mesh Disc()
	{
		// Vertex 0 is the centre, and vertices 1 to 24 lie on the rim at 15-degree steps with
		// radius 0.5.
		Vector3[] v = new Vector3[25];
		int[] t = new int[72];
		for (int i = 0; i < 24; i++) {
			float a = i * Mathf.PI / 12;
			v[i + 1] = new Vector3(Mathf.Cos(a) / 2, 0, Mathf.Sin(a) / 2);
			// Each fan triangle is (centre, next, current), and for i = 23 the next vertex wraps
			// to 1.
			t[i * 3] = 0; t[i * 3 + 1] = (i + 1) % 24 + 1; t[i * 3 + 2] = i + 1;
		}
		Mesh mesh = new Mesh();
		mesh.vertices = v;
		mesh.triangles = t;
		return mesh;
	}

	// Styles and textures of a GUI script, each named after its field
	static void Fill(MonoBehaviour gui)
	{
		foreach (FieldInfo f in gui.GetType().GetFields())
			if (f.FieldType == typeof(GUIStyle)) {
				GUIStyle style = new GUIStyle();
				style.name = f.Name;
				f.SetValue(gui, style);
			} else if (f.FieldType == typeof(Texture)) {
				// Each texture is a blank 4 by 4 image carrying the field's name.
				Texture2D texture = new Texture2D(4, 4);
				texture.name = f.Name;
				f.SetValue(gui, texture);
			}
	}

	static GameObject Prefab(GameObject go)
	{
		EngineHost.MakePrefab(go);
		// Registration is by object name, so two prefabs with the same name share one entry.
		EngineHost.RegisterResource(go.name, go);
		return go;
	}

	static Material Mat(string name)
	{
		Material m = new Material(Shader.Find("Diffuse"));
		m.name = name;
		return m;
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = null, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		// The position is local, so it is relative to the parent, or world space when there is no
		// parent.
		go.transform.localPosition = position;
		return go;
	}

	static GameObject Part(string name, GameObject parent, Material material)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<MeshFilter>();
		// A null material falls back to the shared plain material.
		go.AddComponent<MeshRenderer>().material = material ?? plain;
		return go;
	}

	static void Box(GameObject go, Vector3 size, Vector3 center)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
	}
}
