/*
 * Kicked pass: Go kicks the ball with kickInfo and hands the result to the receiver, and when an
 * intercept speed was set the receiver also runs to the target at that speed. The three-argument
 * Save checks whether the receiver can reach the target within the action's duration and refuses
 * if that needs more than Player.sprint. IsDirectPass reports whether the click landed on a player
 * model, taking the receiver from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerActionPass : PlayerBallAction
{
	
	
	public PlayerActionPass (Player player) : base (player)
	{
		this._animationType = KickInfo.AnimationType.pass;
	}
	
	public PlayerActionPass (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	public override string title {
		get {
			return "Pass";
		}
	}

	protected KickInfo.AnimationType _animationType;
	

	public override KickInfo.AnimationType animationType {
		get {
			return KickInfo.AnimationType.pass;
		}
	}
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.kick;
		}
	}
	
	public float interceptSpeed {
		get;
		set;
	}
	
	protected override bool IsAvailable ()
	{
		return player.ballAttached;
	}
	
	public override void Go ()
	{
		// receiver must be set before Go runs; KickBall's result supplies the ball object passed
		// to PassBall.
		receiver.PassBall (player.KickBall (kickInfo).gameObject);
		// Zero means no intercept run was planned, so no MoveTo is issued.
		if (interceptSpeed > 0) {
			receiver.MoveTo (Player.AnimationTypes.Forward, target, interceptSpeed, true, 0, null, false);
		}
	
	}
	
	public override void Save (List<PlayerAction> actionStore, float startTime)
	{
		// Unlike the base save, kick data is requested from forceTester every time, with speed
		// above 1 passed as its flag.
		ObjectManager.pitchManager.DeleteActionsFromPoint (startTime, player);
		ObjectManager.forceTester.GetKickInfo (this, speed > 1);
		this.kickInfo.curve = (int)this.curve;
		
		
		start = startTime;
		actionStore.Add (this);
	}
	
	public bool Save (List<PlayerAction> actionStore, float startTime, Player receiver)
	{
		float dist = Vector3.Distance (receiver.transform.position, target);
		// Required receiver speed is distance over duration: 12 units in a 2.0 duration needs 6,
		// which is refused if Player.sprint is below 6.
		float speed = dist / duration;
		if (speed > Player.sprint) {
			return false;
		}
		interceptSpeed = speed;
	
		this.receiver = receiver;
		
		// This is PlayerBallAction.Save, which fetches kick data only if duration is still 0.
		base.Save (actionStore, startTime);
		
		return true;
		
	}
	
	public bool IsDirectPass ()
	{
		// A hit on a player model counts as a direct pass; the Player component sits on the
		// model's parent.
		if (rayHit.transform.gameObject.CompareTag ("PlayerModel")) {
			receiver = rayHit.transform.parent.gameObject.GetComponent<Player> ();
			return true;
		}
		
		// Otherwise kick data for the clicked point is requested from forceTester.
		ObjectManager.forceTester.GetKickInfo (this, speed > 1);
		return false;
	}
	
	private float GetInterceptedDuration ()
	{
		return 0;
	}
	
	public void SetAnimation (KickInfo.AnimationType animation)
	{
		this._animationType = animation;
	}
}
