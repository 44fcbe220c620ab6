/*
 * Ball action offered to any player holding the ball, with no goalkeeper check, unlike
 * PlayerActionThrow1h. It reports the throw2h animation, and Go passes the inherited kickInfo to
 * KickBall.
 */
using UnityEngine;

public class PlayerActionThrow2h : PlayerBallAction 
{
	public PlayerActionThrow2h(Player player) : base(player){}
	public PlayerActionThrow2h(Player player, RaycastHit hit): base(player, hit){}
	
	public override string title
	{
		get{ return "Throw"; }
	}

	public override preferenceType preferences
	{
		get{ return preferenceType.kickSimple; }
	}

	public override KickInfo.AnimationType animationType
	{
		get{ return KickInfo.AnimationType.throw2h; }
	}

	protected override bool IsAvailable()
	{
		return player.ballAttached;
	}
	
	public override void Go()
	{
		player.KickBall(kickInfo);
	}
}
