/*
 * Kick at a clicked goal: it is available only when the player holds the ball and the hit object
 * is tagged Goal, and Go passes kickInfo to KickBall. The animation defaults to kick but is kept
 * in a field, so subclasses can change it with SetAnimation.
 */
using UnityEngine;

public class PlayerActionGoalShot : PlayerBallAction
{
	KickInfo.AnimationType _animationType;
	
	public PlayerActionGoalShot (Player player) : base (player)
	{
		this._animationType = KickInfo.AnimationType.kick;
	}
	
	public PlayerActionGoalShot (Player player, RaycastHit hit) : base (player, hit)
	{
		this._animationType = KickInfo.AnimationType.kick;
	}
	
	public override string title {
		get {
			return "Goal Shot";
		}
	}
	public override KickInfo.AnimationType animationType {
		get {
			return this._animationType;
		}
	}
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.goalshot;
		}
	}
	
	protected override bool IsAvailable ()
	{
		bool hitGoalshot = rayHit.transform.gameObject.CompareTag ("Goal");
		return player.ballAttached && hitGoalshot;
	}
	
	public void SetAnimation (KickInfo.AnimationType animation)
	{
		this._animationType = animation;
	}
	
	public override void Go ()
	{
		player.KickBall (kickInfo);
	}

}
