/*
 * Common base for kicks: it holds height, speed and curve settings rounded to whole numbers, the
 * receiving player and the kick data. Its Save fetches kick data when none has been computed,
 * copies the curve into it and records the ball the player holds at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PlayerBallAction : PlayerAction
{
	public abstract KickInfo.AnimationType animationType{ get; }
	
	
	float _height;
	
	float _speed;
	
	float _curve;
	
	public PlayerBallAction (Player player) : base (player)
	{
		this.speed = 1.0f;
	}
	
	public PlayerBallAction (Player player, RaycastHit hit) : base (player, hit)
	{
		this.speed = 1.0f;
	}
	
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.kick;
		}
	}
	
	/// <summary>
	/// Each setter rounds to the nearest whole number, so 1.4 is stored as 1 and 1.6 as 2.
	/// </summary>
	public float height {
		get {
			return _height;
		}
		set {
			_height = Mathf.RoundToInt (value);
		}
	}
	
	public float speed {
		get {
			return _speed;
		}
		set {
			_speed = Mathf.RoundToInt (value);
		}
	}
	
	public float curve {
		get {
			return _curve;
		}
		set {
			_curve = Mathf.RoundToInt (value);
		}
	}
	
	public Player receiver {
		get;
		set;
	}
	
	public KickInfo kickInfo {
		get;
		set;
	}
	
	public override void Save (List<PlayerAction> actionStore, float startTime)
	{
		ObjectManager.pitchManager.DeleteActionsFromPoint (startTime, player);
		// A duration of 0 is taken to mean kick data has not been fetched yet; kickInfo must be
		// non-null by the next line.
		if (duration == 0) {
			ObjectManager.forceTester.GetKickInfo (this, speed > 1);
		}
		kickInfo.curve = (int)curve;
		
		// The player's current ball is captured at save time for use when the action plays.
		ball = player.ball;
		
		start = startTime;
		actionStore.Add (this);
	}
}
