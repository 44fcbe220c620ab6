/*
 * Base for every timeline step a player can perform: each action records who acts, where it starts
 * and aims, when it starts and how long it runs, and Go plays it back. Constructing with a
 * RaycastHit takes the clicked point as the target and at once asks the subclass whether the
 * action is available. Save puts the action into a shared action list with its start time.
 * GetAlternateAction swaps an action for its paired variant from a list of candidates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class PlayerAction
{
	/// <summary>
	/// Category each subclass reports through preferences.
	/// </summary>
	public enum preferenceType
	{
		simple,
		movement,
		kick,
		kickSimple,
		ball,
		pass,
		goalshot,
		sidestep,
		none
	}




	/// <summary>
	/// Set only by the RaycastHit constructor; actions built from the player alone keep false.
	/// </summary>
	public bool available {
		get;
		private set;
	}

	public float duration {
		get;
		set;
	}

	/// <summary>
	/// Assigned by Save; start plus duration marks where the action ends, which
	/// PlayerMovementAction uses to measure gaps between a player's actions.
	/// </summary>
	public float start {
		get;
		set;
	}

	public Player player {
		get;
		set;
	}

	public GameObject ball {
		get;
		set;
	}

	public abstract string title {
		get;
	}

	public abstract preferenceType preferences{
		get;
	}

	/// <summary>
	/// Stays default when built from the player alone, so subclasses that read rayHit.transform
	/// need the hit constructor.
	/// </summary>
	public RaycastHit rayHit {
		get;
		private set;
	}

	public Vector3 origin {
		get;
		set;
	}

	public Vector3 target {
		get;
		set;
	}

	public bool Played {
		get;
		set;
	}

	/// <summary>
	/// Returns the first entry in actionList that pairs with action, else action itself. Because is
	/// also matches subclasses, the branches are tried in order: a PlayerActionHeadPass is a
	/// PlayerActionPass, so it first looks for a PlayerActionPassShoot and only then for a
	/// PlayerActionHead. Likewise a PlayerActionPassShoot enters the PlayerActionShoot branch
	/// first.
	/// </summary>
	public static PlayerAction GetAlternateAction (IList<PlayerAction> actionList, PlayerAction action)
	{
		if (action is PlayerActionShoot) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionShootPass) {
					return listAction;
				}
			}
		}
		
		if (action is PlayerActionShootPass) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionShoot) {
					return listAction;
				}
			}
		}

		if (action is PlayerActionPass) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionPassShoot) {
					return listAction;
				}
			}
		}
		
		if (action is PlayerActionPassShoot) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionPass) {
					return listAction;
				}
			}
		}

		if (action is PlayerActionHead) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionHeadPass) {
					return listAction;
				}
			}
		}
		
		if (action is PlayerActionHeadPass) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionHead) {
					return listAction;
				}
			}
		}

		if (action is  PlayerActionThrow1h) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionThrow1hPass) {
					return listAction;
				}
			}
		}
		
		if (action is PlayerActionThrow1hPass) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionThrow1h) {
					return listAction;
				}
			}
		}

		if (action is  PlayerActionThrow2h) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionThrow2hPass) {
					return listAction;
				}
			}
		}
		
		if (action is PlayerActionThrow2hPass) {
			foreach (PlayerAction listAction in actionList) {
				if (listAction is PlayerActionThrow2h) {
					return listAction;
				}
			}
		}

		return action;
	}

	/// <summary>
	/// Records only the player and its current position; target and rayHit stay default and
	/// available stays false.
	/// </summary>
	protected PlayerAction (Player player)
	{
		this.player = player;
		this.origin = player.transform.position;
	}

	protected PlayerAction (Player player, RaycastHit hit)
	{
		this.player = player;
		this.rayHit = hit;
		this.target = hit.point;
		this.origin = player.transform.position;
		// This call reaches the subclass override before the subclass constructor body has run, so
		// overrides must not rely on values set there.
		this.available = IsAvailable ();
	}

	protected abstract bool IsAvailable ();

	public abstract void Go ();

	/// <summary>
	/// Each implementation shown assigns start and adds the action to actionStore.
	/// </summary>
	public abstract void Save (List<PlayerAction> actionStore, float startTime);
}
