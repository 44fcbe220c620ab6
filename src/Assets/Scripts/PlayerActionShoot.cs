/*
 * Kick action offered while the player holds the ball. Go passes the inherited kickInfo to
 * KickBall, and the animation type it reports can be changed through SetAnimation.
 */
using UnityEngine;

public class PlayerActionShoot: PlayerBallAction 
{
	public PlayerActionShoot(Player player):base(player)
	{
		this._animationType = KickInfo.AnimationType.kick;
	}
	
	public PlayerActionShoot(Player player, RaycastHit hit):base(player, hit)
	{
		this._animationType = KickInfo.AnimationType.kick;
	}
	
	public override string title
	{
		get{ return "Shoot"; }
	}

	public override KickInfo.AnimationType animationType
	{
		get{ return _animationType; }
	}
	
	protected override bool IsAvailable()
	{
		return player.ballAttached;
	}

	public override void Go()
	{
		player.KickBall(kickInfo);
	}

	/// <summary>
	/// Both constructors set this to kick before any SetAnimation call; animationType returns it.
	/// </summary>
	private KickInfo.AnimationType _animationType;

	public void SetAnimation(KickInfo.AnimationType animation)
	{
		_animationType = animation;
	}
}
