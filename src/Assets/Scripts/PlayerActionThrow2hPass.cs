using UnityEngine;

/// <summary>
/// Throw pass using the kickSimple preference. Both constructors set the throw2h animation, but its
/// availability check always returns false.
/// </summary>
public class PlayerActionThrow2hPass : PlayerActionPass 
{
	public PlayerActionThrow2hPass(Player player) : base(player)
	{
		SetAnimation(KickInfo.AnimationType.throw2h);
	}

	public PlayerActionThrow2hPass(Player player, RaycastHit hit) : base(player, hit)
	{
		SetAnimation(KickInfo.AnimationType.throw2h);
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
