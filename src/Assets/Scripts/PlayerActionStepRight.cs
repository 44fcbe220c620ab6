/*
 * A sideways step movement action, titled "Right", that sets its rotation to -90 and is available
 * only while the player has no ball attached.
 */
using UnityEngine;

public class PlayerActionStepRight : PlayerMovementAction 
{
	public PlayerActionStepRight(Player player) : base(player)
	{
		rotation = -90;
	}
	
	public PlayerActionStepRight(Player player, RaycastHit hit) : base(player, hit)
	{
		rotation = -90;
	}
	
	public override string title
	{
		get{ return "Right"; }
	}

	public override preferenceType preferences
	{
		get{ return preferenceType.sidestep; }
	}

	protected override bool IsAvailable()
	{
		return !player.ballAttached;
	}
}
