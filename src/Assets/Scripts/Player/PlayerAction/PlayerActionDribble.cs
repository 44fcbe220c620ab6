/*
 * Movement step offered only while the player holds the ball and the click did not land on a
 * player model.
 */
using UnityEngine;

public class PlayerActionDribble : PlayerMovementAction
{
	
	public PlayerActionDribble (Player player) : base (player)
	{		
	}
	
	public PlayerActionDribble (Player player, RaycastHit hit) : base (player, hit)
	{		
	}
	
	public override string title {
		get {
			return "Dribble";
		}
	}
	
	protected override bool IsAvailable ()
	{
		bool hitSamePlayer = rayHit.transform.gameObject.CompareTag ("PlayerModel");
		return player.ballAttached && !hitSamePlayer;
	}
}
