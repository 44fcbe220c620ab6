/*
 * Movement step with a 180-degree rotation value, offered only when the player has no ball
 * attached.
 */
using UnityEngine;

public class PlayerActionBackward : PlayerMovementAction
{
	
	public PlayerActionBackward (Player player) : base (player)
	{
		rotation = 180.0f;
	}
	
	public PlayerActionBackward (Player player, RaycastHit hit) : base (player, hit)
	{
		rotation = 180.0f;
	}
	
	public override string title {
		get {
			return "Backward";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return !player.ballAttached;
	}
}
