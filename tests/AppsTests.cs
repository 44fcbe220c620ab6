/*
 * Tests the viewer, phone and tablet scenes, scene switching, page-URL modes, DPI scaling and the
 * kick calibration log. Record builds its session through PitchManager directly, because the
 * viewer draws no editing controls. The run it records covers 10 m at 5 m/s, which is 2 s, so a
 * player's x can be checked as 5 m per second of play. The helpers pull the timeline time, player
 * 1's x and the camera line out of the `show` text. Drawn checks both style and tooltip, because
 * many buttons are only named by their tooltip.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Web viewer, phone app, tablet app, scene switch, kick calibration
public class AppsTests
{
	// A recorded session: a home player at the centre spot runs forward to (10, 0) at speed 3, saved as the action menu saves it
	static void Record(Board board)
	{
		RaycastHit at, to;
		// Rays cast straight down from 10 m above (0, 0) and (10, 0) give the pitch hits used for
		// the start spot and the target.
		Physics.Raycast(new Ray(new Vector3(0, 10, 0), Vector3.down), out at);
		Physics.Raycast(new Ray(new Vector3(10, 10, 0), Vector3.down), out to);
		PitchManager pm = ObjectManager.pitchManager;
		pm.PlaceObject(ObjectManager.guiMain.prefabPlayer1, at);
		board.Do("wait 0.1");
		// The player is read back from the pitch manager's first initialisation object, after a
		// frame has run.
		PlayerActionForward run = new PlayerActionForward(pm.initilisationObjects[0].clone.GetComponent<Player>(), to);
		// Speed 3 is 5 m/s.
		run.movementSpeed = 3;
		pm.SaveAction(run);
	}

	static float Time(string show)
	{
		// The pattern has no minus sign, so it only reads a time of zero or more.
		return float.Parse(Regex.Match(show, @"timeline time=([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	static float PlayerX(string show)
	{
		return float.Parse(Regex.Match(show, @"object 1 Player1\(Clone\) position=\(([-\d.]+),").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	static string Camera(string show)
	{
		// The "." does not match a newline, so this returns only the rest of the camera line.
		return Regex.Match(show, "camera .*").Value;
	}

	static bool Drawn(string style)
	{
		return EngineHost.Controls.Any(c => c.style == style || c.tooltip == style);
	}

	[Fact]
	public void ViewerPlaysBackShowsTrailsGoesFullScreenAndStartsPrinting()
	{
		Board board = new Board("viewer");
		Assert.False(Drawn("Start recording actions"));
		Assert.False(Drawn("Add players and officials to the pitch"));
		Record(board);
		// The viewer plays the session back without a click. After 1 s the player is near x = 5.
		string show = board.Do("wait 1", "click Pause");
		Assert.Contains("paused=True", show);
		Assert.InRange(PlayerX(show), 4f, 7f);
		RaycastHit spot;
		Physics.Raycast(new Ray(new Vector3(5, 10, 5), Vector3.down), out spot);
		ObjectManager.pitchManager.PlaceObject(ObjectManager.guiMain.prefabBall, spot);
		// The ball is placed at (5, 5) so that a trail has something to show.
		show = board.Do("click Rewind to start", "click styleBallTrails");
		Assert.Contains("time=0.00", show);
		Assert.Contains("balltrails=True", show);
		Assert.True(Object.FindObjectOfType<Ball>().transform.FindChild("BallModel").GetComponent<TrailRenderer>().enabled);
		// The free-camera button is only drawn in full screen.
		Assert.False(Drawn("Free camera"));
		show = board.Do("click styleFullScreen", "click Free camera");
		Assert.Contains("fullscreen=True", show);
		Assert.Contains("camera Main", show);
		Assert.Contains("fullscreen=False", board.Do("click styleFullScreenExit"));
		board.Do("click stylePrintInverted", "wait 0.6");
		Assert.Contains(EngineHost.Controls, c => c.text == "Click to select the area you wish to screenshot");
	}

	[Fact]
	public void PhoneGuiPlaysBackAndDrivesTheFreeCamera()
	{
		Board board = new Board("phone");
		Assert.Contains("infoFromUnity(Actual Width: 1280, Actual Height: 720", board.Output.ToString());
		Assert.True(Drawn("styleBottomPlay"));
		Record(board);
		// Waiting past the 2 s end, skipping back and playing 0.5 s puts x near 2.5.
		string show = board.Do("wait 2.2", "click styleBottomSkipBack", "click styleBottomPlay", "wait 0.5", "click styleBottomPause");
		Assert.Contains("paused=True", show);
		Assert.InRange(PlayerX(show), 2f, 4f);
		show = board.Do("click styleTimelinePlaySlow", "click styleTimelineRepeat", "click styleTimelineSlider", "wait 1");
		Assert.Contains("repeat=True slow=True", show);
		Assert.InRange(Time(show), 1f, 1.1f);
		show = board.Do("click styleBottomMove", "wait 0.05");
		// The move panel has no move buttons until the free camera is chosen.
		Assert.False(Drawn("styleCameraMoveLeft"));
		show = board.Do("click styleBottomCamera", "click styleCameraFree", "click styleButtonNone", "click styleBottomZoom", "click styleCameraZoomIn",
			"click styleButtonNone", "click styleBottomRotate", "click styleCameraRotateLeft");
		// one frame of each, at half speed in slow motion
		Assert.Equal("camera Main position=(0.00,25.00,-65.00) rotation=(21.04,359.50,0.00) fov=59.75", Camera(show));
		// In full screen the bottom bar is hidden and only the exit button is drawn.
		board.Do("click styleButtonNone", "click styleFullScreen", "wait 0.05");
		Assert.False(Drawn("styleBottomPlay"));
		Assert.True(Drawn("styleFullScreenExit"));
	}

	[Fact]
	public void TabletPlaysBackAndDrivesTheCameraPanel()
	{
		Board board = new Board("tablet");
		Record(board);
		// Stepping from 0 pauses at 0.20 s, so x = 5 × 0.2 = 1.0.
		string show = board.Do("wait 2.2", "click styleTimelineSkipBack", "click styleTimelineStepFwd", "wait 0.5");
		Assert.Contains("time=0.20 playing=False paused=True", show);
		Assert.Equal(1f, PlayerX(show), 1);
		show = board.Do("key RightArrow", "wait 0.5"); // a quarter second for each of the key's four GUI passes
		Assert.Contains("playing=False paused=True", show);
		// The arrow adds 0.25 s on each of four passes, so 0.2 + 1.0 = 1.2 s.
		Assert.InRange(Time(show), 1.2f, 1.25f);
		show = board.Do("key LeftArrow", "wait 0.5"); // a second back leaves under 0.25 s: the start
		Assert.Contains("timeline time=0.00", show);
		show = board.Do("click styleTimelineSlider", "wait 1", "click styleTimelinePlaySlow", "click styleTimelineRepeat");
		Assert.InRange(Time(show), 1f, 1.1f);
		Assert.Contains("repeat=True slow=True", show);
		// One frame of moving left shifts the camera to x = -0.17, and the zoom slider click sets
		// the field of view to 50.
		show = board.Do("click styleCameraFree", "click styleCameraMoveLeft", "click styleCameraZoomSlider");
		Assert.Equal("camera Main position=(-0.17,25.00,-65.00) rotation=(21.04,0.00,0.00) fov=50.00", Camera(show));
		// Camera 2 with a reset gives the isometric camera.
		show = board.Do("click styleCamera2", "click styleCameraReset");
		Assert.Contains("camera Isometric", show);
		board.Do("click styleCameraHide", "wait 0.05");
		Assert.True(Drawn("styleCameraExpand"));
	}

	[Fact]
	public void SwitchLoadsTheNamedScene()
	{
		Board board = new Board("phone");
		// The message asks iOSInterface to load the named scene.
		board.Do("send iOSInterface Switch tablet", "wait 0.1");
		Assert.Equal("tablet", Scenes.Current);
		Assert.True(Drawn("styleCameraReset"));
		string show = board.Do("send iOSInterface Switch editor", "wait 0.1");
		Assert.Equal("editor", Scenes.Current);
		// The editor scene comes up in edit and admin mode.
		Assert.Contains("edit=True admin=True gui=True", show);
		Assert.True(Drawn("Start recording actions"));
	}

	// The whole run (five heights) takes about 240 s of game time; the test reads the first table, the ground salvos
	[Fact]
	public void CalibrationLogsTheGroundDistanceTable()
	{
		// The player log goes to a temp file. The finally block clears the path and deletes the
		// file, even if an assert fails.
		string log = Path.GetTempFileName();
		try {
			Board board = new Board();
			EngineHost.PlayerLogPath = log;
			board.Do("send ForceTester GetDistanceArrays");
			string table = null;
			// This polls for up to 20 × 5 = 100 s of game time. The first log line made only of
			// comma-separated numbers is taken as the table.
			for (int i = 0; i < 20 && table == null; i++) {
				board.Do("wait 5");
				table = File.ReadAllLines(log).FirstOrDefault(l => Regex.IsMatch(l, @"^[\d.]+(,[\d.E-]+)+$"));
			}
			Assert.NotNull(table);
			float[] d = table.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			// The entry count is a multiple of five and greater than 20, and the first distance is
			// under 1.
			Assert.True(d.Length % 5 == 0 && d.Length > 20 && d[0] < 1);
			// The last distance passes 120, and the entry six from the end is still 120 or less.
			Assert.True(d.Last() > 120 && d[d.Length - 6] <= 120);
			// Distances must rise strictly from entry to entry.
			for (int i = 1; i < d.Length; i++) Assert.True(d[i] > d[i - 1]);
		}
		finally {
			EngineHost.PlayerLogPath = null;
			File.Delete(log);
		}
	}

	[Fact]
	public void PhoneSizesFollowTheScreenDpi()
	{
		Board board = new Board("phone");
		Screen.dpi = 320;
		board.Do("wait 0.05");
		Rect full = EngineHost.Controls.First(c => c.style == "styleFullScreen").rect;
		// At 320 dpi the button is twice the size and offset it has with the 0-dpi fallback below.
		Assert.Equal(new Rect(22, 16, 36, 36), full);
		Screen.dpi = 0;
		board.Do("wait 0.05");
		Assert.Equal(new Rect(11, 8, 18, 18), EngineHost.Controls.First(c => c.style == "styleFullScreen").rect);
	}

	[Fact]
	public void PhoneStepForwardPausesAtTheQuarterSecondPlusFifth()
	{
		Board board = new Board("phone");
		Record(board);
		string show = board.Do("wait 2.2", "click styleBottomSkipBack", "click styleBottomPlay", "wait 0.85", "click styleBottomPause");
		float at = Time(show);
		// The expected stop is the nearest quarter second plus 0.2. For example, at = 0.63 gives
		// Round(2.52) = 3, so 0.75 + 0.2 = 0.95.
		float expected = Mathf.Round(at * 4) / 4 + 0.2f;
		// This holds only when `at` rounds up, as in the example, where the gap is 0.32.
		Assert.True(expected - at > 0.25f);
		show = board.Do("click styleBottomStepFwd", "wait 0.5");
		Assert.InRange(Time(show), expected - 0.005f, expected + 0.025f);
	}

	[Fact]
	public void PageUrlSetsViewEditOrAdminMode()
	{
		// The query word picks the mode. An empty URL gives edit and admin, and only view mode
		// turns repeat on.
		string[][] cases = {
			new[] { "http://www.production.example/player/board.unity3d?view", "edit=False admin=False", "repeat=True" },
			new[] { "http://www.production.example/player/board.unity3d?edit", "edit=True admin=False", "repeat=False" },
			new[] { "http://www.production.example/player/board.unity3d?admin", "edit=True admin=True", "repeat=False" },
			new[] { "", "edit=True admin=True", "repeat=False" } };
		foreach (string[] c in cases) {
			Scenes.Build("editor", c[0]);
			// The runner writes to TextWriter.Null, and Show still returns the dump text.
			Runner runner = new Runner(TextWriter.Null);
			runner.Run("wait 0.1");
			string show = runner.Show();
			Assert.Contains(c[1], show);
			Assert.Contains(c[2], show);
		}
	}
}
