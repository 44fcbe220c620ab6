/*
 * Throw pass using the kickSimple preference. Both constructors set the throw1h animation, but its
 * availability check always returns false.
 */
using UnityEngine;

public class PlayerActionThrow1hPass : PlayerActionPass 
{
	public PlayerActionThrow1hPass(Player player) : base(player)
	{
		SetAnimation(KickInfo.AnimationType.throw1h);
	}
	
	public PlayerActionThrow1hPass(Player player, RaycastHit hit) : base(player, hit)
	{
		SetAnimation(KickInfo.AnimationType.throw1h);
	}

	public override string title
	{
		get{ return "Throw Pass"; }
	}

	public override preferenceType preferences
	{
		get{ return preferenceType.kickSimple; }
	}

	protected override bool IsAvailable()
	{
		return false;
	}
}
