/*
 * Releases the held ball by parenting it to the object tagged Pitch and clearing the player's ball
 * fields. It is offered only while a ball is attached, and Save gives it a fixed 0.1 slot.
 */
using UnityEngine;

public class PlayerActionDropBall : PlayerAction
{
	
	public PlayerActionDropBall (Player player) : base (player)
	{
		
	}
	
	
	public PlayerActionDropBall (Player player, RaycastHit hit) : base (player, hit)
	{		
	}
	
	
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.none;
		}
	}
	
	public override string title {
		get {
			return "Leave Ball";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return player.ballAttached;
	}
	
	public override void Go ()
	{
		// Reparenting comes first, while player.ball still refers to the ball; Unity keeps its
		// world position when the parent changes.
		player.ball.transform.parent = GameObject.FindGameObjectWithTag ("Pitch").transform;
		player.ball = null;
		player.ballAttached = false;
	}

	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		start = startTime;
		duration = 0.1f;
		actionStore.Add (this);
	}
}
