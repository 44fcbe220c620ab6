/*
 * Action open to every player that turns the player to face the target. Save first clears this
 * player's actions from the start time on, then schedules this one for a quarter of a second.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerActionRotate : PlayerAction 
{
	public PlayerActionRotate(Player player) : base(player){}
	public PlayerActionRotate(Player player, RaycastHit hit) : base(player, hit){}

	public override preferenceType preferences
	{
		get{ return preferenceType.none; }
	}

	public override string title
	{
		get{ return "Rotate"; }
	}

	protected override bool IsAvailable()
	{
		return true;
	}

	public override void Go()
	{
		// The turn happens inside this single LookAt call; the 0.25 duration is set only in Save.
		player.transform.LookAt(this.target);
	}

	public override void Save(List<PlayerAction> actionStore, float startTime)
	{
		ObjectManager.pitchManager.DeleteActionsFromPoint(startTime, player);
		start = startTime; 
        duration = 0.25f;
		actionStore.Add(this);
	}
}
