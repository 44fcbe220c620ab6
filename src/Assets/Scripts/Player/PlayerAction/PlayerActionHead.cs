/*
 * Header kick with the header animation. Save moves the start earlier by the header animation
 * length plus 0.1, saves as a normal ball action, then decrements the pitch manager's timeLine by
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerActionHead : PlayerBallAction
{
	
	public PlayerActionHead (Player player) : base (player)
	{
	}
	public PlayerActionHead (Player player, RaycastHit hit) : base (player, hit)
	{
	}


	public override KickInfo.AnimationType animationType {
		get {
			return KickInfo.AnimationType.header;
		}
	}


	public override string title {
		get {
			return "Head";
		}
	}
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.kickSimple;
		}
	}
	
	
	public override void Save (List<PlayerAction> actionStore, float startTime)
	{
		// Start times of 0.2 or less are kept as they are; later ones move back by
		// headAnimationDuration + 0.1 before the base save.
		if(startTime > 0.2f){
			startTime -= Player.headAnimationDuration + 0.1f;
		}
		base.Save (actionStore, startTime);
		ObjectManager.pitchManager.timeLine--;
		
	}
	
	protected override bool IsAvailable ()
	{
		return player.ballAttached;
	}
	
	public override void Go ()
	{
		player.KickBall (kickInfo);
	}
}
