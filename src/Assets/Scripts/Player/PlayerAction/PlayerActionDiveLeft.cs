/*
 * Dive movement at speed 3 with rotation 90, offered to players without a ball and without the
 * offical flag. Save shortens the move to a fixed 3-unit dive toward the click.
 */
using UnityEngine;

public class PlayerActionDiveLeft : PlayerMovementAction
{
	
	public PlayerActionDiveLeft (Player player) : base (player)
	{
		rotation = 90.0f;
		movementSpeed = 3.0f;
	}
	
	public PlayerActionDiveLeft (Player player, RaycastHit hit) : base (player, hit)
	{
		rotation = 90.0f;
		movementSpeed = 3.0f;
	}
	
	public override string title {
		get {
			return "Dive Left";
		}
	}

	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.none;
		}
	}
	
	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		// direction points from target back to origin, so subtracting it moves 3 units toward the
		// click: origin (0,0,0) and target (10,0,0) give (3,0,0). The 0.7 is added to the computed
		// movement time.
		Vector3 direction = (origin - target).normalized;
		target = origin - direction * 3.0f;
		Save (actionStore, startTime, 0.7f);
	}
	
	
	protected override bool IsAvailable ()
	{
		return !player.ballAttached && !player.offical;
	}
	
	public override void Go ()
	{
		player.MoveTo (Player.AnimationTypes.Dive, target, movementSpeed, absoluteSpeed, rotation, ball);
	}
}
