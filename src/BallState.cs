/*
 * Snapshot of a ball's physics state, positions, parent and kick settings, captured when it is
 * constructed and written back onto a ball by Restore. Ball keeps a stack of these for stepping
 * back.
 */
using UnityEngine;

public class BallState  {
	
	Vector3 velocity {get;set;}
	Vector3 angularVelocity {get;set;}
	Vector3 position {get;set;}
	public Vector3 modelPosition {get;set;}
	bool isKinematic {get;set;}
	Transform parent {get;set;}
		
	private Player kicker;
	private Player receiver;
	private Vector3 target;
	private Vector3 origin;
	private float targetDistance;
	private bool intercept;
	
	public BallState (Ball ball) {
		
		this.velocity = ball.rigidbody.velocity;
		this.angularVelocity = ball.rigidbody.angularVelocity;
		this.position = ball.transform.position;
		this.modelPosition = ball.transform.FindChild("BallModel").transform.position;
		this.isKinematic = ball.rigidbody.isKinematic;
		this.kicker = ball.kicker;
		this.receiver = ball.receiver;
		this.target = ball.target;
		this.origin = ball.origin;
		this.intercept = ball.intercept;
		this.parent = ball.transform.parent;
	}
	
	public void Restore(Ball ball) {
		
		// Kinematic is set first; velocities are only written back when the snapshot was dynamic,
		// since a kinematic body would not use them.
		ball.rigidbody.isKinematic = isKinematic;
		if (!isKinematic) {
			ball.rigidbody.velocity = velocity;
			ball.rigidbody.angularVelocity = angularVelocity;
		}
		
		ball.transform.position = position;
		ball.transform.FindChild("BallModel").transform.position = modelPosition;
		ball.kicker = kicker;
		ball.receiver = receiver;
		ball.target = target;
		ball.origin = origin;
		ball.intercept = intercept;
		// The parent is restored as well, so a ball moved to another container returns under its
		// earlier one.
		ball.transform.parent = parent;
	}
}
