/*
 * Runs a playback timeline of player actions on the pitch. Actions live in actionStore;
 * PlayActions splits them into pending and already-started lists. Update advances timeLine, fires
 * each pending action when its start is reached, snapshots every placed object at fixed intervals,
 * and pauses at pauseAt or stops at animationEnds. Scrubbing works by setting timeLineGoTo: Update
 * fast-forwards towards later times, and steps back through snapshots or resets to zero for
 * earlier ones. The class also places, moves and deletes pitch objects, keeps a short undo stack,
 * and toggles display options.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//Used to keep track of game state
public class PitchManager : MonoBehaviour {

    public int sessionId = 0;

    private Camera mainCamera;
	
	//Mouse over timer and menu
	private float overObjectTimer = 0f;
	private bool showObjectMenu = false;
	private Vector3 objectMenuPos;
	private GameObject objectMenuObject;
	
	//List of all items on pitch
	public List<PitchObjectInitiliser> initilisationObjects;

	//Stored list of player actions
    public List<PlayerAction> actionStore; 
	
	//Temporary play action stores
	public List<PlayerAction> actionPlayStore;
	/// <summary>
	/// Rebuilt together with actionPlayStore by each PlayActions call. Pending actions leave
	/// actionPlayStore as they fire, while this list holds actions that had started before playback
	/// began and are not fired again.
	/// </summary>
	public List<PlayerAction> actionPlayedStore;

    /// <summary>
    /// A mixed list of PlayerAction, PitchObjectInitiliser and DeletedPitchObject entries; UndoLast
    /// acts by type, and AddToUndo caps the list at ten.
    /// </summary>
    public List<object> undoStack;
	
	//Time adjustment
	public float timeLine = 0;
	
	//State Information
	public bool playQued = false;
	public bool playing = false;
	public bool paused = false;
	/// <summary>
	/// Zero turns the pause check in Update off.
	/// </summary>
	public float pauseAt = 0f; //seconds into play where play should be paused
	/// <summary>
	/// Latest end time (start plus duration) over all stored actions, computed by PlayActions;
	/// reaching it ends or repeats playback.
	/// </summary>
	public float animationEnds = 0f;
	public bool fastForward = false;
	public bool slowMotion = false;
	/// <summary>
	/// Requested timeline position. Update compares it with timeLine every frame and scrubs when
	/// the two differ by more than 0.25 s.
	/// </summary>
	public float timeLineGoTo = 0f;
	/// <summary>
	/// True while a scrub is running; until it clears, Update stops copying timeLine into
	/// timeLineGoTo.
	/// </summary>
	private bool adjustingTime;

	public bool repeatPlay = false;
	
	//Use to calculate interval to save object states so that we can return to state
	private float rewindStoreTimer = 0f;
	/// <summary>
	/// Also the snapshot period during play, so each StepBack rewinds timeLine by the span one
	/// snapshot covers.
	/// </summary>
	private float stepBackInterval = 0.2f;
	private float stepForwardInterval = 0.1f;

	//Counters for player displaying
	public int idCounter = 1;
	public int objectScale = 1;
	
	/// <summary>
	/// Shirt numbers per role. They only ever increase here, so numbers freed by delete or undo are
	/// not reused.
	/// </summary>
	public int homeTeamCounter = 0;
	public int awayTeamCounter = 0;
	public int refereeCounter = 0;
	public int fourthOfficialCounter = 0;
	
	//Default action behaviours
	public bool autoPlayOnActionCreation = true;
	
	//Display settings
	bool _showPlayerNo;
	public bool showPlayerNo {
		get {return _showPlayerNo;}
		set {
			// Pushes the setting to every object tagged Player now; players placed later get it in
			// PlaceObject.
			GameObject[] players = GameObject.FindGameObjectsWithTag("Player");	
			foreach (GameObject p in players) {
				p.GetComponent<Player>().showPlayerNumber = value;
			}
			_showPlayerNo = value;
		}
	}
	
	bool _showPlayerName;
	public bool showPlayerName {
		get {return _showPlayerName;}
		set {
			GameObject[] players = GameObject.FindGameObjectsWithTag("Player");	
			foreach (GameObject p in players) {
				p.GetComponent<Player>().showPlayerName = value;
			}
			_showPlayerName = value;
		}
	}
	
	bool _ballsHighlited;
	public bool ballsHighlighted {
		get {return _ballsHighlited;}
		set {
			// Applies to every existing Ball; a ball created later reads this value in its own
			// Start.
			GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
			foreach (GameObject g in balls) {
				g.GetComponent<Ball>().highlight = value;
			}
			_ballsHighlited = value;
		}
	}
	
	public bool showMovementLines = false;
	
	bool _grid;
	public bool grid {
		get {return _grid;}
		set {
			_grid = value;
			Transform grid = GameObject.FindGameObjectWithTag("PitchModel").transform.FindChild("Grid");
			grid.active = value;
		}
	}
	
	bool _goalsFlags;
	public bool goalsFlags {
		get {return _goalsFlags;}
		set {
			_goalsFlags = value;
			GameObject[] goals = GameObject.FindGameObjectsWithTag("StaticGoal");
			GameObject[] flags = GameObject.FindGameObjectsWithTag("StaticFlag");
			
			foreach (GameObject g in goals) {
				foreach (MeshRenderer mr in g.GetComponentsInChildren<MeshRenderer>()) {
					// True hides the goals and flags; false shows them.
					mr.enabled = !value;	
				}
			}
			
			foreach (GameObject g in flags) {
				foreach (MeshRenderer mr in g.GetComponentsInChildren<MeshRenderer>()) {
					mr.enabled = !value;	
				}
			}
		}
	}
	
	//Different sizes and layouts of the pitch
	public enum PitchTypes {Standard, Plain, TwoPitches, ThreeAreas, FourAreas, TrainingBox, FourBoxes};
	public PitchTypes pitchType = PitchTypes.Standard;
	
    void Start() {
        idCounter = 1;
        initilisationObjects = new List<PitchObjectInitiliser>();
        actionStore = new List<PlayerAction>();
        undoStack = new List<object>();

        // Set through its setter, so every ball present at start loses its trail.
        ballsHighlighted = false;
        adjustingTime = false;

        InitialisePitchType();
    }

    void Update() {

        // While the force tester runs, this manager leaves the time scale and the timeline alone.
        if (ObjectManager.forceTester.testing) return;
        if (fastForward) {
            Time.timeScale = 5f;
        }
        else if (slowMotion) {
            Time.timeScale = 0.5f;
        }
        else {
            Time.timeScale = 1f;
        }

        float timeDifference = timeLineGoTo - timeLine;
        // Forward scrub: play at five times speed with a pause point at the requested time. For
        // example, timeLine 1.0 and goTo 3.0 differ by 2, so play runs until Update pauses at 3.0.
        if (timeDifference > 0.25f) {
            if (!playing) {
                PlayActions(false, false);
            }
            fastForward = true;
            pauseAt = timeLineGoTo;
            adjustingTime = true;
        }
        else if (timeDifference < -0.25f) {
            adjustingTime = true;
            if (timeLineGoTo <= 0.25f) {
                ReturnToInitial();
            }
            else {
                if (playing) {
                    playing = false;
                }
                this.fastForward = false;
                StepBack();
            }
        }
        else if (!adjustingTime) {

            // While not scrubbing, the target follows the timeline, so normal playback never reads
            // as a scrub request.
            timeLineGoTo = timeLine;
        }

        // Reaching the pause point also ends any scrub and pins timeLineGoTo, so the next frame
        // sees no difference.
        if (playing && pauseAt != 0 && timeLine >= pauseAt) {
            adjustingTime = false;
			timeLineGoTo = timeLine;
            PauseState();
        }

        if (playQued) {
            playQued = false;
            PlayActions(false, false);
        }

        if (playing) {

            timeLine += Time.deltaTime;
            rewindStoreTimer += Time.deltaTime;

            // Every 0.2 s of played time, each placed object pushes a snapshot; StepBack pops one
            // per step.
            if (rewindStoreTimer >= stepBackInterval) {
                rewindStoreTimer = 0;
                foreach (PitchObjectInitiliser p in initilisationObjects) {
                    PitchObject pO = p.clone.GetComponent<PitchObject>();
                    if (pO != null) pO.SaveState();
                }
            }

            // Removing while iterating by index needs i-- so the next element, shifted into slot
            // i, is not skipped. Each action is removed before Go, so it fires once per
            // PlayActions call.
            for (int i = 0; i < actionPlayStore.Count; i++) {
                var action = actionPlayStore[i];
                if (action.start <= timeLine) {
                    actionPlayStore.Remove(action);
                    i--;
                    action.Go();
                }
            }

            // Repeat restarts from zero with the pause point cleared; otherwise play stops and the
            // scrub target is pinned to the end.
            if (timeLine >= animationEnds) {
                if (repeatPlay) {
                    PlayActions(true, true);
                }
                else {
                    playing = false;
		            timeLineGoTo = timeLine;
                }
            }
        }
    }

    public void SaveAction(PlayerAction action) {
        action.Save(actionStore, timeLine);

        // Redraws all lines, then draws the new action's line flattened onto the ground at y 0.
        if (showMovementLines) {
            ResetMovementLines();

            if (action is PlayerMovementAction) {

                Vector3 playerDrawPos = new Vector3(action.target.x, 0, action.target.z);
                ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.movementLine, new Vector3[] { action.origin, playerDrawPos });
            }
            else if (action is PlayerBallAction) {

                Vector3 ballDrawPos = new Vector3(action.target.x, 0, action.target.z);
                ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.ballMovementLine, new Vector3[] { action.origin, ballDrawPos });
            }
        }

        AddToUndo(action);

        // With auto-play on, the next Update plays from here, and the pause point stops play when
        // this action ends; for example, at 4.5 for a 1.5 s action saved at 3.0.
        playQued = autoPlayOnActionCreation;
        pauseAt = timeLine + action.duration;
    }

    /// <summary>
    /// Unlike SaveAction, this sets no pause point and does not redraw existing lines; the return
    /// value is whatever the pass's Save reports.
    /// </summary>
    public bool SavePassAction(PlayerActionPass passAction, Player targetPlayer) {
        playQued = autoPlayOnActionCreation;
        AddToUndo(passAction);

        if (showMovementLines) {

            Vector3 ballDrawPos = new Vector3(passAction.target.x, 0, passAction.target.z);
            ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.ballMovementLine, new Vector3[] { passAction.origin, ballDrawPos });
        }

        return passAction.Save(actionStore, timeLine, targetPlayer);
    }

    #region State
    public void PlayerActionsSlowMo(bool reset, bool clearPauseAt) {
        slowMotion = true;
        PlayActions(reset, clearPauseAt);
    }

    //Switch state to run player actions
    public void PlayActions(bool reset, bool clearPauseAt) {

        // reset returns every object to time zero first; clearPauseAt drops the pause point so
        // play runs to the end.
        if (reset) ReturnToInitial();
        if (clearPauseAt) pauseAt = 0;

        // Resumes paused objects so their stored velocities are applied before play continues.
        if (paused) ResumeState();
        playing = true;

        actionPlayStore = new List<PlayerAction>();
        actionPlayedStore = new List<PlayerAction>();
        animationEnds = 0f;

        // Actions starting at or after the current time are queued; earlier ones count as already
        // played. animationEnds takes the latest end: actions (start 0, duration 2) and (1, 3)
        // give 4. Null entries are skipped.
        for (int i = 0; i < actionStore.Count; i++) {
            PlayerAction action = actionStore[i];
            if (action == null) continue;

            float endtime = action.start + action.duration;
            animationEnds = endtime > animationEnds ? endtime : animationEnds;

            if (action.start >= timeLine) {
                actionPlayStore.Add(action);
            }
            else {
                actionPlayedStore.Add(action);
            }
        }
    }

    //Find the time of the next action and fastforward to it
    public void FastforwardToAction() {

        // Finds the nearest boundary after now: the start of a future action or the end of a
        // running one. For example, at timeLine 2 with actions (1, 3) and (5, 1), the candidates
        // are 4 and 5, so play pauses at 4. If none is found, limit stays -1, which Update treats
        // as already reached.
        float limit = -1;
        foreach (var action in actionStore) {
            float targetTime = 0;
            bool found = false;
            if (action.start > timeLine) {

                targetTime = action.start;
                found = true;
            }
            else if (action.start + action.duration > timeLine) {

                targetTime = action.start + action.duration;
                found = true;
            }

            if (found) {
                if (limit > targetTime || limit == -1) {
                    limit = targetTime;
                }
            }
        }

        fastForward = true;
        pauseAt = limit;
        PlayActions(false, false);
    }

    //reset to time 0
    public void ReturnToInitial() {

        //Save state of balls highlited
        bool previoiusHightlighted = ballsHighlighted;

        //Turn of ball highlighting to prevent error
        ballsHighlighted = false;

        // The timeline and the scrub target both go to zero, so Update does not start a new scrub
        // after the reset.
        timeLine = 0;
        timeLineGoTo = 0;
        playing = false;
        paused = false;

        adjustingTime = false;

        //Reset objects back to their initial values
        foreach (PitchObjectInitiliser obj in initilisationObjects) {
            obj.Reset();
        }

        //return balls back to their previous state
        ballsHighlighted = previoiusHightlighted;
    }
    #endregion

    #region Pitch OBject
    //Places a stationary object onto the pitch
    public void PlaceObject(GameObject prefab, RaycastHit hit) {
        //define parameters
        GameObject container;
        Vector3 position;

        // A ball dropped on a player model is parented to that player at local offset (0, 0.1,
        // 0.2). Any other drop lands on the pitch at the hit point: 0.1 high for balls, on the
        // ground for everything else.
        if (prefab.CompareTag("Ball")) {
            if (hit.transform.gameObject.CompareTag("PlayerModel")) {
                container = hit.transform.parent.gameObject;
                position = new Vector3(0, 0.1f, 0.2f);
            }
            else {
                container = this.gameObject;
                position = new Vector3(hit.point.x, 0.1f, hit.point.z);
            }
        }
        else {
            container = this.gameObject;
            position = new Vector3(hit.point.x, 0, hit.point.z);
        }

        //build object
        PitchObjectInitiliser pitchObject = new PitchObjectInitiliser(idCounter++, container, prefab, position);
        pitchObject.Generate();
        
        //Set player properties
        if (pitchObject.clone.CompareTag("Player")) {
            Player player = pitchObject.clone.GetComponent<Player>();
            
            player.playerName = string.Empty;
            player.showPlayerName = showPlayerName;
            player.showPlayerNumber = _showPlayerNo;
					

            // Officials are only recognised among home-flagged players. Linesmen and referees each
            // get their own counter and no name, and every away player shares one counter.
            if (player.home) {

                if (player.linesman) {
                    fourthOfficialCounter++;
                    player.playerNumber = fourthOfficialCounter;
                    player.playerName = string.Empty;
                }
                else if (player.referee) {
                    refereeCounter++;
                    player.playerNumber = refereeCounter;
                    player.playerName = string.Empty;
                }
                else {
                    homeTeamCounter++;
                    player.playerNumber = homeTeamCounter;
                }
            }
            else {
                awayTeamCounter++;
                player.playerNumber = awayTeamCounter;
            }
        }

        //set so that object rotates to face origin
        Rotatable rotatable = pitchObject.clone.GetComponent<Rotatable>();
        if (rotatable != null) {
            rotatable.rotating = true;
        }

        // Recorded for undo and kept in initilisationObjects, which resets, snapshots and deletion
        // all walk.
        AddToUndo(pitchObject);
        initilisationObjects.Add(pitchObject);
    }

    //Moving objects need a different approach to stop them floating on the pitch and help the drop definition
	public void PlaceMovingObject(GameObject moveObject, Vector3 position) {

        moveObject.transform.position = position;
        foreach (Collider col in moveObject.transform.GetComponentsInChildren<Collider>()) {
            col.enabled = true;
        }

        //Update additional info
        if (moveObject.CompareTag("DrawingGrabber")) {
            moveObject.GetComponent<Grabber>().RedrawArrow();
        }
        else {
            // Updates the matching initialiser so a return to time zero puts the object at its new
            // place; ids come from idCounter in PlaceObject.
            foreach (var o in initilisationObjects) {

                if (o.id == moveObject.GetComponent<PitchObject>().id) {
                    o.position = position;
                    break;
                }
            }
        }
    } 
    #endregion

    #region Pausing/Resuming/Rewinding
    public void PauseState() {
        playing = false;
        fastForward = false;
        paused = true;

        // Only PitchObjects under this manager's transform, at any depth, are affected.
        PitchObject[] pO = transform.GetComponentsInChildren<PitchObject>();

        foreach (PitchObject thing in pO) {
            thing.Pause();
        }

    }

    public void ResumeState() {
        playing = true;
        paused = false;

        PitchObject[] pO = transform.GetComponentsInChildren<PitchObject>();

        foreach (PitchObject thing in pO) {
            thing.Resume();
        }
    }

    /// <summary>
    /// Moves back one snapshot interval. Below zero it resets instead: from 0.1, the timeline would
    /// be -0.1, so ReturnToInitial runs.
    /// </summary>
    public void StepBack() {
        timeLine -= stepBackInterval;
        timeLineGoTo = timeLine;

        if (this.timeLine < 0) {
            timeLine = 0;
            ReturnToInitial();
            return;
        }

        playing = false;
        paused = true;
        PitchObject[] pO = transform.GetComponentsInChildren<PitchObject>();

        // Each object pops its newest snapshot, saved every 0.2 s during play, and is paused again
        // so it holds that state.
        foreach (PitchObject thing in pO) {
            thing.RestoreStateLast();
            thing.Pause();
        }

        adjustingTime = false;
    }

    public void StepForward() {
        // Pauses at the next tenth of a second: timeLine 1.37 floors to 1.3, so the pause point
        // becomes 1.4.
        pauseAt = (float)(Math.Floor(timeLine * 10) / 10d) + stepForwardInterval;
        PlayActions(false, false);
    }
    #endregion

    #region Movement Lines
    //Draws a line from an action start to action end
    public void ShowMovementLines() {
        showMovementLines = true;
        // Only movement and ball actions get lines, drawn from the origin to the target flattened
        // to y 0.
        foreach (PlayerAction action in actionStore) {
            //Only working on player or ball actions at this stage
            if (action is PlayerMovementAction) {
                Vector3 playerDrawPos = new Vector3(action.target.x, 0, action.target.z);
                ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.movementLine, new Vector3[] { action.origin, playerDrawPos });
            }
            else if (action is PlayerBallAction) {
                Vector3 ballDrawPos = new Vector3(action.target.x, 0, action.target.z);
                ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.ballMovementLine, new Vector3[] { action.origin, ballDrawPos });
            }
        }
    }

    //Stops drawing movement lines
    public void HideMovementLines() {
        showMovementLines = false;
        ObjectManager.drawingManager.DestoryMovementLines();
    }

    //Clear and redraw movement lines
    public void ResetMovementLines() {
        // Does nothing while lines are hidden, so callers can invoke it after any change.
        if (showMovementLines) {
            ObjectManager.drawingManager.DestoryMovementLines();
            ShowMovementLines();
        }
    }
    #endregion

    #region Undo Handling
    public void AddToUndo(object undoItem) {
        // Holds the ten newest items; the eleventh add drops the oldest, which can then no longer
        // be undone.
        int limit = 10;

        undoStack.Add(undoItem);
        if (undoStack.Count > limit) {
            undoStack.RemoveAt(0);
        }
    }

    public void UndoLast() {
        if (undoStack.Count == 0) return;

        var lastItem = undoStack[undoStack.Count - 1];

        // Undoing a saved action just removes it from the store.
        if (lastItem is PlayerAction) {
            this.actionStore.Remove((PlayerAction)lastItem);
        }
        else if (lastItem is PitchObjectInitiliser) {
            // Undoing a placement destroys the clone and forgets its initialiser.
            PitchObjectInitiliser lastObject = (PitchObjectInitiliser)lastItem;
            UnityEngine.Object.Destroy(lastObject.clone.gameObject);
            initilisationObjects.Remove(lastObject);
        }
        else if (lastItem is DeletedPitchObject) {

            // Undoing a deletion regenerates the object, then its held ball under the new clone,
            // and re-adds the removed actions. References to destroyed objects compare equal to
            // null in Unity, so those actions are pointed at the new player and ball.
            var lastObject = (DeletedPitchObject)lastItem;
            initilisationObjects.Add(lastObject.pitchObject);
            lastObject.pitchObject.Generate();

            if (lastObject.ballObject != null) {
                initilisationObjects.Add(lastObject.ballObject);
                lastObject.ballObject.container = lastObject.pitchObject.clone;
                lastObject.ballObject.Generate();
            }

            if (lastObject.actions != null) {
                foreach (var action in lastObject.actions) {
                    if (action.player == null) action.player = lastObject.pitchObject.clone.GetComponent<Player>();
                    if (lastObject.ballObject != null && action.ball == null) {
                        action.ball = lastObject.ballObject.clone;
                    }
                    actionStore.Add(action);
                }
            }

        }

        //Remove object
        undoStack.Remove(lastItem);

        // Rewinds everything to time zero so the scene matches the changed action and object
        // lists.
        ReturnToInitial();
    }

    //Deletes an object along with its actions and any ball it holds
    public void DeletePitchObject(GameObject deleteObject) {
        // Deleting a player first removes all its actions from time zero, together with chained
        // receiver and ball actions, so undo can restore them.
        var deletedObject = new DeletedPitchObject();

        if (deleteObject.CompareTag("Player")) {
            deletedObject.actions = DeleteActionsFromPoint(0, deleteObject.GetComponent<Player>());
        }

        //See if there is a ball object
        var ballObject = deleteObject.transform.FindChild("Ball(Clone)");

        PitchObjectInitiliser playerInitObj = null;
        PitchObjectInitiliser ballInitObj = null;


        // Finds the initialisers of the object and of any held ball, located by the child name
        // Ball(Clone).
        foreach (PitchObjectInitiliser initObj in ObjectManager.pitchManager.initilisationObjects) {

            if (initObj.clone.transform == deleteObject.transform) {
                playerInitObj = initObj;
            }
            else if (ballObject != null && initObj.clone.transform == ballObject.transform) {
                ballInitObj = initObj;
            }
        }

        deletedObject.pitchObject = playerInitObj;
        deletedObject.ballObject = ballInitObj;


        // The undo entry is recorded before the clones are destroyed.
        AddToUndo(deletedObject);

        if (playerInitObj != null) {
            UnityEngine.Object.Destroy(playerInitObj.clone);
            ObjectManager.pitchManager.initilisationObjects.Remove(playerInitObj);
        }

        if (ballInitObj != null) {
            UnityEngine.Object.Destroy(ballInitObj.clone);
            ObjectManager.pitchManager.initilisationObjects.Remove(ballInitObj);
        }

        ResetMovementLines();
    }

    //Deletes actions from a specific point, including child actions
    public List<PlayerAction> DeleteActionsFromPoint(float fromTime, Player player) {
        // Actions are collected first and removed afterwards, because removing from actionStore
        // inside the foreach would throw.
        List<PlayerAction> removeActions = new List<PlayerAction>();

        foreach (PlayerAction action in actionStore) {
            if (action.player != player) {
                continue;
            }

            if (action.start >= fromTime) {
                removeActions.Add(action);
            }
            else if (action is PlayerMovementAction) {
                //Cut a running movement short at the point reached by fromTime
                if (action.start + action.duration >= fromTime) {

                    // Shortens a movement still running at fromTime. For example, origin (0,0,0)
                    // to (10,0,0) with start 2, duration 4 and fromTime 3 is a quarter of the way,
                    // giving target (2.5,0,0) and duration 1.
                    float secondsSinceActionBegun = fromTime - action.start;
                    float percentInTime = secondsSinceActionBegun / action.duration;

                    float targetDistance = Vector3.Distance(action.origin, action.target);
                    float distanceAcheivedAtTime = targetDistance * percentInTime;

                    Vector3 direction = (action.target - action.origin).normalized;
                    Vector3 posAchievedAtTime = action.origin + (direction * distanceAcheivedAtTime);

                    action.target = posAchievedAtTime;
                    action.duration = secondsSinceActionBegun;
                }
            }
        }

        foreach (PlayerAction action in removeActions) {
            actionStore.Remove(action);
        }

        //Check for chain of pass reations and delete too!
        List<PlayerAction> chainedActions = new List<PlayerAction>();
        // Cascade: a removed pass also removes its receiver's actions from the pass start. A
        // removed ball action removes movement actions on the same ball starting no earlier, plus
        // each mover's actions from that time. The recursion returns everything, so the result
        // includes all chained removals.
        foreach (PlayerAction action in removeActions) {
            //Check pass actions
            if (action is PlayerActionPass) {
                PlayerActionPass pass = (PlayerActionPass)action;
                chainedActions.AddRange(DeleteActionsFromPoint(pass.start, pass.receiver));
            }
            else if (action is PlayerBallAction) {
                List<PlayerAction> movementActionsToRemove = new List<PlayerAction>();

                foreach (PlayerAction moveAction in actionStore) {
                    if (moveAction is PlayerMovementAction && moveAction.start >= action.start && action.ball == moveAction.ball) {
                        movementActionsToRemove.Add(moveAction);
                    }
                }

                foreach (PlayerAction moveAction in movementActionsToRemove) {
                    chainedActions.AddRange(DeleteActionsFromPoint(moveAction.start, moveAction.player));
                }
            }
        }
        removeActions.AddRange(chainedActions);

        ResetMovementLines();

        return removeActions;
    }
    #endregion

    #region Pitch Settings
    //Setting the pitch type
    public void SetPichType(PitchTypes newPitchType) {
        // Hides the renderers under the child named after the current type and shows those under
        // the new one; the child names must equal the enum names.
        if (pitchType == newPitchType) return;

        GameObject pitch = GameObject.FindGameObjectWithTag("PitchLines");

        Transform currentPitchLines = pitch.transform.FindChild(pitchType.ToString());

        foreach (Transform line in currentPitchLines) {
            foreach (MeshRenderer renderer in line.GetComponentsInChildren<MeshRenderer>()) {
                renderer.enabled = false;
            }
        }

        Transform newPitchLines = pitch.transform.FindChild(newPitchType.ToString());

        foreach (Transform line in newPitchLines) {
            foreach (MeshRenderer renderer in line.GetComponentsInChildren<MeshRenderer>()) {
                renderer.enabled = true;
            }
        }

        pitchType = newPitchType;
    }

    public void InitialisePitchType() {
        GameObject pitch = GameObject.FindGameObjectWithTag("PitchLines");
        //Turn off renderers for all otjects first
        Transform pitchLines = pitch.transform;

        foreach (MeshRenderer renderer in pitchLines.GetComponentsInChildren<MeshRenderer>()) {
            renderer.enabled = false;
        }

        //Set looks of pitch to standard as default
        pitchType = PitchTypes.Plain;
        // pitchType was set to Plain just before, so this call is not skipped as a same-type
        // change and enables Standard over the fully hidden pitch.
        SetPichType(PitchTypes.Standard);
    }

    /// <summary>
    /// Inverted hides the decorative meshes and draws lines black; otherwise the decorations show
    /// and lines are white.
    /// </summary>
    public void Invert(bool invert) {
        //Get eyecandy from pitch
        Transform eyeCandy = GameObject.FindGameObjectWithTag("PitchEyeCandy").transform;

        foreach (MeshRenderer renderer in eyeCandy.GetComponentsInChildren<MeshRenderer>()) {
            renderer.enabled = !invert;
        }

        Transform pitchLines = GameObject.FindGameObjectWithTag("PitchLines").transform;
        foreach (MeshRenderer renderer in pitchLines.GetComponentsInChildren<MeshRenderer>()) {
            renderer.material.color = invert ? Color.black : Color.white;
        }
    }

    //Gets the length of the current play from 0
    public float TimelineMaxLength() {

        // An empty store reports 1 rather than 0; otherwise the result is the latest action end,
        // so actions ending at 3 and 5 give 5.
        if (actionStore == null || actionStore.Count == 0) return 1f;

        float maxTime = 0;

        foreach (PlayerAction action in actionStore) {
            float actionEnd = action.start + action.duration;
            maxTime = maxTime < actionEnd ? actionEnd : maxTime;
        }

        return maxTime;
    }
    #endregion
}
