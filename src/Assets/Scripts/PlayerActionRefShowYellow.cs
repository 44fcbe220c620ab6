/*
 * Referee-only action that shows a yellow card at the target. Save schedules it from the given
 * start time, and Go hands the stored duration to the player's ShowCard.
 */
using UnityEngine;

public class PlayerActionRefShowYellow : PlayerAction 
{	
	public PlayerActionRefShowYellow(Player player) : base(player){}
	public PlayerActionRefShowYellow(Player player, RaycastHit hit) : base(player, hit){}
	
	public override preferenceType preferences
	{
		get{ return preferenceType.none; }
	}

	public override string title
	{
		get{ return "Yellow Card"; }
	}

	protected override bool IsAvailable()
	{
		return player.referee;
	}
	
	public override void Go()
	{
	  player.ShowCard(target, false, duration);
	}
    
	public override void Save(System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		// First we must remove all actions planned for this object from this time on
		ObjectManager.pitchManager.DeleteActionsFromPoint(startTime, player);
		// Go reads this duration, so once saved the card is shown for 4.5 seconds.
		start = startTime; duration = 4.5f;
		actionStore.Add(this);
	}
}
