/*
 * Line signal that is always available. Save calls DeleteActionsFromPoint for this player at
 * startTime, then books a fixed 8.0 slot, and Go plays the ThrowinRight referee animation toward
 * the target for that duration.
 */
using UnityEngine;

public class PlayerActionLinesThrowinRight : PlayerAction
{
	
	
	public PlayerActionLinesThrowinRight (Player player) : base (player)
	{
	}
	
	public PlayerActionLinesThrowinRight (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.none;
		}
	}
	
	public override string title {
		get {
			return "Throwin R";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return true;
	}
	
	public override void Go ()
	{
		player.RefAction (target, Player.RefAnimationType.ThrowinRight, duration);
	}

	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		ObjectManager.pitchManager.DeleteActionsFromPoint (startTime, player);
		start = startTime;
		duration = 8.0f;
		actionStore.Add (this);
	}
}
