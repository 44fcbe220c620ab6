/*
 * Header pass built on PlayerActionPass but using the header animation; its available flag is
 * always false. Both Save overloads pull the start back by the header animation length plus 0.2
 * and decrement the pitch manager's timeLine after saving.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerActionHeadPass : PlayerActionPass
{
	
	public PlayerActionHeadPass (Player player) : base (player)
	{
		
	}
	public PlayerActionHeadPass (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	public override string title {
		get {
			return "Head";
		}
	}

	public override KickInfo.AnimationType animationType {
		get {
			return KickInfo.AnimationType.header;
		}
	}
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.kickSimple;
		}
	}
	
	public override void Save (List<PlayerAction> actionStore, float startTime)
	{
		if(startTime > 0.2f){
			startTime -= Player.headAnimationDuration +0.2f;
		}
		base.Save (actionStore, startTime);
		ObjectManager.pitchManager.timeLine--;
	}
	
	/// <summary>
	/// Unlike the two-argument overload, this one shifts even small start times. It returns the
	/// base result, which is false when the receiver cannot reach the target, yet timeLine is
	/// decremented either way.
	/// </summary>
	public bool Save (List<PlayerAction> actionStore, float startTime, Player receiver)
	{
		startTime -= Player.headAnimationDuration + 0.2f;
		bool didSave = base.Save (actionStore, startTime, receiver);
		ObjectManager.pitchManager.timeLine--;
		return didSave;
	}
	
	protected override bool IsAvailable ()
	{
		return false;
	}
}
