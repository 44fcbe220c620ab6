/*
 * Pass that uses the pass animation, set by both constructors, but its availability check always
 * returns false.
 */
using UnityEngine;

public class PlayerActionShootPass : PlayerActionPass 
{
	public PlayerActionShootPass(Player player) : base(player)
	{
		SetAnimation(KickInfo.AnimationType.pass);
	}
	
	public PlayerActionShootPass(Player player, RaycastHit hit) : base(player, hit)
	{
		SetAnimation(KickInfo.AnimationType.pass);
	}

	protected override bool IsAvailable()
	{
		return false;
	}
}
