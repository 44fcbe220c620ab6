/*
 * Drives the editor scene through Board command strings (click, pitch, key, wait, drag) and checks
 * the text that `show` prints, line by line. Each test builds its own Board, records actions for
 * players, referees or a ball, then plays, rewinds or steps the timeline and asserts on action
 * lines, object lines and timeline fields. The helpers find a line by its prefix, pull numbers out
 * of it with regexes, and parse them with the invariant culture so the decimal point reads the
 * same on any locale. Menu and Shown read EngineHost.Controls, so they only see what the last GUI
 * pass drew.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Recording movement and ball actions, referee signals, the timeline, movement lines, then the rules they rest on
public class ActionTests
{
	// Home players of the style at the points, optionally a ball on the first, then record mode with the first selected
	static Board Players(string style, bool ball, params string[] points)
	{
		Board board = new Board();
		// Styles whose name contains "Referee" take the officials' type button, and every other
		// style takes the home team toggle.
		List<string> c = new List<string> { "click Add players and officials to the pitch", "click " + style, style.Contains("Referee") ? "click styleToolPlayerType1" : "click Team 1" };
		// Each point places one player. Return then leaves placement mode so that later pitch
		// clicks select instead of placing.
		foreach (string p in points) c.Add("pitch " + p);
		c.Add("key Return");
		// The ball goes on points[0], so it starts with the first player. Every caller must pass
		// at least one point, or points[0] throws.
		if (ball) c.AddRange(new[] { "click Add and manage balls", "click Add Ball", "pitch " + points[0], "key Return" });
		// The last click in record mode selects the first player, so a test's next pitch command
		// becomes that player's action target.
		c.AddRange(new[] { "click Start recording actions", "pitch " + points[0] });
		board.Do(c.ToArray());
		return board;
	}

	/// <summary>
	/// First throws when no line matches, which fails the test. Callers end prefixes such as
	/// "object 1 " with a space so that "object 10" is not taken.
	/// </summary>
	static string Line(string show, string start) { return show.Split('\n').First(l => l.StartsWith(start)).TrimEnd(); }

	static Vector3 Position(string show, int id)
	{
		// Each group takes a signed decimal, so "position=(4.98,0.00,-1.50)" gives (4.98, 0,
		// -1.5).
		Match m = Regex.Match(Line(show, "object " + id + " "), @"position=\(([-\d.]+),([-\d.]+),([-\d.]+)\)");
		return new Vector3(F(m.Groups[1].Value), F(m.Groups[2].Value), F(m.Groups[3].Value));
	}

	/// <summary>
	/// This takes the first "name=" number in the line. For example, Field("start=2.13
	/// duration=1.70", "start") gives 2.13.
	/// </summary>
	static float Field(string line, string name) { return F(Regex.Match(line, name + @"=([-\d.]+)").Groups[1].Value); }
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The action menu's entries as drawn in the last GUI pass
	static string[] Menu() { return EngineHost.Controls.Where(c => c.style == "styleActionButton").Select(c => c.text).ToArray(); }
	/// <summary>
	/// The label must equal a control's text exactly.
	/// </summary>
	static bool Shown(string label) { return EngineHost.Controls.Any(c => c.text == label); }

	[Fact]
	public void RecordsChainedMovementsAndPlaysThemBack()
	{
		Board board = Players("Add Player Style 1", false, "0 0");
		// The selected player has no ball, so clicking (10, 0) opens the movement menu.
		board.Do("pitch 10 0");
		Assert.Equal(new[] { "Forward", "Backward", "Left", "Right", "Jump", "Dive Left", "Dive Right", "Rotate" }, Menu());
		// Speed button 3 is 5 m/s, so the 10 m run takes 2.00 s and the player is about halfway
		// after 1 s.
		string show = board.Do("click Forward", "click 3", "wait 1");
		Assert.Contains("action 0 player=1 PlayerActionForward \"Forward\" start=0.00 duration=2.00 target=(10.00,0.00,0.00) speed=3.00", show);
		Assert.InRange(Position(show, 1).x, 4.5f, 5.5f);
		Assert.Contains("anim=\"jog fwd\"", Line(show, "object 1 "));
		// The jump is chained after the run ends at 2.00 s, so it starts a little later. It covers
		// only 2 m toward (10, 10).
		show = board.Do("wait 1.2", "pitch 10 10", "click Jump", "click 1", "wait 1");
		// The waits add to 1 + 1.2 + 1 = 3.2 s.
		Assert.Contains("timeline time=3.", show);
		string jump = Line(show, "action 1 ");
		Assert.Contains("player=1 PlayerActionJump \"Jump\"", jump);
		Assert.InRange(Field(jump, "start"), 2f, 2.4f);
		Assert.Contains("duration=1.70 target=(10.00,0.00,2.00)", jump);
		Assert.Contains("anim=\"jump\"", Line(show, "object 1 "));
		// At 4.7 s the jump has ended and the player stands on its landing point.
		show = board.Do("wait 1.5");
		Assert.Contains("position=(10.00,0.00,2.00)", Line(show, "object 1 "));
	}

	[Fact]
	public void PassesToSpaceForAReceiverWhoTakesTheBall()
	{
		Board board = Players("Add Player Style 1", true, "0 0", "15 5");
		// The go button confirms the pass. While ball physics are calculated over the following
		// frames, the label below is drawn.
		board.Do("pitch 15 0", "click Pass", "click styleActionGoButton", "wait 0.1");
		Assert.True(Shown("Calculating Ball Physics"));
		board.Do("wait 5");
		Assert.False(Shown("Calculating Ball Physics"));
		// After the flight is worked out, the editor asks for a receiver.
		Assert.True(Shown("Select player to intercept pass"));
		// Clicking player 2 at (15, 5) makes it the receiver. Object 3 is the ball, because it was
		// placed after both players.
		string show = board.Do("pitch 15 5", "wait 0.5");
		string pass = Line(show, "action 0 ");
		Assert.Contains("player=1 PlayerActionPass \"Pass\" start=0.00", pass);
		Assert.Contains("target=(15.00,0.00,0.00)", pass);
		Assert.Contains("receiver=2 kick=pass bounces=0", pass);
		Assert.InRange(Field(pass, "force"), 5f, 30f);
		Assert.InRange(Field(pass, "duration"), 1f, 5f);
		// While the ball is in flight it has no holder.
		Assert.Contains("ball holder=-", Line(show, "object 3 "));
		show = board.Do("wait 3");
		// The receiver has run onto the target and holds the ball.
		Assert.Contains("object 2 Player1(Clone) position=(15.00,0.00,0.00)", show);
		Assert.Contains("object 3 Ball(Clone) position=(15.00,0.10,-0.20) roty=90.00 ball holder=2", show);
		// Rewind puts the receiver back at (15, 5) and returns the ball to player 1.
		show = board.Do("click Rewind to start", "wait 0.1");
		Assert.Contains("object 2 Player1(Clone) position=(15.00,0.00,5.00)", show);
		Assert.Contains("object 3 Ball(Clone) position=(0.00,0.10,0.20) roty=0.00 ball holder=1", show);
	}

	[Fact]
	public void StoresRefereeAndAssistantSignalsAndPlaysThem()
	{
		Board board = new Board();
		// The referee is object 1 at the centre and the assistant is object 2 at (-30, 10).
		board.Do("click Add players and officials to the pitch", "click Add Referee", "click styleToolPlayerType1", "pitch 0 0", "key Return");
		board.Do("click Add players and officials to the pitch", "click Add Assist. Referee", "click styleToolPlayerType1", "pitch -30 10", "key Return");
		// The referee is selected and the card is aimed at (5, 5).
		string show = board.Do("click Start recording actions", "pitch 0 0", "pitch 5 5", "click Yellow Card", "wait 1");
		Assert.Contains("action 0 player=1 PlayerActionRefShowYellow \"Yellow Card\" start=0.00 duration=4.50 target=(5.00,0.00,5.00)", show);
		// Facing (5, 5) from the origin gives atan2(5, 5) = 45°.
		Assert.Contains("roty=45.00", Line(show, "object 1 "));
		// The card colour is Unity's Color.yellow, rounded to two places.
		Assert.Contains("anim=\"ref card\" card=(1.00,0.92,0.02,1.00)", Line(show, "object 1 "));
		// At 4.5 s the 4.50 s card action is over. Return drops the selection, and the assistant
		// is then selected and aimed at (-30, 20).
		show = board.Do("wait 3.5", "key Return", "pitch -30 10", "pitch -30 20");
		Assert.Contains("card=off", Line(show, "object 1 "));
		Assert.Equal(new[] { "Forward", "Backward", "Left", "Right", "Offside", "Offside", "Offside Near", "Offside Far", "Throwin L", "Throwin R", "Rotate" }, Menu());
		// "Offside 2" picks the second of the two Offside entries.
		show = board.Do("click Offside 2", "wait 0.5");
		// The start is the timeline time at recording, 1 + 3.5 = 4.5 s.
		Assert.Contains("action 1 player=2 PlayerActionLinesOffside2 \"Offside\" start=4.5", show);
		Assert.Contains("duration=3.50 target=(-30.00,0.00,20.00)", Line(show, "action 1 "));
		Assert.Contains("anim=\"lines offside 2\"", Line(show, "object 2 "));
	}

	[Fact]
	public void TheTimelineFollowsPlayPauseStepsSkipsTheSliderSlowAndRepeat()
	{
		Board board = Players("Add Player Style 1", false, "0 0");
		// Speed 1 is 2 m/s, so the 10 m run lasts 5 s. After 5.2 s playback has stopped at the
		// end.
		string show = board.Do("pitch 10 0", "click Forward", "click 1", "wait 5.2");
		Assert.Contains("timeline time=5.00 playing=False paused=False length=5.00", show);
		show = board.Do("click Rewind to start");
		Assert.Contains("timeline time=0.00", show);
		Assert.Contains("object 1 Player1(Clone) position=(0.00,0.00,0.00) roty=0.00", show);
		show = board.Do("click Play", "wait 1", "click Pause");
		Assert.Contains("paused=True", show);
		float t = Field(Line(show, "timeline"), "time");
		Assert.InRange(t, 1f, 1.1f);
		// At 2 m/s the player's x is twice the timeline time.
		Assert.Equal(2 * t, Position(show, 1).x, 1);
		show = board.Do("click Step forwards", "wait 0.2");
		Assert.InRange(Field(Line(show, "timeline"), "time"), 1.1f, 1.15f);
		show = board.Do("key LeftArrow"); // one step back for the key's release
		Assert.InRange(Field(Line(show, "timeline"), "time"), 0.9f, 0.95f);
		// At 2 m/s, a time of 0.9–0.95 s puts x near 1.8–1.9.
		Assert.InRange(Position(show, 1).x, 1.6f, 2f);
		show = board.Do("key RightArrow", "wait 0.2");
		Assert.InRange(Field(Line(show, "timeline"), "time"), 1f, 1.05f);
		// The only action ends at 5 s, so the skip lands there.
		show = board.Do("click Skip forwards to next action", "wait 1");
		Assert.InRange(Field(Line(show, "timeline"), "time"), 5f, 5.05f);
		Assert.Contains("position=(10.00,0.00,0.00)", Line(show, "object 1 "));
		// A plain click on the slider lands at about half the 5 s length.
		show = board.Do("click Rewind to start", "click styleTimelineSlider", "wait 1");
		Assert.InRange(Field(Line(show, "timeline"), "time"), 2.5f, 2.6f);
		// Dragging left moves the time earlier.
		show = board.Do("drag styleTimelineSlider -100 0", "wait 0.2");
		Assert.InRange(Field(Line(show, "timeline"), "time"), 0.2f, 2.4f);
		show = board.Do("click Rewind to start", "click Enable slow motion", "click Play", "wait 1");
		Assert.Contains("slow=True", show);
		// In slow motion 1 s of play advances the timeline by about 0.5 s.
		Assert.InRange(Field(Line(show, "timeline"), "time"), 0.5f, 0.6f);
		show = board.Do("click Disable slow motion", "click Enable repeat", "wait 5");
		Assert.Contains("repeat=True", show);
		// Repeat restarts at the end. From about 0.5 s, 5 s more passes 5.00 and wraps back to
		// about 0.5 s.
		Assert.InRange(Field(Line(show, "timeline"), "time"), 0.4f, 1f);
		// With auto play turned off in Setup, recording the new action leaves the timeline stopped
		// at 0.
		show = board.Do("click Disable repeat", "click Rewind to start", "click Setup", "click Auto play", "pitch 0 0", "pitch 0 10", "click Forward", "click 1", "wait 1");
		Assert.Contains("autoplay=False", show);
		Assert.Contains("timeline time=0.00 playing=False", show);
	}

	[Fact]
	public void ActionsDueInTheSameFrameAllRunWhenASkipPausesThere()
	{
		// The three players stand at z = 0, 10 and 20, and are objects 1–3.
		Board board = Players("Add Player Style 1", false, "0 0", "0 10", "0 20");
		// Auto play is off and the timeline is stepped forward twice. Players 2 and 3 are then
		// given runs recorded at the same timeline time.
		board.Do("pitch 10 0", "click Forward", "click 1", "click Rewind to start", "pitch 0 0", "key Return",
			"click Setup", "click Auto play", "click Setup", "click Step forwards", "wait 0.3", "click Step forwards", "wait 0.3",
			"pitch 0 10", "pitch 10 10", "click Forward", "click 1", "pitch 0 10", "key Return", "pitch 0 20", "pitch 10 20", "click Forward", "click 1");
		// The skip pauses at the shared start time. Play must then run both actions, not just the
		// first one found.
		string show = board.Do("click Rewind to start", "click Skip forwards to next action", "wait 0.5", "click Play", "wait 6");
		Assert.Equal(Field(Line(show, "action 1 "), "start"), Field(Line(show, "action 2 "), "start"));
		Assert.Contains("position=(10.00,0.00,10.00)", Line(show, "object 2 "));
		Assert.Contains("position=(10.00,0.00,20.00)", Line(show, "object 3 "));
	}

	[Fact]
	public void ShowsALinePerActionHidesThemAndRedrawsOnChange()
	{
		Board board = Players("Add Player Style 1", true, "0 0", "15 5");
		// The pass goes to player 2 standing on its own spot, and the lines are then shown.
		string show = board.Do("pitch 15 5", "click Pass", "click styleActionGoButton", "wait 8", "key Return", "pitch 15 5", "click Show and hide movement lines");
		Assert.Contains("movementlines=True", show);
		// Line points sit 0.01 above the pitch.
		Assert.Contains("movementline ballMovementLine arrow=True points=(0.00,0.01,0.00)", show);
		// Player 2 now holds the ball, so it gets Dribble. Its line starts at (15, 5).
		show = board.Do("pitch 20 10", "click Dribble", "click 2");
		Assert.Contains("movementline movementLine arrow=True points=(15.00,0.01,5.00)", show);
		Assert.EndsWith("look=(1.00,1.00,1.00,1.00)", Line(show, "movementline movementLine")); // white like its head, whatever the drawing colour
		Assert.EndsWith("look=(1.00,1.00,1.00,1.00)", Line(show, "movementline ballMovementLine"));
		Assert.Contains("ballMovementLine", show);
		// Hiding removes every movement line from the dump.
		show = board.Do("click Show and hide movement lines");
		Assert.DoesNotContain("movementline ", show);
		Assert.Contains("movementlines=False", show);
	}

	[Fact]
	public void ActionsOnOfferDependOnPlayerKindBallAndWhatWasClicked()
	{
		Board board = Players("Add Player Style 1", true, "0 0");
		// A player with the ball gets kicking actions instead of movement ones.
		board.Do("pitch 10 10");
		Assert.Equal(new[] { "Dribble", "Head", "Pass", "Shoot", "Throw", "Rotate" }, Menu());
		// After deselecting and selecting again, a target at (2, 54) also offers Goal Shot.
		board.Do("key Return", "pitch 0 0", "pitch 2 54");
		Assert.Equal(new[] { "Dribble", "Head", "Pass", "Shoot", "Goal Shot", "Throw", "Rotate" }, Menu());
		// A goalkeeper at (0, -40) with the ball is offered Goal Throw.
		board = Players("Add Goalkeeper", true, "0 -40");
		board.Do("pitch 5 -20");
		Assert.Equal(new[] { "Dribble", "Head", "Pass", "Shoot", "Goal Throw", "Throw", "Rotate" }, Menu());
		// A referee without a ball gets card and free-kick signals.
		board = Players("Add Referee", false, "0 0");
		board.Do("pitch 5 5");
		Assert.Equal(new[] { "Forward", "Backward", "Left", "Right", "Yellow Card", "Red Card", "Direct", "Indirect", "Rotate" }, Menu());
		board.Do("click Left");
		// Choosing a movement opens three speed buttons.
		Assert.Equal(new[] { "1", "2", "3" }, EngineHost.Controls.Where(c => c.style == "styleActionSpeedButton").Select(c => c.text).ToArray());
	}

	[Fact]
	public void APassToSpaceSavesWithoutAReceiverAndAPendingPassRefusesAFarReceiverAndCancels()
	{
		Board board = Players("Add Player Style 1", true, "0 0", "15 5", "15 -30");
		// "To Space" saves a PassShoot with no receiver, and the ball stays where it landed.
		// Object 4 is the ball, placed after three players.
		string show = board.Do("pitch 15 0", "click Pass", "click To Space", "click styleActionGoButton", "wait 8");
		Assert.Contains("action 0 player=1 PlayerActionPassShoot \"Pass\" start=0.00", show);
		Assert.Contains("receiver=- kick=pass", Line(show, "action 0 "));
		Assert.Contains("object 4 Ball(Clone) position=(15.00,0.10,0.00) roty=90.00 ball holder=-", show);
		// Player 3 at (15, -30) is 30 m from the target. The prompt stays, so that receiver was
		// refused.
		board.Do("click Rewind to start", "pitch 15 0", "click Pass", "click styleActionGoButton", "wait 5", "pitch 15 -30");
		Assert.True(Shown("Select player to intercept pass"));
		// Cancel drops the pending pass, so no pass action is saved.
		show = board.Do("click Cancel", "wait 0.1");
		Assert.False(Shown("Select player to intercept pass"));
		Assert.DoesNotContain("PlayerActionPass ", show);
		Assert.DoesNotContain("action 1 ", show);
	}

	[Fact]
	public void AMovementChainedOnTheSamePlayerWaitsInProportionToTheTurn()
	{
		Board board = Players("Add Player Style 1", false, "0 0");
		// The first run is 10 m at 2 m/s, so it ends at 5.00 s.
		board.Do("pitch 10 0", "click Forward", "click 1", "wait 5.2");
		// The new target makes a 90° turn from facing +x.
		string show = board.Do("pitch 10 10", "click Forward", "click 1");
		Assert.Contains("action 0 player=1 PlayerActionForward \"Forward\" start=0.00 duration=5.00", show);
		// The turn adds 0.15 s after the first run ends at 5.00.
		Assert.Equal(5.15f, Field(Line(show, "action 1 "), "start"), 2);
		Assert.Contains("duration=5.00 target=(10.00,0.00,10.00)", Line(show, "action 1 "));
	}

	[Fact]
	public void DeletingAPassersActionsFromATimeDeletesTheReceiversLaterActionsToo()
	{
		Board board = Players("Add Player Style 1", true, "0 0", "15 0", "-10 0");
		// Player 2 receives the pass on its spot and then dribbles toward (25, 5).
		board.Do("pitch 15 0", "click Pass", "click styleActionGoButton", "wait 8", "key Return", "pitch 15 0", "pitch 25 5", "click Dribble", "click 3", "wait 3");
		// Player 3's run does not depend on the pass.
		board.Do("key Return", "pitch -10 0", "pitch -10 10", "click Forward", "click 3", "wait 2.5");
		string show = board.Do("click Rewind to start");
		Assert.Contains("action 1 player=2 PlayerActionDribble", show);
		Assert.Contains("action 2 player=3 PlayerActionForward", show);
		// A right-click on the passer's start spot opens its menu. Del Actions removes the pass
		// and the receiver's dribble, and player 3's run is renumbered to action 0.
		show = board.Do("rpitch 0 0", "click Del Actions");
		Assert.DoesNotContain("player=1 ", show);
		Assert.DoesNotContain("player=2 ", show);
		Assert.Contains("action 0 player=3 PlayerActionForward", show);
	}

	[Fact]
	public void KickInfoFollowsBallHeightAndSpeed()
	{
		Board board = Players("Add Player Style 1", true, "0 0");
		// With the default sliders the kick is a flat pass.
		string show = board.Do("pitch 8 0", "click Shoot", "click styleActionGoButton", "wait 5");
		Assert.Contains("height=0.00 speed=1.00 curve=0.00 receiver=- kick=pass bounces=0 direction=(1.00,0.00,0.00)", Line(show, "action 0 "));
		// One click on each slider gives height 2 and speed 2. The kick becomes a hoof with two
		// bounces.
		show = board.Do("click Rewind to start", "pitch 8 0", "click Shoot", "click styleActionSlider", "click styleActionSlider 2", "click styleActionGoButton", "wait 5");
		// The direction's y is a quarter of the height, so height 2 gives y = 0.50.
		Assert.Contains("height=2.00 speed=2.00 curve=0.00 receiver=- kick=hoof bounces=2 direction=(1.00,0.50,0.00)", Line(show, "action 0 "));
		// Dragging the speed slider alone gives speed 3 and a hoof that still travels flat.
		show = board.Do("click Rewind to start", "pitch 8 0", "click Shoot", "drag styleActionSlider 2 10 0", "click styleActionGoButton", "wait 5");
		Assert.Contains("height=0.00 speed=3.00 curve=0.00 receiver=- kick=hoof bounces=0 direction=(1.00,0.00,0.00)", Line(show, "action 0 "));
		show = board.Do("click Rewind to start", "pitch 8 0", "click Shoot", "click styleActionSlider", "drag styleActionSlider 2 40 0", "click styleActionGoButton", "wait 5");
		// Height 6 gives a direction y of 6 / 4 = 1.50.
		Assert.Contains("height=6.00 speed=4.00 curve=0.00 receiver=- kick=hoof bounces=1 direction=(1.00,1.50,0.00)", Line(show, "action 0 "));
	}
}
