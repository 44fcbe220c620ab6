/*
 * Handles the editor's screen and pitch input: a debug console, draggable and resizable text
 * boxes, and mouse-driven placing, moving, drawing, selecting and action-menu opening on the
 * pitch. Each call of PitchInteraction raycasts from the mouse, moves any preview object to the
 * hit point, then sends at most one button event to LeftMouseDown, LeftMouseUp or RightMouseDown.
 * These methods share fields such as placePrefab, placeExample, drawPoints, drawingType and
 * activePlayer. The Start and End methods set and clear that state. Screenshot state is only reset
 * here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GuiMain : MonoBehaviour
{
    enum ConeColourType { black, blue, brown, green, maroon, orange, purple, red, silver, white, yellow }

    enum StateKitSelected { none, team1kit, team1color, team2kit, team2color, personalkit, personalcolor }

    public enum StatePlayerShapeMenuSelect { none, shape }

    public enum StateShapeMenuSelect { none, fillcolor, bordercolor, transparency }

    public enum StateTextBoxMenuSelected { none, fillcolor, transparency, fontcolor, fontsize, font }

    enum StateToolMenuSelect { cursor, player, ball, equip, shape, ruler }

    #region extension functions

	/// <summary>
	/// The only command is "del &lt;playerId&gt; &lt;actionId&gt;". It removes every action of that
	/// player from actionStore at index actionId or later. For example, "del 3 5" on an 8-entry
	/// store checks indices 5 to 7 and deletes those whose player.id is 3.
	/// </summary>
	public void ConsoleWindow()
	{	var consoleWindow = new Rect (10, Screen.height-135, 300, 125);
		// Marks mouseInGui whenever the cursor is inside a 300x125 area around the console, which
		// is larger than the widgets actually drawn.
		if (consoleWindow.Contains (mousePosition)) {
			mouseInGui = true;
		}
        GUI.TextArea(new Rect(10, Screen.height - 135, 200, 100), debugWindow);
		console = GUI.TextField (new Rect (10, Screen.height-35, 170, 25), console);
        if(GUI.Button(new Rect(180, Screen.height-35, 30, 25), "GO"))
        {
            // Split always returns at least one element, so split[0] is safe; an empty console
            // gives "" and reports an invalid command.
            var split = console.Split(' ');
            if(split[0] == "del")
            {
                int playerId = 0, actionId = 0;

                // At least three tokens are needed and both ids must parse; extra tokens are
                // ignored.
                if(split.Length > 2 && int.TryParse(split[1], out playerId) && int.TryParse(split[2], out actionId))
                {
                    // Matches are gathered first and removed afterwards, because removing inside
                    // the index loop would shift later entries past i.
                    List<PlayerAction> delActions = new List<PlayerAction>();

                    // If actionId is at or beyond the store's count, the loop never runs and
                    // "Deleted 0 action(s)" is reported.
                    for(int i = actionId; i <= ObjectManager.pitchManager.actionStore.Count - 1; i++)
                    {
                        if (ObjectManager.pitchManager.actionStore[i].player.id == playerId)
                            delActions.Add(ObjectManager.pitchManager.actionStore[i]);
                    }

                    foreach(PlayerAction pa in delActions)
                    {
                        ObjectManager.pitchManager.actionStore.Remove(pa);
                        // Any exception from removing from undoStack is swallowed, so the rest of
                        // the matched actions are still deleted.
                        try { ObjectManager.pitchManager.undoStack.Remove(pa); }
                        catch {/*ignore*/}
                    }

                    debugWindow = string.Format("Deleted {0} action(s)", delActions.Count);
                    console = string.Empty;
                    ObjectManager.pitchManager.ReturnToInitial();
                }
                else debugWindow = "Invalid player or action id\n";
            }
            else debugWindow = "Invalid command\n";
        }
	}

    /// <summary>
    /// Adds a new textbox (window window) to the list of available textboxes to all user editing.
    /// </summary>
    public void InitiliseTextWindow() {
        // The new box is centred on screen; on a 1920x1080 screen it sits at x=860, y=490.
        float width = 200;
        float height = 100;

        var newTextArea = new TextBoxDetails(styleTextAreaTextDefault, styleTextAreaWindowDefault,
            new Rect((Screen.width - width)/2, (Screen.height - height)/2, width, height), "Enter text...");

        // Its position in textAreas is the windowId that TextWindow later receives.
        textAreas.Add (newTextArea);
    }

    /// <summary>
    /// Handles drawing and interaction of a single textbox window.
    /// </summary>
    /// <param name="windowId"></param>
    public void TextWindow(int windowId) {
        // Releasing the mouse inside a box's screen rect gives that box focus, which limits
        // resizing to that box.
        if (Input.GetMouseButtonUp(0)) {
            if (textAreas[windowId].rect.Contains(mousePosition)) {
                focusedWindow = windowId;
            }
		}
		
		GUI.color = Color.white;

        // Coordinates from here on are local to the window, so (4,4) is its top-left corner.
        GUI.DrawTexture(new Rect(4, 4, 16, 16), this.styleTextAreaDragTexture);

        // The close button sits at the top right. After RemoveAt, windowId no longer refers to
        // this box, so the method returns at once.
        if (GUI.Button(new Rect(textAreas[windowId].rect.width - 15, 6, 10, 11), string.Empty, styleTextAreaCloseButton)) {
            textAreas.RemoveAt(windowId);
            focusedWindow = -1;
            return;
        }

        // statusTextBoxResizing is shared by all boxes. While it is set, a plain texture replaces
        // the RepeatButton, so the button only starts a resize.
        if (statusTextBoxResizing) {
            GUI.DrawTexture(new Rect(textAreas[windowId].rect.width - 15, textAreas[windowId].rect.height - 16, 14, 15), styleTextAreaResizeTexture); 
        } else
            if (GUI.RepeatButton(new Rect(textAreas[windowId].rect.width - 15,
                textAreas[windowId].rect.height - 16,
                14, 15), string.Empty, styleTextAreaResizeButton)) {
                statusTextBoxResizing = true;
            }

        if (statusTextBoxResizing && windowId == focusedWindow) {
            Vector3 mp = Input.mousePosition;
            // Input.mousePosition counts y from the bottom, while GUI rects count from the top, so
            // y is flipped.
            mp.y = Screen.height - mp.y;

            // The new size is the distance from the box's top-left corner to the mouse, with a
            // minimum of 100x50. For example, rect.x=860 and mouse x=900 give w=40, which is
            // raised to 100.
            float w = mp.x - textAreas[windowId].rect.x;
            float h = mp.y - textAreas[windowId].rect.y;

            w = w < 100 ? 100 : w;
            h = h < 50 ? 50 : h;

            textAreas[windowId].rect = new Rect(textAreas[windowId].rect.x, textAreas[windowId].rect.y, w, h);
        }

        // The text area fills the box below a 30-pixel header, with a 2-pixel margin on each side.
        textAreas[windowId].text = GUI.TextArea(new Rect(2, 30, textAreas[windowId].rect.width - 4,
                                        textAreas[windowId].rect.height - 30), textAreas[windowId].text,
                                        textAreas[windowId].textStyle);

        // Called last, so the close and resize controls above get the mouse before the whole
        // window becomes a drag handle.
        GUI.DragWindow();
    }

    #endregion

	private void PitchInteraction (bool hideControls)
	{
		if (ObjectManager.forceTester.testing)
			return;

		//--hot key for exit on next play---
		if (Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetKeyDown (KeyCode.Return)) {
			// Enter or Return cancels placement and then closes the action menu, or else deselects
			// the active player. Open drawings of type circle or higher are finalised from the
			// points collected so far.
			EndPlacingObject ();
			if (actionMenuShow) {
				actionMenuShow = false;
			} else if (activePlayer != null) {
				activePlayer.Select (false);
				activePlayer = null;
			}

			// This relies on enum order: every type from circle onward is built from drawPoints.
			if (drawingType >= DrawingManager.DrawingType.circle) {
				ObjectManager.drawingManager.CreateDrawing (drawingType, drawPoints);
	          	EndDrawing ();
				SetToolBarSelection(StateToolMenuSelect.cursor);
			}

			return;
		}
		// While the action menu is open, the pitch ignores the mouse.
		if (actionMenuShow)
			return;

		RaycastHit hit;
		
		// If the ray from the active camera hits nothing, no preview moves and no click is
		// handled.
		if (!Physics.Raycast(ObjectManager.cameraManager.GetActiveCamera().ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity)) //puts raycast onto a variable and casts object as a variable to be worked on
			return;
		
		if (hit.transform == null)
			return;
		
		mouseHit = hit.point;
		//if its an example object Update the position to match the hit
		if (placeExample != null) {
					// A ball preview over a player model is parented to that player at local
					// offset (0, 0.1, 0.2). Otherwise previews snap to the hit point, with balls
					// raised to y 0.1 and others placed at y 0.
					if (placeExample.CompareTag ("Ball") && hit.transform.gameObject.CompareTag ("PlayerModel")) {
								placeExample.transform.parent = hit.transform.parent;
								placeExample.transform.localPosition = new Vector3 (0, 0.1f, 0.2f);
					} else {
								if (placeExample.CompareTag ("Ball"))
										placeExample.transform.position = new Vector3 (hit.point.x, 0.1f, hit.point.z);
								else
										placeExample.transform.position = new Vector3 (hit.point.x, 0, hit.point.z);
                                // Grabbers update their drawing point through SetPoint; other
                                // previews are parented to pitchManager.
                                if (placeExample.CompareTag("DrawingGrabber"))
                                    placeExample.GetComponent<Grabber>().SetPoint();
                                else
								    placeExample.transform.parent = pitchManager.transform;
					}
		}

		//if there's a new or believed mouseButtonDown
		if (Input.GetMouseButtonDown (0)) {
			//if we weren't pressed before
			if (!leftMouseIsDown) {
				// The leftMouseIsDown guard keeps LeftMouseDown from running twice before the
				// matching release.
				LeftMouseDown (hit);
				//set the pressed bool
				leftMouseIsDown = true;
				hoverMenuShow = false;
			}
			//otherwise leave it as it is
		} else if (Input.GetMouseButtonUp (0)) { //else do the same (but opposite) for mouse ups.
			leftMouseIsDown = false;
			LeftMouseUp (hit);
			// Shows the preview again after LeftMouseDown hid it on placement.
			if(placeExample != null && !placeExample.CompareTag("DrawingGrabber"))
				placeExample.GetComponent<PitchObject> ().show ();
		} else if (Input.GetMouseButtonDown (1)) {
			if (!rightMouseIsDown){
				RightMouseDown (hit);
				rightMouseIsDown = true;
				
			}
		} else if (Input.GetMouseButtonUp (1)) {
			rightMouseIsDown = false;
		}
	}
	/// <summary>
	/// Does all transciation for when you right click.
	/// </summary>
	private void RightMouseDown (RaycastHit hit)
	{
		// Walks up the parents of the hit collider to the first object with a PitchObject, Grabber
		// or PitchDrawing. Its screen position becomes the hover menu anchor.
		if (!hit.transform.gameObject.CompareTag ("PitchCollider") && hit.transform.gameObject) {
			GameObject go = hit.transform.gameObject;
			while (go.GetComponent<PitchObject>() == null && go.GetComponent<Grabber>() == null && go.GetComponent<PitchDrawing>() == null) {
				go = go.transform.parent.gameObject;
			}
			
			hoverMenuObject = go;
			hoverMenuPos = ObjectManager.cameraManager.GetActiveCamera().WorldToScreenPoint (hoverMenuObject.transform.position);
			hoverMenuShow = true;
		}
	}

	/// <summary>
	/// Does all transciation for when you left click.
	/// </summary>
	private void LeftMouseDown (RaycastHit hit)
	{
		// A press within 0.17 s of the previous one counts as a double click. Resetting to -1
		// makes a third press start a new pair. For example, presses at 10.00 and 10.10 form a
		// double click, and a press at 10.30 starts over.
		isDoubleClick = false;
		if (doubleClickStart > 0 && Time.time - doubleClickStart < 0.17f) {
			isDoubleClick = true;
			doubleClickStart = -1;
		} else {
			doubleClickStart = Time.time;
		}
		
		//if there is a object selected to be placed
		if (placePrefab) {
			pitchManager.PlaceObject (placePrefab, hit);
			placeExample.GetComponent<PitchObject> ().hide ();
			return;
		}
		// In drawing mode a single click adds a point and stops there. A double click adds no
		// point; it finalises types of circle or higher and then goes on to the shape and grabber
		// checks.
		if (drawingType > DrawingManager.DrawingType.none) {
			if (isDoubleClick) {
				//if double click run draw code
				if(drawingType >= DrawingManager.DrawingType.circle) {
					ObjectManager.drawingManager.CreateDrawing (drawingType, drawPoints);
					EndDrawing ();
					SetToolBarSelection(StateToolMenuSelect.cursor);
				}
			}else{
				HandleDrawing(hit);
				return;
			}
		}
		/*if hitting a shape*/
		if(hit.transform.gameObject.CompareTag("Shape")) {
			activeShape = hit.transform.gameObject.GetComponent<PitchDrawing>();
		}else{
			activeShape = null;
		}

		/*If Clicked Object Is a Drawing Grabber*/
		if(ObjectManager.drawingManager.grabbersEnabled && hit.transform.gameObject.CompareTag("DrawingGrabber")) {
			StartMovingObject(hit.transform.gameObject);
		}
	}

	private void LeftMouseUp (RaycastHit hit)
	{
		
		// Cases are taken in this order: finish a move, link a connector to a player, open the
		// action menu in record mode, or otherwise inspect or select a player.
		if (movingObject) {
			pitchManager.PlaceMovingObject (placeExample, hit.point);
			movingObject = false;
			placeExample = null;
		}else if (connectorFromPlayer && hit.transform.gameObject.CompareTag("PlayerModel")) {
			Player toLunk = hit.transform.parent.GetComponent<Player> ();
			connectorFromPlayer.SetPlayerConnector(toLunk);
			connectorFromPlayer = null;
		}else if (statusRecordMode && activePlayer != null && !forcePassToPlayer) {
			// In record mode, releasing on the active player's own model does nothing.
			if (hit.transform == activePlayer.transform.FindChild ("PlayerModel").transform) {
				return;
			}
			List<PlayerAction> hitPlayerActions = activePlayer.GetActions(hit);
            InitiliseActionMenu(Input.mousePosition, hitPlayerActions);
		}else {
			Debug.Log (string.Format("Hit: {0}", hit.transform.name));
			if (hit.transform.gameObject.CompareTag ("PlayerModel")) {
				Player hitPlayer = hit.transform.parent.GetComponent<Player> ();
				
				// Lists each stored action of this player with its actionStore index, title and
				// start; these indices are what the console's "del" command takes.
				debugWindow = string.Format ("Player id = {0}\n", hitPlayer.id);
				
				for (int i = 0; i <= ObjectManager.pitchManager.actionStore.Count - 1; i++) {
					if (ObjectManager.pitchManager.actionStore [i].player.id == hitPlayer.id) {
						debugWindow += string.Format ("[{0}] {1} @ {2} \n", i, ObjectManager.pitchManager.actionStore[i].title , ObjectManager.pitchManager.actionStore[i].start);
					}
				}

				if (forcePassToPlayer) {
					// selectedAction is cast to PlayerActionPass. Pass mode, the PassTarget object
					// and the menu are cleared only when SavePassAction returns true.
					PlayerActionPass passAction = (PlayerActionPass)selectedAction;
					
					if(ObjectManager.pitchManager.SavePassAction(passAction, hitPlayer)) {
							forcePassToPlayer = false;
							Destroy (GameObject.FindGameObjectWithTag ("PassTarget"));
							ClearActionMenu ();
					}
				}else if(hitPlayer != null) {
					if(activePlayer != null) {
						activePlayer.Select (false);
					}
					activePlayer = hitPlayer;
					activePlayer.Select (true);
				}
			}
		}
	}

	private void HandleDrawing (RaycastHit hit)
	{
		// Each click adds a point. A circle completes at 2 points, a tri at 3 and a quad at 4;
		// other types need Enter or a double click.
		drawPoints.Add (hit.point);
		
		if (drawingType == DrawingManager.DrawingType.circle && drawPoints.Count == 2) {
			ObjectManager.drawingManager.CreateDrawing (DrawingManager.DrawingType.circle, drawPoints);
			EndDrawing ();
			SetToolBarSelection (StateToolMenuSelect.cursor);
		} else if (drawingType == DrawingManager.DrawingType.tri && drawPoints.Count == 3) {
			ObjectManager.drawingManager.CreateDrawing (DrawingManager.DrawingType.tri, drawPoints);
			EndDrawing ();
			SetToolBarSelection (StateToolMenuSelect.cursor);
		}else if (drawingType == DrawingManager.DrawingType.quad && drawPoints.Count == 4) {
			ObjectManager.drawingManager.CreateDrawing (DrawingManager.DrawingType.quad, drawPoints);
			EndDrawing ();
			SetToolBarSelection (StateToolMenuSelect.cursor);
		}
	}

    /// <summary>
    /// Opening the menu also pauses the pitch state and resets actionMenuPrefs to false.
    /// </summary>
    private void InitiliseActionMenu(Vector3 position, IList<PlayerAction> playerActions)
    {
        actionMenuPosition = position;
        actionMenuActions = playerActions;
        actionMenuShow = true;
        actionMenuPrefs = false;
        
        ObjectManager.pitchManager.PauseState();
    }

    private void ClearActionMenu()
    {
        actionMenuShow = false;
        mouseInGui = true;
    }

	/// <summary>
	/// Resets the pitch, replaces any previous preview with a new instance, and turns off its
	/// colliders. Without this, the raycast in PitchInteraction would hit the preview itself.
	/// </summary>
	public void StartPlacingObject (GameObject prefab)
	{
		ObjectManager.pitchManager.ReturnToInitial();
		statusToolSubMenuShow = false;
		placePrefab = prefab;
		if (placeExample != null) {
			Destroy(placeExample);
		}
		placeExample = Instantiate(prefab) as GameObject;
		placeExample.GetComponent<PitchObject>().show();
		if(placeExample.CompareTag("Ball")) {
			// Keeps the ball preview from showing its highlight.
			placeExample.GetComponent<Ball>().disableHighlight = true;
		}
		foreach(Collider c in placeExample.transform.GetComponentsInChildren<Collider> ()){
			c.enabled = false;
		}

	}

	/// <summary>
	/// The existing object itself becomes placeExample with its colliders off. LeftMouseUp later
	/// passes it to PlaceMovingObject, and moveOrigin keeps its start position.
	/// </summary>
	public void StartMovingObject (GameObject obj)
	{
		placeExample = obj;
		foreach(Collider c in placeExample.transform.GetComponentsInChildren<Collider> ()){
			c.enabled = false;
		}
		movingObject = true;
		moveOrigin = obj.transform.position;

	}

	/// <summary>
	/// Ends the placing object.
	/// </summary>
	public void EndPlacingObject ()
	{
		// Returns the tool menu to the cursor and destroys the current preview.
		statusToolMenuSelect = StateToolMenuSelect.cursor;
		placePrefab = null;
		Destroy (placeExample);

	}

	public void EndDrawing ()
	{
		// Clears the drawing mode and its points and disables grabber dragging.
		drawingType = DrawingManager.DrawingType.none;
		drawPoints = new List<Vector3> ();
		ObjectManager.drawingManager.grabbersEnabled = false;
	}

    /// <summary>
    /// Only sets the screenshot flags and stores the print and invert options; no capture happens
    /// in this method.
    /// </summary>
    public void TakeScreenshot(bool print, bool invert) {
        screenshotMode = true;
        screenshotSetStart = false;
        screenshotLockClick = false;
        screenshotStartTimer = 0;
        screenshotPrint = print;
        screenshotInvert = invert;
    }

    /// <summary>
    /// Must be started as a coroutine; it re-enables screenshot clicks half a second later.
    /// </summary>
    public IEnumerator UnlockScreenshotClick() {
        yield return new WaitForSeconds(0.5f);
        screenshotLockClick = false;
    }

}
