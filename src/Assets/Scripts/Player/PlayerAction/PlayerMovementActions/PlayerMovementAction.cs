/*
 * Base for moves: Go walks the player to the target using the subclass's speed, rotation and
 * absolute-speed settings. Save calls DeleteActionsFromPoint, then scans the pitch manager's
 * action store for this player's other actions. When one of them ends less than 0.3 before the new
 * start, the new start is delayed in proportion to how sharply the player must turn. The duration
 * comes from Player.GetMovementTime plus any subclass adjustment, and a click on the ball or on
 * its click collider records that ball.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PlayerMovementAction : PlayerAction
{
	public PlayerMovementAction (Player player) : base (player)
	{
	}
	
	public PlayerMovementAction (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.movement;
		}
	}
	
	public float movementSpeed {
		get;
		set;
	}
	
	public bool absoluteSpeed {
		get;
		set;
	}
	
	public float rotation {
		get;
		set;
	}
	
	public override void Save (List<PlayerAction> actionStore, float startTime)
	{
		Save (actionStore, startTime, 0);
	}
	
	public void Save (List<PlayerAction> actionStore, float startTime, float durationAdjust)
	{
		ObjectManager.pitchManager.DeleteActionsFromPoint (startTime, player);
		// Largest possible delay, reached for a full 180-degree turn.
		float bufferSeconds = 0.3f;
		
		foreach (PlayerAction preAction in ObjectManager.pitchManager.actionStore) {
			if(preAction.player != player){
				continue;
			}
			Debug.Log ("Found action on same player");
			// Gap between the earlier action's end and this start; it is negative when they
			// overlap.
			float startGap = startTime - (preAction.start + preAction.duration);
			if (startGap > bufferSeconds) {
				Debug.Log ("Sufficiant Gap");
				continue;
			}
			Debug.Log ("Start diff: " + startGap);
			// The earlier heading is approximated as the line from that action's origin to where
			// the player stands now.
			Vector3 preActionDirection = this.player.transform.position - preAction.origin;
			Quaternion preActionRotation = Quaternion.LookRotation (preActionDirection);
			
			Vector3 thisActionDirection = this.target - this.player.transform.position;
			Quaternion thisActionRotation = Quaternion.LookRotation (thisActionDirection);
		
			float rotationAngle = Quaternion.Angle (preActionRotation, thisActionRotation);
			// A 90-degree turn gives factor 0.5 and a buffer of 0.15; with a gap of 0.1 the start
			// moves 0.15 later. startTime accumulates across the loop, so several earlier actions
			// can each add a delay.
			float rotationFactor = rotationAngle /180; //how much turning percentage
			float buffer = bufferSeconds * rotationFactor;
			if (startGap < buffer) {
				Debug.Log ("Buffering by: " + buffer);
				startTime += buffer;
			}
		
		}
		
		
		// Measured from the player's current position, with the subclass adjustment such as 0.7
		// added on top.
		duration = Player.GetMovementTime (movementSpeed, player.transform.position, target) + durationAdjust;
		start = startTime;
		
		// rayHit must carry a transform here, so moves need the hit constructor; the click
		// collider is a child of the ball, hence the parent lookup.
		if(rayHit.transform.gameObject.CompareTag("Ball")){
			ball = rayHit.transform.gameObject;
		}else if(rayHit.transform.gameObject.CompareTag("BallClickCollider")){
			ball = rayHit.transform.parent.gameObject;
		}
		
		
		
		
		actionStore.Add (this);
	}
	
	public override void Go ()
	{
		player.MoveTo (Player.AnimationTypes.Forward, target, movementSpeed, absoluteSpeed, rotation, ball);
	}
}
