/*
 * Three referee signals, Direct, Indirect and Red Card, each available only to a player whose
 * referee flag is set. Save calls DeleteActionsFromPoint for this player at startTime before
 * adding the signal with a fixed slot: 2.5 for Direct and Indirect and 4.5 for the card. Go plays
 * the matching referee animation, or ShowCard, toward the target for that saved duration.
 */
using UnityEngine;

public class PlayerActionRefDirect : PlayerAction
{
	
	
	public PlayerActionRefDirect (Player player) : base (player)
	{
	}
	
	public PlayerActionRefDirect (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.none;
		}
	}
	
	public override string title {
		get {
			return "Direct";
		}
	}
	
	protected override bool IsAvailable ()
	{
		// Requires the referee flag, unlike the line signals, which are always available.
		return player.referee;
	}
	
	public override void Go ()
	{
		// duration is the value Save assigned, so Save has to run before Go for the signal to last
		// 2.5.
		player.RefAction (target, Player.RefAnimationType.Direct, duration);
	}
	
	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		// The delete call runs before the new entry is added, so this signal itself is not
		// affected by it.
		ObjectManager.pitchManager.DeleteActionsFromPoint (startTime, player);
		start = startTime;
		duration = 2.5f;
		actionStore.Add (this);
	}
}
/// <summary>
/// Same flow as the direct signal, differing only in the Indirect animation and title.
/// </summary>
public class PlayerActionRefIndirect : PlayerAction
{
	
	
	public PlayerActionRefIndirect (Player player) : base (player)
	{
	}
	
	public PlayerActionRefIndirect (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.none;
		}
	}
	
	public override string title {
		get {
			return "Indirect";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return player.referee;
	}
	
	public override void Go ()
	{
		player.RefAction (target, Player.RefAnimationType.Indirect, duration);
	}
	
	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		ObjectManager.pitchManager.DeleteActionsFromPoint (startTime, player);
		start = startTime;
		duration = 2.5f;
		actionStore.Add (this);
	}
}
/// <summary>
/// Card signal: Go passes true to ShowCard, and Save holds it for 4.5, longer than the 2.5 of the
/// other two signals.
/// </summary>
public class PlayerActionRefShowRed : PlayerAction
{
	
	
	public PlayerActionRefShowRed (Player player) : base (player)
	{
	}
	
	public PlayerActionRefShowRed (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.none;
		}
	}
	
	public override string title {
		get {
			return "Red Card";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return player.referee;
	}
	
	public override void Go ()
	{
		player.ShowCard (target, true, duration);
	}
	
	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		ObjectManager.pitchManager.DeleteActionsFromPoint (startTime, player);
		start = startTime;
		duration = 4.5f;
		actionStore.Add (this);
	}
}
