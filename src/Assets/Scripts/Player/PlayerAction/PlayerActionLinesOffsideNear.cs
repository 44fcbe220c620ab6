/*
 * Line signal that is always available. Save calls DeleteActionsFromPoint for this player at
 * startTime, then books a fixed 6.0 slot, and Go plays the OffsideNear referee animation toward
 * the target for that duration.
 */
using UnityEngine;

public class PlayerActionLinesOffsideNear : PlayerAction
{
	
	
	public PlayerActionLinesOffsideNear (Player player) : base (player)
	{
	}
	
	public PlayerActionLinesOffsideNear (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.none;
		}
	}
	
	public override string title {
		get {
			return "Offside Near";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return true;
	}
	
	public override void Go ()
	{
		player.RefAction (target, Player.RefAnimationType.OffsideNear, duration);
	}

	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		ObjectManager.pitchManager.DeleteActionsFromPoint (startTime, player);
		start = startTime;
		duration = 6.0f;
		actionStore.Add (this);
	}
}
