/*
 * Attaches a nearby ball to the player: any object tagged Ball within 2 units of the player makes
 * the action available. The first such ball found is parented to the player, snapped to a fixed
 * local offset and recorded as the player's ball. MoveBallStart does the same and also rewrites
 * the pitch manager's initialisation entry for that ball, so the attached position and the player
 * become its starting position and container.
 */
using UnityEngine;

public class PlayerActionAttachBall : PlayerAction
{
	
	public PlayerActionAttachBall (Player player) : base (player)
	{
	}
	
	public PlayerActionAttachBall (Player player, RaycastHit hit) : base (player, hit)
	{
	}
	
	public override PlayerAction.preferenceType preferences {
		get {
			return preferenceType.none;
		}
	}
	
	public override string title {
		get {
			return "Attach Ball";
		}
	}
	
	protected override bool IsAvailable ()
	{
		// A player already holding a ball cannot attach another.
		if (player.ballAttached) {
			return false;
		}
			GameObject[] balls = GameObject.FindGameObjectsWithTag ("Ball");
			foreach (GameObject ball in balls) {
				// Same 2-unit radius as MoveBall, so availability matches what Go can attach.
				if (Vector3.Distance (ball.transform.position, player.transform.position) < 2) {
					return true;
				}
			}
		
		return false;
	}
	
	public override void Go ()
	{
		if (player.ballAttached) {
			return;
		}
		MoveBall ();
	}

	public override void Save (System.Collections.Generic.List<PlayerAction> actionStore, float startTime)
	{
		start = startTime;
		// Fixed short slot on the timeline.
		duration = 0.1f;
		actionStore.Add (this);
	}
	
	public void MoveBallStart ()
	{
		// A ball must be within 2 units here, since the loop below reads ball.transform from
		// MoveBall's result.
		GameObject ball = MoveBall ();
		
		
		foreach (PitchObjectInitiliser init in ObjectManager.pitchManager.initilisationObjects) {
			// Matches by transform identity to find the initialiser whose clone is this ball.
			if (init.clone.transform == ball.transform) {
				init.position = ball.transform.position;
				init.container = player.gameObject;
			}

		}
		
		
	}
	
	private GameObject MoveBall ()
	{
		GameObject[] balls = GameObject.FindGameObjectsWithTag ("Ball");
		foreach (GameObject ball in balls) {
			if (Vector3.Distance (ball.transform.position, player.transform.position) < 2) {
				// Parenting makes the ball follow the player; the local offset sets it 0.1 up and
				// 0.2 along the player's forward axis.
				ball.transform.parent = player.transform;
				player.ball = ball;
			
				player.ballAttached = true;
				ball.transform.localPosition = new Vector3 (0.0f, 0.1f, 0.2f);
				return ball;
			
			}
			
		}
		return null;
	}
}
