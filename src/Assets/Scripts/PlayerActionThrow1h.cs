/*
 * Ball action for a goalkeeper who is holding the ball. It uses the kickSimple preference and
 * reports the throw1h animation, and Go passes the inherited kickInfo to KickBall.
 */
using UnityEngine;

public class PlayerActionThrow1h : PlayerBallAction 
{
	public PlayerActionThrow1h(Player player): base(player){}
	public PlayerActionThrow1h(Player player, RaycastHit hit): base(player, hit){}
	
	public override string title
	{
		get{ return "Goal Throw"; }
	}

	public override preferenceType preferences
	{
		get{ return preferenceType.kickSimple; }
	}

	public override KickInfo.AnimationType animationType
	{
		get{ return KickInfo.AnimationType.throw1h; }
	}

	protected override bool IsAvailable()
	{
		// A player without the ball, and any player who is not a goalkeeper, both get false.
		if(player.ballAttached)
		{
			if(player.type == Player.PlayerTypes.Goalkeeper)
			{
				return true;
			}
			return false;
		}
		return false;
	}
	
	public override void Go()
	{
		player.KickBall(kickInfo);
	}
}
