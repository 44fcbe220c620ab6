/*
 * Each test drives a Board with scripted text commands, then checks either the text dump it
 * returns or the engine's control list.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void PlacesTwoHomePlayersAtTheClickedPoints()
	{
		string show = new Board().Do("click Add players and officials to the pitch", "click Add Player Style 1", "click Team 1",
			"pitch 10 0", "pitch -10 5");
		// Each "pitch x z" click places one player at (x, 0, z), numbered in click order, so
		// "pitch -10 5" becomes player 2 at (-10.00,0.00,5.00).
		Assert.Contains("object 1 Player1(Clone) position=(10.00,0.00,0.00) roty=0.00 player number=1 name=\"\" team=home type=PlayerType1", show);
		Assert.Contains("object 2 Player1(Clone) position=(-10.00,0.00,5.00) roty=0.00 player number=2 name=\"\" team=home type=PlayerType1", show);
	}

	[Theory]
	[InlineData("editor")]
	[InlineData("viewer")]
	[InlineData("phone")]
	[InlineData("tablet")]
	public void EachSceneRunsWithoutAnError(string scene)
	{
		Board board = new Board(scene);
		board.Do("wait 10");
		// Passing only needs at least one engine control to exist after the wait.
		Assert.NotEmpty(UnityEngine.EngineHost.Controls);
	}
}
