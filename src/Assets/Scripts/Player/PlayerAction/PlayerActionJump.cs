/*
 * Jump movement at speed 3, offered only without a ball. Save clamps the target to 2 units from
 * origin toward the click and adds 0.7 to the computed movement time.
 */
using UnityEngine;

public class PlayerActionJump : PlayerMovementAction
{
	
	public PlayerActionJump (Player player) : base (player)
	{
		movementSpeed = 3.0f;
	}
	
	public PlayerActionJump (Player player, RaycastHit hit) : base (player, hit)
	{
		movementSpeed = 3.0f;
	}
	
	public override string title {
		get {
			return "Jump";
		}
	}
	
	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		// For example, origin (0,0,0) and a click at (0,0,8) give a target of (0,0,2).
		Vector3 direction = (origin - target).normalized;
		target = origin - direction * 2.0f;
		Save (actionStore, startTime, 0.7f);
	}
	
	
	protected override bool IsAvailable ()
	{
		return !player.ballAttached;
	}
	
	public override void Go ()
	{
		player.MoveTo (Player.AnimationTypes.Jump, target, movementSpeed, absoluteSpeed, rotation, ball);
	}
}
