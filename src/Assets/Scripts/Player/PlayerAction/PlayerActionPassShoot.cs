/*
 * Shot variant that plays the pass animation; its available flag is always false, and
 * GetAlternateAction pairs it with PlayerActionPass.
 */
using UnityEngine;

public class PlayerActionPassShoot : PlayerActionShoot
{
	
	public PlayerActionPassShoot (Player player) : base (player)
	{
		SetAnimation (KickInfo.AnimationType.pass);
	}
	
	public PlayerActionPassShoot (Player player, RaycastHit hit) : base (player, hit)
	{
		SetAnimation (KickInfo.AnimationType.pass);
	}
	
	public override string title {
		get {
			return "Pass";
		}
	}
	
	protected override bool IsAvailable ()
	{
		return false;
	}
}
