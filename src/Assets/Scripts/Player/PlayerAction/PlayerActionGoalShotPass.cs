/*
 * Goal shot variant that plays the pass animation instead of the kick; its IsAvailable returns
 * false, so its available flag is always false.
 */
using UnityEngine;

public class PlayerActionGoalShotPass : PlayerActionGoalShot
{
	
	public PlayerActionGoalShotPass (Player player) : base (player)
	{
		base.SetAnimation (KickInfo.AnimationType.pass);
	}
	
	public PlayerActionGoalShotPass (Player player, RaycastHit hit) : base (player, hit)
	{		
		base.SetAnimation (KickInfo.AnimationType.pass);
	}
	
	public override string title {
		get {
			return "Goall Pass";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return false;
	}
}
