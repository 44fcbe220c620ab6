/*
 * Drives a Board through scripted steps (menu clicks, left and right clicks on pitch coordinates,
 * keys and waits) and checks the text dump that Board.Do returns. Each "object" line of that dump
 * gives an id, the prefab clone, the position, the y rotation and the item's properties, and each
 * "action" line gives a recorded action. Place builds the usual add-item sequence, and
 * RecordForward records one forward move for the item at the origin. Tests chain these with menu
 * steps to cover placing, numbering, balls, the right-click menu, the property bar, connectors,
 * deletion and undo. Every test starts from a new Board, and the asserted ids follow placement
 * order from 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PitchObjectTests
{
	/// <summary>
	/// Menu step shared by every player, official and shape placement, passed as Place's tool
	/// argument or as the first step.
	/// </summary>
	const string Players = "click Add players and officials to the pitch";

	// A tool menu entry, its pick (team or style), clicks on the given pitch points, Enter
	static string[] Place(string tool, string entry, string pick, params string[] points)
	{
		// The tool is added as given and the entry becomes a click. For example, Place(Players,
		// "Add Goalkeeper", "Team 2", "0 40") gives five steps: the tool click, click Add
		// Goalkeeper, click Team 2, pitch 0 40 and key Return.
		List<string> c = new List<string> { tool, "click " + entry };
		// A null pick leaves out the selection click, as with benches, ladders and balls, which
		// take no team or style here.
		if (pick != null) c.Add("click " + pick);
		// Each point becomes its own pitch click, so one call places several items of the same
		// kind in order, each taking the next object id.
		foreach (string p in points) c.Add("pitch " + p);
		c.Add("key Return");
		return c.ToArray();
	}

	/// <summary>
	/// Records one Forward action for the item at pitch 0 0 toward 0 6, picks option 3, and waits
	/// 1.5 s before stopping the recording.
	/// </summary>
	static readonly string[] RecordForward = { "click Start recording actions", "pitch 0 0", "pitch 0 6", "click Forward", "click 3", "wait 1.5", "click Stop recording actions" };

	[Fact]
	public void AddsPlayersOfficialsAndShapesAtTheClickedPoints()
	{
		Board board = new Board();
		board.Do(Place(Players, "Add Player Style 1", "Team 1", "0 0", "5 0"));
		board.Do(Place(Players, "Add Goalkeeper", "Team 2", "0 40"));
		board.Do(Place(Players, "Add Referee", "styleToolPlayerType5", "0 -10"));
		board.Do(Place(Players, "Add Assist. Referee", "styleToolPlayerType4", "20 -10"));
		// Built by hand instead of with Place because the shape type is changed to X partway
		// through. The click at 10 20 comes after Return, and the final assertion shows it adds no
		// object 7.
		string show = board.Do(Players, "click Add Player Shape", "click Team 2", "click Change player shape type", "click X", "pitch 10 10", "key Return", "pitch 10 20");
		// Numbers count up within each kind. The two home players get 1 and 2, while the referee
		// and the assistant each start at 1, and both report team=home although a style was
		// picked.
		Assert.Contains("object 1 Player1(Clone) position=(0.00,0.00,0.00) roty=0.00 player number=1 name=\"\" team=home type=PlayerType1", show);
		Assert.Contains("object 2 Player1(Clone) position=(5.00,0.00,0.00) roty=0.00 player number=2 name=\"\" team=home type=PlayerType1", show);
		Assert.Contains("object 3 Player2g(Clone) position=(0.00,0.00,40.00) roty=0.00 player number=1 name=\"\" team=away type=Goalkeeper", show);
		Assert.Contains("object 4 Referee2(Clone) position=(0.00,0.00,-10.00) roty=0.00 player number=1 name=\"\" team=home type=Referee2", show);
		Assert.Contains("object 5 Linesman3(Clone) position=(20.00,0.00,-10.00) roty=0.00 player number=1 name=\"\" team=home type=Linesman3", show);
		// The away shape takes number 2 after the away goalkeeper, and its prefab and type both
		// reflect the chosen type X.
		Assert.Contains("object 6 Player2sx(Clone) position=(10.00,0.00,10.00) roty=0.00 player number=2 name=\"\" team=away type=X", show);
		Assert.DoesNotContain("object 7", show);
	}

	[Fact]
	public void AddsBallsOnThePitchAndOnAPlayerThenAttachesAndReleases()
	{
		Board board = new Board();
		board.Do(Place(Players, "Add Player Style 1", "Team 1", "0 0", "10 0"));
		// With no player selected, Attach and Release record no action.
		string show = board.Do("click Add and manage balls", "click Attach Ball", "click Release Ball");
		Assert.DoesNotContain("action ", show);
		show = board.Do("click Add Ball", "pitch 0 1.5", "pitch 10 0", "key Return");
		// Balls sit at height 0.10. A ball dropped on a free spot keeps its clicked x and z and
		// has no holder. One dropped at a player's spot goes to that player at z + 0.20, as ball 4
		// at 10 0 shows with holder 2.
		Assert.Contains("object 3 Ball(Clone) position=(0.00,0.10,1.50) roty=0.00 ball holder=-", show);
		Assert.Contains("object 4 Ball(Clone) position=(10.00,0.10,0.20) roty=0.00 ball holder=2", show);
		// Clicking the player at 0 0 and then Attach moves the free ball 3 from z 1.50 to 0.20 and
		// makes player 1 its holder, still with no action.
		show = board.Do("pitch 0 0", "click Add and manage balls", "click Attach Ball");
		Assert.Contains("object 3 Ball(Clone) position=(0.00,0.10,0.20) roty=0.00 ball holder=1", show);
		Assert.DoesNotContain("action ", show);
		// Release does record an action, a 0.10 s ball drop at time 0. The ball then stays at the
		// same spot with no holder.
		show = board.Do("click Add and manage balls", "click Release Ball", "wait 0.3");
		Assert.Contains("action 0 player=1 PlayerActionDropBall \"Leave Ball\" start=0.00 duration=0.10", show);
		Assert.Contains("object 3 Ball(Clone) position=(0.00,0.10,0.20) roty=0.00 ball holder=-", show);
	}

	[Fact]
	public void PlacesConesInTheSetupColourTurnedToTheMouse()
	{
		Board board = new Board();
		board.Do("click Setup", "click Cone Colour", "click Blue");
		// The cone colour comes from the Setup choice (Blue) and the size from the pick:
		// sub-button 1 gives ConeBlueSmall and 3 gives ConeBlueLarge.
		board.Do(Place("click Add equipment to the pitch", "Add Cone", "styleToolSubSubSmallButton 1", "0 0", "5 5"));
		board.Do(Place("click Add equipment to the pitch", "Add Cone", "styleToolSubSubSmallButton 3", "0 20"));
		string show = board.Do("click Rewind to start");
		// The first cone turns toward the next click. Placed at 0 0 with the mouse then at 5 5, it
		// gets atan of 5/5, which is 45 degrees. The later cones, with no further click, stay at
		// 0.
		Assert.Contains("object 1 ConeBlueSmall(Clone) position=(0.00,0.00,0.00) roty=45.00", show);
		Assert.Contains("object 2 ConeBlueSmall(Clone) position=(5.00,0.00,5.00) roty=0.00", show);
		Assert.Contains("object 3 ConeBlueLarge(Clone) position=(0.00,0.00,20.00) roty=0.00", show);
	}

	[Fact]
	public void MovesRotatesAndDeletesFromTheRightClickMenu()
	{
		Board board = new Board();
		board.Do(Place(Players, "Add Player Style 1", "Team 1", "0 0"));
		board.Do(Place("click Add equipment to the pitch", "Add Bench", null, "0 10"));
		board.Do(RecordForward);
		// Rewinding first puts the player back at 0 0 after the recorded forward, so the
		// right-click at 0 0 finds it. Del Actions removes its forward, and Move sends it to 5 5.
		// Rotate turns the bench at 0 10 toward 5 15, which is 45 degrees.
		string show = board.Do("click Rewind to start", "rpitch 0 0", "click Del Actions", "rpitch 0 0", "click Move", "pitch 5 5",
			"rpitch 0 10", "click Rotate", "pitch 5 15", "click Rewind to start");
		Assert.Contains("object 1 Player1(Clone) position=(5.00,0.00,5.00) roty=0.00", show);
		Assert.Contains("object 2 Bench(Clone) position=(0.00,0.00,10.00) roty=45.00", show);
		Assert.DoesNotContain("action ", show);
		// The deletion shows after a short wait. Edit then Undo brings the bench back with its id
		// 2 and its rotation.
		show = board.Do("rpitch 0 10", "click Delete", "wait 0.1");
		Assert.DoesNotContain("object 2", show);
		show = board.Do("click Edit", "click Undo");
		Assert.Contains("object 2 Bench(Clone) position=(0.00,0.00,10.00) roty=45.00", show);
	}

	[Fact]
	public void SetsPlayerPropertiesConnectsPlayersAndDeletes()
	{
		Board board = new Board();
		board.Do(Place(Players, "Add Player Style 1", "Team 1", "0 0", "0 10"));
		// Clicking the player opens its property bar. The name is typed through EngineHost into
		// the general text field and ended with a newline.
		board.Do("pitch 0 0", "click styleSubMenuBarGeneralText");
		EngineHost.TypeText("Smith\n");
		// Both bool buttons turn their flags on. Once on, the same buttons go by their Active
		// style names, and the next step clicks those to turn both flags off.
		string show = board.Do("wait 0.1", "click styleSubMenuBarBoolButton 2", "click styleSubMenuBarBoolButton 1");
		Assert.Contains("object 1 Player1(Clone) position=(0.00,0.00,0.00) roty=0.00 player number=1 name=\"Smith\" team=home type=PlayerType1 highlight=True touchline=True", show);
		// The highlight flag also shows in the scene, through the enabled renderer of the
		// Highlighter's Beam child.
		Assert.True(GameObject.Find("Player1(Clone)").transform.FindChild("Highlighter").FindChild("Beam").renderer.enabled);
		show = board.Do("click styleSubMenuBarBoolButtonActive 2", "click styleSubMenuBarBoolButtonActive 1");
		Assert.Contains("name=\"Smith\" team=home type=PlayerType1 highlight=False touchline=False connector=-", show);
		// Connector from the right-click menu links player 1 to the player at the next click, id
		// 2. Choosing it again on the linked player clears the link without a target click.
		show = board.Do("rpitch 0 0", "click Connector", "pitch 0 10");
		Assert.Contains("name=\"Smith\" team=home type=PlayerType1 highlight=False touchline=False connector=2", show);
		show = board.Do("rpitch 0 0", "click Connector");
		Assert.Contains("name=\"Smith\" team=home type=PlayerType1 highlight=False touchline=False connector=-", show);
		// Clicking player 2 and its property bar's delete button removes it.
		show = board.Do("pitch 0 10", "click styleSubMenuBarDeleteButton", "wait 0.1");
		Assert.DoesNotContain("object 2", show);
	}

	[Fact]
	public void NumbersCountPerTeamWithRefereesAndAssistantsApart()
	{
		Board board = new Board();
		// Turns on player numbers so each player gets a shirt text. Officials' text stays empty.
		board.Do("click Setup", "click Show player numbers", "click Setup");
		board.Do(Place(Players, "Add Player Style 1", "Team 1", "0 0"));
		board.Do(Place(Players, "Add Player Style 1", "Team 2", "0 5"));
		board.Do(Place(Players, "Add Referee", "styleToolPlayerType1", "0 -5"));
		board.Do(Place(Players, "Add Assist. Referee", "styleToolPlayerType1", "0 -10"));
		board.Do(Place(Players, "Add Goalkeeper", "Team 1", "0 10"));
		string show = board.Do(Place(Players, "Add Referee", "styleToolPlayerType1", "0 -15"));
		// Numbers count separately per group. Home players take 1 and then 2 for the goalkeeper,
		// and the away player takes 1. Referees take 1 then 2, and the assistant takes 1.
		Assert.Matches("object 1 Player1\\(Clone\\) .* number=1 .* team=home .* text=\"1\"", show);
		Assert.Matches("object 2 Player2\\(Clone\\) .* number=1 .* team=away .* text=\"1\"", show);
		Assert.Matches("object 3 Referee\\(Clone\\) .* number=1 .* type=Referee .* text=\"\"", show);
		Assert.Matches("object 4 Linesman\\(Clone\\) .* number=1 .* type=Linesman .* text=\"\"", show);
		Assert.Matches("object 5 Player1g\\(Clone\\) .* number=2 .* team=home .* text=\"2\"", show);
		Assert.Matches("object 6 Referee\\(Clone\\) .* number=2 .* type=Referee .* text=\"\"", show);
	}

	[Fact]
	public void UndoTakesBackTheLastDeletionActionAndPlacementInTurn()
	{
		Board board = new Board();
		board.Do(Place(Players, "Add Player Style 1", "Team 1", "0 0"));
		board.Do(Place("click Add equipment to the pitch", "Add Ladder", null, "10 10"));
		board.Do(RecordForward);
		// Undo works backwards one step at a time: first the ladder's deletion, then the recorded
		// forward, then the ladder's placement, then the player's, leaving no objects.
		string show = board.Do("rpitch 10 10", "click Delete", "wait 0.1");
		Assert.DoesNotContain("object 2", show);
		// Undoing the deletion returns the ladder with its old id 2 and position.
		Assert.Contains("object 2 Ladder(Clone) position=(10.00,0.00,10.00)", board.Do("click Edit", "click Undo"));
		show = board.Do("click Edit", "click Undo");
		Assert.DoesNotContain("action ", show);
		Assert.Contains("object 1 Player1(Clone) position=(0.00,0.00,0.00)", show);
		show = board.Do("click Edit", "click Undo", "wait 0.1");
		Assert.DoesNotContain("object 2", show);
		show = board.Do("click Edit", "click Undo", "wait 0.1");
		Assert.DoesNotContain("object ", show);
	}

	[Fact]
	public void DeletingAPlayerTakesItsHeldBallAndActionsAndUndoReturnsThemHeld()
	{
		Board board = new Board();
		board.Do(Place(Players, "Add Player Style 1", "Team 1", "0 0"));
		// The ball at 0 0 goes to the player standing there. The ball at 10 10 stays free as id 3.
		board.Do(Place("click Add and manage balls", "Add Ball", null, "0 0", "10 10"));
		board.Do("click Start recording actions", "pitch 0 0", "pitch 0 6", "click Dribble", "click 3", "wait 1.5", "click Stop recording actions");
		// After the dribble the player stands at 0 6, so the right-click aims there. Deleting it
		// also takes the ball it holds and its dribble, while the free ball 3 stays.
		string show = board.Do("rpitch 0 6", "click Delete", "wait 0.1");
		Assert.DoesNotContain("object 1 ", show);
		Assert.DoesNotContain("object 2 ", show);
		Assert.DoesNotContain("action ", show);
		Assert.Contains("object 3 Ball(Clone) position=(10.00,0.10,10.00) roty=0.00 ball holder=-", show);
		// Undo brings back the player at its start, its ball held at z 0.20, and the dribble with
		// its 1.20 s duration and 0 6 target.
		show = board.Do("click Edit", "click Undo", "wait 0.1");
		Assert.Contains("object 1 Player1(Clone) position=(0.00,0.00,0.00)", show);
		Assert.Contains("object 2 Ball(Clone) position=(0.00,0.10,0.20) roty=0.00 ball holder=1", show);
		Assert.Contains("action 0 player=1 PlayerActionDribble \"Dribble\" start=0.00 duration=1.20 target=(0.00,0.00,6.00)", show);
		// Playing again carries the held ball with the player, so it ends 0.20 past 0 6 at z 6.20.
		show = board.Do("click Play", "wait 1.6");
		Assert.Contains("object 2 Ball(Clone) position=(0.00,0.10,6.20)", show);
	}

	[Fact]
	public void UndoOfADeletedPasserReturnsTheReceiversActionsThatFollowedThePass()
	{
		Board board = new Board();
		board.Do(Place(Players, "Add Player Style 1", "Team 1", "0 0", "15 5"));
		board.Do(Place("click Add and manage balls", "Add Ball", null, "0 0"));
		// Player 1 passes to player 2 at 15 5, and after the wait player 2 dribbles on to 20 10.
		board.Do("click Start recording actions", "pitch 0 0", "pitch 15 5", "click Pass", "click styleActionGoButton", "wait 8", "key Return",
			"pitch 15 5", "pitch 20 10", "click Dribble", "click 2", "wait 4", "click Stop recording actions");
		// Deleting the passer after a rewind leaves no action at all, so the receiver's later
		// dribble goes too.
		Assert.DoesNotContain("action ", board.Do("click Rewind to start", "rpitch 0 0", "click Delete", "wait 0.1"));
		// Undo returns the receiver's dribble as action 1 along with the pass.
		string show = board.Do("click Edit", "click Undo", "wait 0.1");
		Assert.Contains("action 1 player=2 PlayerActionDribble", show);
		// On playback player 2 ends at 20 10 holding the ball, so both the pass and the dribble
		// play again.
		show = board.Do("click Play", "wait 8");
		Assert.Contains("object 2 Player1(Clone) position=(20.00,0.00,10.00)", show);
		Assert.Contains("ball holder=2", show);
	}
}
