/*
 * Sidestep movement action offered only while the player is not holding the ball.
 */
using UnityEngine;

public class PlayerActionStepLeft : PlayerMovementAction 
{
	public PlayerActionStepLeft(Player player) : base(player)
	{
		// Both constructors set rotation to 90 for this step.
		rotation = 90;
	}
	
	public PlayerActionStepLeft(Player player, RaycastHit hit) : base(player, hit)
	{
		rotation = 90;
	}

	public override string title
	{
		get{ return "Left"; }
	}

	public override preferenceType preferences
	{
		get { return preferenceType.sidestep; }
	}

	protected override bool IsAvailable()
	{
		return !player.ballAttached;
	}
}
