/*
 * Checks rules that are reached by calling the classes directly rather than through GUI commands.
 * These are kit texture choice from team colour and strip type, movement speed bands, pairing of
 * an action with its alternate in a menu, and the session XML round trip. The save and load
 * methods are private, so the last test fetches them by reflection and invokes them on the scene's
 * SaveLoad.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BuildRulesTests
{
	[Fact]
	public void KitTextureFollowsTeamColourStyleAndModel()
	{
		new Board();
		StripManager strips = ObjectManager.stripManager;
		strips.SetStripColour(true, StripManager.StripColor.Red);
		strips.SetStripType(true, StripManager.StripType.Hoop);
		// Home red hoop sets the kits of both home footballer models.
		Assert.Equal("kits/footballer1/kit6/kit6_hoop", strips.Player1Strip.mainTexture.name);
		Assert.Equal("kits/footballer3/kit6/kit6_hoop", strips.Player1dStrip.mainTexture.name);
		// The home goalkeeper's kit follows the home colour: red gives kit3 and white gives kit1.
		Assert.Equal("kits/goalkeeper/kits/kit3", strips.Player2gStrip.mainTexture.name);
		strips.SetStripColour(false, StripManager.StripColor.Blue);
		// The away strip type is never set here, yet its texture ends in stripe.
		Assert.Equal("kits/footballer2/kit5/kit5_stripe", strips.Player2bStrip.mainTexture.name);
		strips.SetStripColour(true, StripManager.StripColor.White);
		Assert.Equal("kits/goalkeeper/kits/kit1", strips.Player2gStrip.mainTexture.name);
	}

	[Theory]
	[InlineData(1f, 2f)]
	[InlineData(2f, 3f)]
	[InlineData(3f, 5f)]
	[InlineData(4.1f, 8f)]
	[InlineData(5f, 10f)]
	public void MovementSpeedBands(float selected, float metresPerSecond)
	{
		// A non-integer selection such as 4.1 still maps to a band, in this case 8 m/s.
		Assert.Equal(metresPerSecond, Player.GetMovementSpeed(selected));
	}

	[Fact]
	public void AlternateActionPairsShotWithPass()
	{
		Board board = new Board();
		board.Do("click Add players and officials to the pitch", "click Add Player Style 1", "click Team 1", "pitch 0 0", "key Return");
		Player player = Object.FindObjectOfType<Player>();
		PlayerAction[][] pairs = {
			new PlayerAction[] { new PlayerActionShoot(player), new PlayerActionShootPass(player) },
			new PlayerAction[] { new PlayerActionPass(player), new PlayerActionPassShoot(player) },
			new PlayerAction[] { new PlayerActionHead(player), new PlayerActionHeadPass(player) },
			new PlayerAction[] { new PlayerActionThrow1h(player), new PlayerActionThrow1hPass(player) } };
		foreach (PlayerAction[] pair in pairs) {
			List<PlayerAction> menu = new List<PlayerAction>(pair);
			// When both members of a pair are in the menu, each one maps to the other.
			Assert.Same(pair[1], PlayerAction.GetAlternateAction(menu, pair[0]));
			Assert.Same(pair[0], PlayerAction.GetAlternateAction(menu, pair[1]));
		}
		PlayerAction head = new PlayerActionHead(player);
		// With no partner in the menu, the action comes back as itself.
		Assert.Same(head, PlayerAction.GetAlternateAction(new List<PlayerAction> { new PlayerActionJump(player) }, head));
	}

	[Fact]
	public void SessionXmlRoundTripsThroughSaveLoad()
	{
		new Board();
		SaveLoad saveLoad = Object.FindObjectOfType<SaveLoad>();
		SerilizableContainer container = new SerilizableContainer {
			CameraPosition = new Vector3(1.5f, 20f, -3f), CameraRotation = Quaternion.Euler(40, 10, 0),
			Team2Color = StripManager.StripColor.Purple, PitchType = PitchManager.PitchTypes.TwoPitches, SaveVersion = 3 };
		container.Actions.Add(new SerilizablePlayerAction { type = "PlayerActionPass", kickInfo = new KickInfo { force = 4.5f, curve = -1, target = new Vector3(3, 0, 4) } });
		// Both methods are private instance members, so they need NonPublic and Instance binding
		// flags.
		MethodInfo serialize = typeof(SaveLoad).GetMethod("Serialize", BindingFlags.Instance | BindingFlags.NonPublic);
		MethodInfo deserialize = typeof(SaveLoad).GetMethod("Deserialize", BindingFlags.Instance | BindingFlags.NonPublic);
		string xml = (string)serialize.Invoke(saveLoad, new object[] { container });
		SerilizableContainer back = (SerilizableContainer)deserialize.Invoke(saveLoad, new object[] { xml });
		Assert.Equal(container.CameraPosition, back.CameraPosition);
		// The rotation is compared by angle, so small float drift from the XML text does not fail
		// the test.
		Assert.True(Quaternion.Angle(container.CameraRotation, back.CameraRotation) < 0.01f);
		Assert.Equal(StripManager.StripColor.Purple, back.Team2Color);
		Assert.Equal(container.PitchType, back.PitchType);
		Assert.Equal("PlayerActionPass", back.Actions[0].type);
		Assert.Equal(4.5f, back.Actions[0].kickInfo.force);
		Assert.Equal(new Vector3(3, 0, 4), back.Actions[0].kickInfo.target);
	}
}
