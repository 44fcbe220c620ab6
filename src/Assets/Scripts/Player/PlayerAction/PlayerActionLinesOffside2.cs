/*
 * Line signal that is always available. Save calls DeleteActionsFromPoint for this player at
 * startTime, then books a fixed 3.5 slot, and Go plays the Offside2 referee animation toward the
 * target for that duration.
 */
using UnityEngine;

public class PlayerActionLinesOffside2 : PlayerAction
{
	
	
	public PlayerActionLinesOffside2 (Player player) : base (player)
	{
	}
	
	public PlayerActionLinesOffside2 (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.none;
		}
	}
	
	public override string title {
		get {
			return "Offside";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return true;
	}
	
	public override void Go ()
	{
		player.RefAction (target, Player.RefAnimationType.Offside2, duration);
	}

	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		ObjectManager.pitchManager.DeleteActionsFromPoint (startTime, player);
		this.start = startTime;
		this.duration = 3.5f;
		actionStore.Add (this);
	}
}
