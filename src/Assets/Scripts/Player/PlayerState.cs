/*
 * Snapshot of a player's transform, movement and ball-holding fields, taken in the constructor and
 * written back to any given player by Restore.
 */
using UnityEngine;

public class PlayerState
{
	

	
	public PlayerState (Player player)
	{
		position = player.transform.position;
		rotation = player.transform.rotation;
		targetPosition = player.targetPosition;
		move = player.move;
		speed = player.speed;
		passMove = player.passMove;
		// Holds a reference to the ball object, so Restore brings back the same object without
		// moving it.
		ball = player.ball;
		ballAttached = player.ballAttached;
	}

	Vector3 position{ get; set; }

	Quaternion rotation{ get; set; }

	Vector3 targetPosition{ get; set; }

	bool move{ get; set; }

	float speed{ get; set; }

	bool passMove{ get; set; }

	GameObject ball{ get; set; }

	bool ballAttached{ get; set; }

	string animation{ get; set; }

	/// <summary>
	/// Restores only the stored fields; the ball's parenting and position are left as they are.
	/// </summary>
	public void Restore (Player player)
	{
		player.transform.position = position;
		player.transform.rotation = rotation;
		player.targetPosition = targetPosition;
		player.move = move;
		player.speed = speed;
		player.passMove = passMove;
		player.ball = ball;
		player.ballAttached = ballAttached;
	}
}
