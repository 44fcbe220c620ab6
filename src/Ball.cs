/*
 * Simulates a kicked ball. BeKicked stores the kick's target and settings and applies an impulse.
 * Update then follows the flight each frame, shifts the visible child model sideways for curve,
 * and ends the flight when a stop check fires. Collisions record each bounce's distance from the
 * target. Pause, Resume, SaveState and RestoreStateLast let the pitch timeline freeze and rewind
 * the ball, the last two through a stack of BallState snapshots.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ball : PitchObject {
	
	/// <summary>
	/// Velocity from the previous frame. AlmostStopped compares it with the current velocity to
	/// confirm the ball is slowing, and it is zeroed when a flight ends.
	/// </summary>
	private Vector3 lastVelocity;
	private float lastHeight;

	bool _test;
	public bool test {
		get {return _test;}
		set {
			// Turning test on hides every child mesh and switches off the trail; turning it off
			// shows the meshes again but leaves the trail off.
			foreach (MeshRenderer meshRenderer in GetComponentsInChildren<MeshRenderer>()) {
				meshRenderer.enabled = !value;
			}
			if (value) highlight = false;
			_test = value;
		}
	}

	bool _highlight;
	public bool highlight {
		get {return _highlight;}
		set {
			// The trail sits on the BallModel child; if that child or its TrailRenderer is
			// missing, the exception is swallowed and only the flag changes.
			try {
				transform.FindChild("BallModel").GetComponent<TrailRenderer>().enabled = value;
			}
			catch {}
			_highlight = value;
		}
	}
	
	public bool disableHighlight;
	
	public Player kicker = null;
	public Player receiver = null;
	public Vector3 target;
	public Vector3 origin;
	public float targetDistance;
	public int curve;
	public bool intercept;
	
	public float timer = 0;
	public bool inert=false;
	
	//Use to make sure that we go through at least on physics update
	private bool notInert = false;
	
	//Store state 
	private bool paused = false;
	private Vector3 storedVelocity;
	private Vector3 storedAngularVelocity;
	private List<BallState> stateStore;
	
	public List<float> bounces {get;set;}
	public int expectedBounces {get;set;}
	
	void Start() {
		// If BeKicked ran before Start, notInert is already true, so the ball stays live instead
		// of being marked inert.
		inert = !notInert;
		timer = 0;
		stateStore = new List<BallState>();
		bounces = new List<float>();
		if (!test && !disableHighlight) highlight = ObjectManager.pitchManager.ballsHighlighted;
	}
	
	public enum ballType {real, test, speedtest};

	void Update() {

        if (kicker == null || paused) return;

        rigidbody.WakeUp();

		timer += Time.deltaTime;
		
		highestPoint = highestPoint > transform.position.y ? highestPoint : transform.position.y;
		
		float distTrav = Vector3.Distance(origin, transform.position);
		float distToTarget = Vector3.Distance(target, transform.position);
		
		
		if (!test) {
			//Curving
			if (curve != 0) {
				ApplyCurve(distTrav, true);
			}
		}
		
		// Height test: the ball is put to sleep once it is at or below 1.6 high and has either
		// passed the halfway point (nearer the target than the origin) or has already climbed
		// above 1.6.
		if (heightTest && (distTrav > distToTarget || highestPoint > 1.6f) && transform.position.y <= 1.6f) {
			rigidbody.Sleep();
			inert = true;
		}
		else if (!heightTest && (AlmostStopped() || OnTarget(distToTarget) || OverShot(distTrav) || ReachedBounces())) {
			Stop();
			kicker = null;
			lastVelocity = new Vector3(0,0,0);

			// Clears the curve offset from the model, and snaps a real ball onto the target point
			// at 0.1 high.
			transform.FindChild("BallModel").transform.localPosition = new Vector3(0,0,0);
			if (!test)
				transform.position = new Vector3(target.x, 0.1f, target.z);
		}
		else {
			lastVelocity = rigidbody.velocity;
		}
	}
	
	public bool heightTest;
	public float highestPoint;
	
	void OnCollisionEnter(Collision collision) {
		bounces.Add(Vector3.Distance(transform.position, target));
	}
	
	void OnCollisionExit(Collision collision) {
	}
	
	void OnCollisionStay(Collision collision) {
	}
	
	public override void Reset() {

        rigidbody.Sleep();
        kicker = null;
        paused = false;
        timer = 0;
        lastVelocity = new Vector3(0, 0, 0);
        inert = true;
        highestPoint = 0;
        rigidbody.isKinematic = true;

        transform.FindChild("BallModel").localPosition = new Vector3(0, 0, 0);

        stateStore = new List<BallState>();
	}
	
	public override void Pause() {
		paused = true;
		
		storedVelocity = rigidbody.velocity;
		storedAngularVelocity = rigidbody.angularVelocity;
		
		rigidbody.Sleep();
	}
	
	public override void Resume() {
		paused = false;
		if (!rigidbody.isKinematic) {
			rigidbody.velocity = storedVelocity;
			rigidbody.angularVelocity = storedAngularVelocity;
		}
	}
			
	public override void SaveState() {
		stateStore.Add (new BallState (this));
	}
	
	public override void RestoreStateLast() {
		
		// Snapshots are used newest first and removed as they are restored, so each call steps
		// back one SaveState; with none left, the ball is left as it is.
		if (this.stateStore == null || this.stateStore.Count == 0) return;
		
		BallState lastState = stateStore[stateStore.Count - 1];
		lastState.Restore(this);
		stateStore.Remove(lastState);
	}
	
    public override void show() {
        foreach (MeshRenderer mr in GetComponentsInChildren<MeshRenderer>()) {
            mr.enabled = true;
        }
    }

    public override void hide() {
        foreach (MeshRenderer mr in GetComponentsInChildren<MeshRenderer>()) {
            mr.enabled = false;
        }
    }
	
	public void BeKicked(KickInfo kickInfo) {
		
		this.target = kickInfo.target;
		this.targetDistance = kickInfo.targetDistance;
		this.expectedBounces = kickInfo.expectedBounces;
		this.intercept = (kickInfo.kickType == KickInfo.KickType.intercepted);
		
		inert = false;
		notInert = true;
		timer = 0;
		bounces = new List<float>();
		curve = kickInfo.curve;
		
		rigidbody.isKinematic = false;
		gameObject.rigidbody.AddForce(kickInfo.direction * kickInfo.force, ForceMode.Impulse);
	}
	
	public void Stop() {
		//Stop movement
		if (!rigidbody.isKinematic)
		{
			rigidbody.velocity = new Vector3(0,0,0);
			rigidbody.angularVelocity = new Vector3(0,0,0);
			inert = true;
			rigidbody.isKinematic = true;
		}
	}
	
	private bool AlmostStopped() {
		// True only when speed fell since the last frame, is under 0.2, and the ball is below 0.1
		// high, so a slow ball at the top of a lob does not count.
		bool hasAlmostStopped = (lastVelocity.magnitude > rigidbody.velocity.magnitude && rigidbody.velocity.magnitude < 0.2f) 
					&& transform.position.y < 0.1f;
		
		Debug.Log("Almost Stopped: " + hasAlmostStopped);
		
		return hasAlmostStopped;
	}
	
	private bool OnTarget(float distanceToTarget) {
		bool isOnTarget = Vector3.Distance(transform.position, target) < 0.2f;
		
		Debug.Log("On Target: " + isOnTarget);
		return isOnTarget;
	}
	
	private bool OverShot(float distanceTravelled) 
	{
		bool hasOverShot = (!test || intercept) && distanceTravelled > targetDistance; 
		
		Debug.Log("Over Shot: " + hasOverShot);
		return hasOverShot;
	}
	
	private bool ReachedBounces() 
	{
		// The first collision is not counted: with expectedBounces 2, the ball stops at its third
		// recorded collision. Zero expected bounces turns the check off.
		bool hasReachedBounces = test && expectedBounces > 0 && bounces.Count - 1 >= expectedBounces;
		
		Debug.Log("Reached Bounces: " + hasReachedBounces);
		return hasReachedBounces;
	}
			
	/// <summary>
	/// Moves only the visible model; the physics root still flies straight. x runs from 0 to 10
	/// over the flight, and y = 3x - 0.3x² is 0 at both ends and peaks at x = 5. With
	/// targetDistance 70 at halfway, y = 15 - 7.5 = 7.5, times 70/70 and 0.8, gives 6 units
	/// sideways, scaled and signed by curve. Past the target, y would go negative and is clamped to
	/// 0.
	/// </summary>
	private void ApplyCurve(float distanceTravelled, bool right) {
		
		//Work out the 'side' t'other way
		float x = (distanceTravelled / targetDistance) * 10;
		
		//Calculation for smooth curve
		float y = (0 * Mathf.Pow(x,3)) + (-0.3f * Mathf.Pow(x,2)) + (3f * x);
		
		//Account for varyin ball dist
		y *= (targetDistance / 70);
		y = y < 0 ? 0 : y; 
		
		//Reduce curve effect
		y *= 0.8f;
		
		//Work out right (x = z, z = -x)
		Vector3 directedTo = (origin-target).normalized;
		// Perpendicular to the flight line, in the ground plane.
		Vector3 directRight = new Vector3(directedTo.z, 0,-directedTo.x);
		
		//Move ball
		transform.FindChild("BallModel").transform.position = transform.position - (curve * (directRight * y));
	}
}
