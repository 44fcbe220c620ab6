/*
 * Flattens a player action into plain values and object ids for the session file, and rebuilds it.
 * Create records the runtime class name and fills the movement, ball and pass fields only for
 * actions of those kinds. GetAction creates the class again by that name, with the player as the
 * constructor argument, and copies the same fields back. It finds the player, ball and receiver by
 * id among the loaded pitch objects, which must therefore be restored first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// A player action in the session file: its class, the ids of the player, ball and receiver, its timing, aim and kick
public class SerilizablePlayerAction
{
	/// <summary>
	/// Short class name only: Type.GetType in GetAction finds it only for a class without a
	/// namespace in the calling assembly or the core library.
	/// </summary>
	public string type;
	public int playerId;
	/// <summary>
	/// 0 means none: GetAction looks the ball and receiver up only for ids above 0.
	/// </summary>
	public int ballId;
	public int receiverId;
	public float start;
	public float duration;
	public Vector3 origin;
	public Vector3 target;
	public float movementSpeed;
	public bool absoluteSpeed;
	public float rotation;
	public float height;
	public float speed;
	public float curve;
	public float interceptSpeed;
	public KickInfo kickInfo;

	public static SerilizablePlayerAction Create(PlayerAction action)
	{
		SerilizablePlayerAction item = new SerilizablePlayerAction();
		item.type = action.GetType().Name;
		item.playerId = action.player.id;
		if (action.ball) {
			item.ballId = action.ball.GetComponent<PitchObject>().id;
		}
		item.start = action.start;
		item.duration = action.duration;
		item.origin = action.origin;
		item.target = action.target;

		// These are separate ifs, not else-if, so an action whose class derives from several of
		// these types gets every matching group of fields.
		if (action is PlayerMovementAction) {
			PlayerMovementAction movement = (PlayerMovementAction)action;
			item.movementSpeed = movement.movementSpeed;
			item.absoluteSpeed = movement.absoluteSpeed;
			item.rotation = movement.rotation;
		}
		if (action is PlayerBallAction) {
			PlayerBallAction ballAction = (PlayerBallAction)action;
			item.height = ballAction.height;
			item.speed = ballAction.speed;
			item.curve = ballAction.curve;
			item.kickInfo = ballAction.kickInfo;
			if (ballAction.receiver) {
				item.receiverId = ballAction.receiver.id;
			}
		}
		if (action is PlayerActionPass) {
			item.interceptSpeed = ((PlayerActionPass)action).interceptSpeed;
		}
		return item;
	}

	// Rebuilds the action through its (Player) constructor on the loaded objects
	public PlayerAction GetAction(List<PitchObjectInitiliser> objects, bool isImport)
	{
		// Throws if no loaded object has playerId, since FindObject then gives null.
		Player player = FindObject(objects, playerId).GetComponent<Player>();
		PlayerAction action = (PlayerAction)Activator.CreateInstance(Type.GetType(type), new object[] {player});
		action.start = start;
		action.duration = duration;
		action.origin = origin;
		action.target = target;
		if (ballId > 0) {
			action.ball = FindObject(objects, ballId);
		}

		if (action is PlayerMovementAction) {
			PlayerMovementAction movement = (PlayerMovementAction)action;
			movement.movementSpeed = movementSpeed;
			movement.absoluteSpeed = absoluteSpeed;
			movement.rotation = rotation;
		}
		if (action is PlayerBallAction) {
			PlayerBallAction ballAction = (PlayerBallAction)action;
			ballAction.height = height;
			ballAction.speed = speed;
			ballAction.curve = curve;
			ballAction.kickInfo = kickInfo;
			if (receiverId > 0) {
				ballAction.receiver = FindObject(objects, receiverId).GetComponent<Player>();
			}
		}
		if (action is PlayerActionPass) {
			((PlayerActionPass)action).interceptSpeed = interceptSpeed;
		}
		return action;
	}

	static GameObject FindObject(List<PitchObjectInitiliser> objects, int id)
	{
		foreach (PitchObjectInitiliser pitchObject in objects) {
			if (pitchObject.id == id) {
				return pitchObject.clone;
			}
		}
		return null;
	}
}
