/*
 * Plain forward movement, offered only when the player has no ball attached; speed, rotation and
 * playback come from PlayerMovementAction.
 */
using UnityEngine;

public class PlayerActionForward : PlayerMovementAction
{

	public PlayerActionForward (Player player) : base (player)
	{
	}
	
	public PlayerActionForward (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	public override string title {
		get {
			return "Forward";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return !player.ballAttached;
	}
}
