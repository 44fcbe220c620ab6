/*
 * Drives Boards through the kit, setup, camera, edit and console menus and checks the dump that
 * Board.Do returns. Several tests instead call StripManager, PitchManager or CameraMain directly
 * and then call Do with no steps just to read the result. BoardWith replays step lists on a new
 * Board, and HomePlayerAt00 and RecordForward are the shared starting steps. The assertions cover
 * kit textures per team and player, setup toggles, pitch line sets, free against fixed cameras,
 * undo, action deletion, session clearing and the console's del command.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SetupTests
{
	/// <summary>
	/// Places one home player, id 1, at 0 0.
	/// </summary>
	static readonly string[] HomePlayerAt00 = { "click Add players and officials to the pitch", "click Add Player Style 1", "click Team 1", "pitch 0 0", "key Return" };
	/// <summary>
	/// Starts recording and sends player 1 forward to 0 10. Recording is never stopped, so later
	/// steps on the same board keep adding actions, as the second forward in the edit test shows.
	/// </summary>
	static readonly string[] RecordForward = { "click Start recording actions", "click Select and control items and players on the pitch",
		"pitch 0 0", "pitch 0 10", "click Forward", "click 3", "wait 2.5" };

	static Board BoardWith(params string[][] steps)
	{
		Board board = new Board();
		// Runs each list in its own Do call, in order, and drops the dumps.
		foreach (string[] s in steps) board.Do(s);
		return board;
	}

	[Fact]
	public void KitBarAndPlayerKitsSetStripTextures()
	{
		Board board = BoardWith(HomePlayerAt00);
		// The home kit's hoop style and red colour reach player 1's texture path.
		string show = board.Do("click Change home kit style", "click styleKitHoopsSelect", "click Change home kit colour", "click styleKitColourRedBtn");
		Assert.Contains("strip=team kit=kits/footballer1/kit6/kit6_hoop", show);
		show = board.Do("click Change away kit colour", "click styleKitColourBlueBtn", "click Change away kit style", "click styleKitPlainSelect",
			"click Add players and officials to the pitch", "click Add Referee", "click styleToolSubSubNoBg", "pitch 10 0", "key Return",
			"click Select and control items and players on the pitch", "pitch 0 0", "click Set player kit colour", "click styleKitColourGreenBtn",
			"click Set player kit type", "click styleKitStripesSelect", "pitch 10 0", "click Set official kit colour", "click styleRefColourYellowBtn");
		// Team kits set on the bar show as the strip textures and red and blue select colours.
		// Player 1's own green stripe kit overrides its team kit, and the referee takes the yellow
		// referee texture.
		Assert.Contains("kits home=Red Hoop away=Blue Plain", show);
		Assert.Contains("kit Player1dStrip kits/footballer3/kit6/kit6_hoop", show);
		Assert.Contains("kit Player2eStrip kits/footballer4/kit5/kit5_plain", show);
		Assert.Contains("kit Player1Select (1.00,0.00,0.00,1.00)", show);
		Assert.Contains("kit Player2Select (0.00,0.00,1.00,1.00)", show);
		Assert.Contains("type=PlayerType1 highlight=False touchline=False connector=- strip=Green/Stripe kit=kits/footballer1/kit9/kit9_stripe", show);
		Assert.Contains("type=Referee highlight=False touchline=False connector=- strip=Yellow/Hoop kit=kits/referee/referee_Yellow", show);
	}

	[Fact]
	public void SetupMenuPitchTypeAndRulerChangeTheBoard()
	{
		Board board = BoardWith(HomePlayerAt00, new[] { "click Add and manage balls", "click Add Ball", "pitch 5 5" });
		string show = board.Do("click Setup", "click Auto play", "click Show player numbers", "click Show player names", "click Hide Goals And Flags",
			"click Ball Trails", "click Cone Colour", "click Yellow", "click Setup", "click Tooltips", "click Show action window",
			"click Pitch Type", "click Four Boxes", "click Show the pitch grid");
		// Four Boxes changes both the pitch type and its line set.
		Assert.Contains("pitch FourBoxes lines=FourBoxes ", show);
		Assert.Contains("toggles autoplay=False numbers=True names=True hidegoalsflags=True balltrails=True movementlines=False grid=True", show);
		Assert.Contains("tooltips=False actionwindow=True cone=yellow", show);
		Assert.Contains("text=\"1\"", show);
		Assert.Contains("ball holder=- trail=True", show);
		// Hiding goals and flags disables every MeshRenderer under objects tagged StaticGoal.
		foreach (GameObject goal in GameObject.FindGameObjectsWithTag("StaticGoal"))
			foreach (MeshRenderer r in goal.GetComponentsInChildren<MeshRenderer>()) Assert.False(r.enabled);
		// A second click turns the grid back off.
		Assert.Contains("grid=False", board.Do("click Show the pitch grid"));
	}

	[Fact]
	public void CameraPanelMovesTheFreeCameraOnly()
	{
		Board board = new Board();
		// The free camera starts at 0 25 -65, tilted 21.04 degrees with a 60 degree field of view.
		Assert.Contains("camera Main position=(0.00,25.00,-65.00) rotation=(21.04,0.00,0.00) fov=60.00", board.Do("click Free camera"));
		string show = board.Do("click Move left", "click Move forwards", "click Rotate left", "click Rotate up", "click Zoom In");
		// One press each moves it 0.33 left and 0.33 forward and turns it 1 degree both ways, with
		// yaw wrapping from 0 to 359. Zoom In narrows the field of view by 0.5.
		Assert.Contains("camera Main position=(-0.33,25.00,-64.67) rotation=(20.04,359.00,0.00) fov=59.50", show);
		Assert.Contains("fov=50.00", board.Do("click styleCameraZoomSlider"));
		Assert.Contains("camera Main position=(0.00,25.00,-65.00)", board.Do("click Reset camera position"));
		string fixedView = "camera TopDown position=(0.00,80.00,0.00) rotation=(90.00,90.00,0.00) fov=60.00";
		// Static camera 2 does not follow the panel: its top-down position, angle and field of
		// view stay as they were.
		Assert.Contains(fixedView, board.Do("click Static camera 2", "click Move left", "click Rotate left", "click Zoom In"));
		Assert.Contains("camera Isometric position=(-60.00,45.00,0.00)", board.Do("click styleCameraReset"));
		board.Do("click Hide camera controls", "wait 0.05");
		// Once hidden, the panel's control reads Show camera controls.
		Assert.Contains(EngineHost.Controls, c => c.tooltip == "Show camera controls");
		Assert.Contains("fullscreen=True", board.Do("click styleMenuBarFullScreen"));
		Assert.Contains("fullscreen=False", board.Do("click styleMenuBarFullScreenExit"));
	}

	[Fact]
	public void EditMenuUndoesDeletesActionsAndClearsTheSession()
	{
		Board board = BoardWith(HomePlayerAt00, RecordForward, new[] { "pitch 10 10", "click Forward", "click 3", "wait 2.5" });
		string show = board.Do("click Show and hide movement lines");
		Assert.Contains("action 1 player=1", show);
		Assert.Contains("movementline movementLine", show);
		// Undo removes only the last action, leaving action 0.
		show = board.Do("click Edit", "click Undo");
		Assert.Contains("action 0 player=1", show);
		Assert.DoesNotContain("action 1", show);
		// Deleting all actions needs the Sure? confirmation and also clears the movement lines.
		show = board.Do("click Edit", "click Delete all actions", "click Sure?");
		Assert.DoesNotContain("action 0", show);
		Assert.DoesNotContain("movementline movementLine", show);
		show = board.Do("click Add draw shapes and lines to the pitch", "click Arrow", "pitch -10 0", "dblpitch -10 10");
		Assert.Contains("drawing arrow", show);
		// Clear session also removes objects and drawings.
		show = board.Do("click Edit", "click Clear session", "click Sure?", "wait 0.05");
		Assert.DoesNotContain("object ", show);
		Assert.DoesNotContain("drawing", show);
		Assert.DoesNotContain("movementline movementLine", show);
	}

	[Fact]
	public void ConsoleDeletesAPlayersActionsFromAnIndex()
	{
		Board board = BoardWith(HomePlayerAt00, RecordForward);
		// del 1 0 removes player 1's actions from index 0, here its single forward, and reports
		// the count.
		string show = board.Do("click Setup", "click Show action window", "click Setup", "click textfield", "type del 1 0", "click GO");
		Assert.Contains("debug \"Deleted 1 action(s)\"", show);
		Assert.DoesNotContain("action 0", show);
	}

	[Fact]
	public void ConsoleRefusesBadCommandsAndIds()
	{
		Board board = new Board();
		board.Do("click Setup", "click Show action window", "click Setup");
		// list is refused as a command. del needs a numeric player id and an action index, so both
		// x 0 and a missing index are refused.
		Assert.Contains("debug \"Invalid command\\n\"", board.Do("click textfield", "type list", "click GO"));
		Assert.Contains("debug \"Invalid player or action id\\n\"", board.Do("click textfield", "type del x 0", "click GO"));
		Assert.Contains("debug \"Invalid player or action id\\n\"", board.Do("click textfield", "type del 1", "click GO"));
	}

	[Fact]
	public void GoalkeeperKeepsItsKitAndOfficialsWearRefereeColours()
	{
		Board board = new Board();
		board.Do("click Add players and officials to the pitch", "click Add Goalkeeper", "click Team 1", "pitch 0 0", "key Return",
			"click Add players and officials to the pitch", "click Add Assist. Referee", "click styleToolSubSubNoBg 3", "pitch 10 0", "key Return");
		StripManager strips = ObjectManager.stripManager;
		Player keeper = null, linesman = null;
		// With only the keeper and the assistant referee placed, any Player that is not a
		// goalkeeper is the linesman.
		foreach (Player p in Object.FindObjectsOfType(typeof(Player)))
			if (p.type == Player.PlayerTypes.Goalkeeper) keeper = p; else linesman = p;
		// The keeper keeps its goalkeeper kit texture despite its own colour and type and the blue
		// home colour, while the assistant takes the silver referee3 texture.
		strips.SetStripColour(keeper, StripManager.StripColor.Red);
		strips.SetStripType(keeper, StripManager.StripType.Hoop);
		strips.SetStripColour(true, StripManager.StripColor.Blue);
		strips.SetStripColour(linesman, StripManager.StripColor.Silver);
		// Do with no steps just reads the dump after the direct calls.
		string show = board.Do();
		Assert.Contains("type=Goalkeeper highlight=False touchline=False connector=- strip=team kit=kits/goalkeeper/kits/kit2", show);
		Assert.Contains("type=Linesman3 highlight=False touchline=False connector=- strip=Silver/Plain kit=kits/referee3/referee_Silver", show);
		Assert.Contains("kit Player1gStrip kits/goalkeeper/kits/kit2", show);
	}

	[Fact]
	public void PitchTypeShowsOnlyItsOwnLines()
	{
		Board board = new Board();
		foreach (PitchManager.PitchTypes type in new[] { PitchManager.PitchTypes.Plain, PitchManager.PitchTypes.TwoPitches, PitchManager.PitchTypes.ThreeAreas,
			PitchManager.PitchTypes.FourAreas, PitchManager.PitchTypes.TrainingBox, PitchManager.PitchTypes.FourBoxes, PitchManager.PitchTypes.Standard }) {
			// Each type set directly must show in the dump with the same line set.
			ObjectManager.pitchManager.SetPichType(type);
			Assert.Contains("pitch " + type + " lines=" + type + " ", board.Do());
		}
		ObjectManager.pitchManager.SetPichType(PitchManager.PitchTypes.Standard);
		Assert.Contains("pitch Standard lines=Standard ", board.Do());
	}

	[Fact]
	public void FreeCameraStaysWithinItsLimitsAndResets()
	{
		Board board = new Board();
		board.Do("click Free camera");
		CameraMain cam = Object.FindObjectOfType<CameraMain>();
		Camera view = cam.camera;
		// 600 steps overshoot the limits, so the camera stops at x 50, z 70 and a tilt of 89
		// degrees.
		for (int i = 0; i < 600; i++) { cam.Pan(-1, -1); cam.Rotate(0, -1); }
		Assert.Equal(new Vector3(50, 25, 70), view.transform.position);
		Assert.Equal(89f, view.transform.eulerAngles.x, 2);
		// Turning the other way stops at 10 degrees.
		for (int i = 0; i < 600; i++) cam.Rotate(0, 1);
		Assert.Equal(10f, view.transform.eulerAngles.x, 2);
		// Zoom limits the field of view to 20 through 80: 5 gives 20 and 200 gives 80.
		cam.zoom = 5;
		Assert.Equal(20f, view.fieldOfView);
		cam.zoom = 200;
		Assert.Equal(80f, view.fieldOfView);
		// ResetPan returns the camera to its start at 0 25 -65.
		cam.ResetPan();
		Assert.Contains("camera Main position=(0.00,25.00,-65.00) ", board.Do());
	}
}
