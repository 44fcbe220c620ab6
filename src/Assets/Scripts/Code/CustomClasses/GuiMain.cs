/*
 * Draws the whole immediate-mode interface on each OnGUI call. Screenshot area selection takes
 * over the pass when it is active. Otherwise edit mode draws the tool bars, menus, text windows,
 * action and hover menus and pitch interaction, and play mode draws a small toolbar. Each drawn
 * panel ORs into mouseInGui when the cursor is inside it, and late in the pass that flag decides
 * whether the pass ends at the tooltip or hands the input to PitchInteraction. Menu state lives in
 * statusMenuBarSelected and statusSubMenuBarSelected, which SetMenuBarSelection and
 * SetSubMenuBarSelection toggle while ending object placement and clearing pending confirmations
 * and pickers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class GuiMain : MonoBehaviour
{
	void OnGUI()
	{
		if(!statusGuiEnabled)
			return;

		if (screenshotMode)
		{
			// Clicks are ignored until the accumulated delay passes 0.5 s. Each OnGUI call adds
			// Time.deltaTime, so the wait counts calls as well as frames.
			if (screenshotStartTimer < 0.5f)
			{
				screenshotStartTimer += Time.deltaTime;
				return;
			}
			if (!screenshotSetStart)
				GUI.Label (new Rect (0, 0, Screen.width, Screen.height), "Click to select the area you wish to screenshot", styleBallPhysicsText);

			// GetMouseButtonUp stays true for a whole frame while OnGUI can run several times in
			// it. screenshotLockClick keeps one release from being taken as both corners.
			if (Input.GetMouseButtonUp (0) && !screenshotLockClick)
			{
				screenshotLockClick = true;
				if (!screenshotSetStart)
				{
					screenshotSelectionStart = Input.mousePosition;
					screenshotSetStart = true;
				}
				else
				{
					// Input.mousePosition has its origin at the bottom left and GUI has it at the
					// top left, so y is flipped: with Screen.height 1080, a mouse y of 1000
					// becomes 80.
					Vector2 start = new Vector2(screenshotSelectionStart.x, Screen.height - screenshotSelectionStart.y);
					Vector2 end = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
					// The two corners are passed in click order, so the second may lie above or
					// left of the first.
					StartCoroutine (SaveLoad.GetInstance ().SaveScreenshot (start, end, screenshotInvert, screenshotPrint));
					screenshotMode = false;
				}
				StartCoroutine (UnlockScreenshotClick ());

			}
			return;
		}

		// blockMouse is true while the action menu is open, ball physics is being tested or a pass
		// target is awaited. It suppresses playback, camera, tool, kit and window input, but the
		// menu bars are still drawn.
		bool blockMouse = actionMenuShow || ObjectManager.forceTester.testing || forcePassToPlayer;

		// This must run before any panel ORs into mouseInGui, so that a flag left over from
		// earlier passes can be cleared first.
		MouseInGuiHandler();

		
		// This is reset each pass and set again by SubMenuBar. The end of SubMenuBar reads it to
		// decide whether a click clears the focused text window.
		mouseInSubMenu = false;

		// The flipped cursor position is kept in a field because the menu methods test their
		// rectangles against it.
		mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

		if(!blockMouse)
		{
			PlaybackControls();
			// Camera controls run only in edit mode or in full screen.
			if((editMode || Screen.fullScreen) && !blockMouse)
				CameraControls();
		}

		if (editMode)
		{
			// 44 is the MenuBar strip height, and the 3 adds a small gap below it.
			topBuffer = 44 + 3;//ScreenShot Bar


			if(!blockMouse)
			{
				// Tools and the kit bar are hidden whenever a File/Edit/Setup/Pitch Type dropdown
				// is open.
				if (statusMenuBarSelected == -1)
					Tools ();
				// The kit bar also stays hidden while a personal kit or colour choice is active
				// for an active player, or while a text box menu is open.
				if (statusMenuBarSelected == -1)
					if ((statusKitSelected != StateKitSelected.personalkit && statusKitSelected != StateKitSelected.personalcolor) || activePlayer == null)
						if (statusTextBoxMenuSelected == StateTextBoxMenuSelected.none)
							KitSelectionBar ();
			}
			// Immediate GUI paints in call order, so drawing MenuBar after SubMenuBar puts the
			// menu bar and its dropdowns over the sub bar.
			SubMenuBar ();
			MenuBar();
			if(!blockMouse)
			{
				if (showDebugWindow && adminMode)
					ConsoleWindow ();

				//Text Windows
				for (int i = 0; i < textAreas.Count; i++)
				{
					// The window tint is set per window and reset to white so that later controls
					// are not tinted.
					GUI.color = textAreas[i].windowColor;
					// The window id is the list index, which TextWindow receives. Removing an
					// entry shifts the ids of later windows. The returned rect is stored so that
					// dragging persists.
					textAreas[i].rect = GUI.Window(i, textAreas[i].rect, TextWindow, string.Empty, textAreas[i].windowStyle);
					GUI.color = Color.white;
				}
			}


			if(ObjectManager.forceTester.testing)
			{
				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Calculating Ball Physics", styleBallPhysicsText);
			}
			else if(forcePassToPlayer)
			{
				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Select player to intercept pass", styleBallPhysicsText);
				// Cancelling drops the pending action if it was stored, destroys the pass target
				// marker and leaves pass-selection mode.
				if(GUI.Button(new Rect((Screen.width - 82)/2, Screen.height - 200, 82, 33), "Cancel", styleActionCancelButton))
				{
					if(ObjectManager.pitchManager.actionStore.Contains(selectedAction))
						ObjectManager.pitchManager.actionStore.Remove(selectedAction);
					Destroy(GameObject.FindGameObjectWithTag("PassTarget"));
					selectedAction = null;
					forcePassToPlayer = false;
					ClearActionMenu();
				}
			}

			if(actionMenuShow)
			{
				ActionMenu();
			}
			else if(hoverMenuShow)
			{
				HoverMenu();
			}

			if(backupShow)
			{
				// The TextArea result is not assigned, so edits typed here are not kept in
				// backupXml.
				GUI.TextArea(new Rect(120, 50, 300, 300), backupXml);
				if(GUI.Button(new Rect(120, 350, 50, 30), "Done"))
				{
					backupShow = false;
				}
			}

			// Over GUI or with a tooltip showing, the pass ends here, so clicks never reach
			// PitchInteraction. The return also skips the DrawTooltip call at the end.
			if(mouseInGui || GUI.tooltip != string.Empty)
			{
				DrawTooltip();
				return;
			}
			else
			{
				// A click on the pitch closes any open dropdown.
				if(Input.GetMouseButton(0))
					CloseMenuBar();
				PitchInteraction(blockMouse);
			}
        }
        else
        {
			// Play-mode toolbar. The TakeScreenshot arguments match the menu labels: (true,false)
			// is Print, (true,true) is Print Inverted and (false,false) is a plain screenshot.
			if(GUI.Button(new Rect(10, 10, 110, 33), string.Empty, ObjectManager.pitchManager.ballsHighlighted? styleBallTrailsActive : styleBallTrails))
			{
				ObjectManager.pitchManager.ballsHighlighted = !ObjectManager.pitchManager.ballsHighlighted;
			}
			if (GUI.Button (new Rect (Screen.width - 289, 10, 40, 33), string.Empty, stylePrint))
			{
				TakeScreenshot (true, false);
			}
			if (GUI.Button (new Rect (Screen.width - 249, 10, 40, 33), string.Empty, stylePrintInverted))
			{
				TakeScreenshot (true, true);
			}
			if (GUI.Button (new Rect (Screen.width - 199, 10, 40, 33), string.Empty, styleScreenshot))
			{
				TakeScreenshot (false, false);
			}
			if(GUI.Button(new Rect(Screen.width - 149, 10, 139, 33), string.Empty, Screen.fullScreen? styleFullScreenExit : styleFullScreen))
			{
				Screen.fullScreen = !Screen.fullScreen;
				// This reapplies the desktop resolution with the new full-screen flag.
				Screen.SetResolution(Screen.currentResolution.width,Screen.currentResolution.height,Screen.fullScreen);
			}
		}

		DrawTooltip();
    }

	void DrawTooltip()
	{
		if(!toolTipsEnabled || GUI.tooltip == string.Empty)
			return;

		// A new tooltip text restarts the timer, so a tooltip appears only after the same text has
		// stayed up for 0.5 s of accumulated time.
		if(GUI.tooltip != string.Empty && GUI.tooltip != toolTipHolder)
		{
			toolTipTimer = 0f;
			toolTipHolder = GUI.tooltip;
			return;
		}

		toolTipTimer += Time.deltaTime;
		if(toolTipTimer < 0.5f)
			return;

		// The label sits 20 px right of and below the cursor, in GUI coordinates.
		float xPos = Input.mousePosition.x + 20;
		float yPos = Screen.height - Input.mousePosition.y + 20;

		float width = 150f;
		// The height is measured for text wrapped at 150 px, so long tooltips grow downward.
		float height = styleTooltip.CalcHeight(new GUIContent(GUI.tooltip), width);

		// The label flips to the other side near an edge. With Screen.width 1920 and a mouse x of
		// 1800, xPos 1820 plus 130 gives 1950, which exceeds 1920, so xPos becomes 1670.
		if(xPos + (width - 20) > Screen.width)
			xPos -= width;

		if(yPos + (height - 20) > Screen.height)
			yPos -= height;

		GUI.Label(new Rect(xPos, yPos, width, height), GUI.tooltip, styleTooltip);
	}

	void MouseInGuiHandler()
	{
		// Once set, mouseInGui stays true while the timer runs. After the timer exceeds 1 s, the
		// flag is cleared at the start of every pass and must be set again by a panel under the
		// cursor. The timer resets only when the flag is found false.
		if(mouseInGui)
		{
			if(mouseInGuiTimer > 1f)
				mouseInGui = false;
			else
				mouseInGuiTimer += Time.deltaTime;
		}
		else
		{
			mouseInGuiTimer = 0f;
		}
	}

	void SetMenuBarSelection(int selection)
	{
		// Any object being placed is ended before the menus change, so a placement does not
		// survive a menu switch.
		EndPlacingObject ();
		// Choosing the open index closes the menu. Passing -1 always closes it, which is how the
		// dropdown actions dismiss themselves.
		statusMenuBarSelected = statusMenuBarSelected == selection ? -1 : selection;
		statusSubMenuBarSelected = -1;
		statusToolMenuSelect = StateToolMenuSelect.cursor;
		statusKitSelected = GuiMain.StateKitSelected.none;
		confirmActionWipe = false;
		confirmSessionWipe = false;
		statusLineColourSelected = false;
		statusConeColourSelected = false;
		statusPlayerStripTypeSelected = false;
	}

	void CloseMenuBar()
	{
		// Unlike SetMenuBarSelection, this keeps the tool, kit, confirmation and picker states.
		statusMenuBarSelected = -1;
		statusSubMenuBarSelected = -1;
	}

	void SetSubMenuBarSelection(int selection)
	{
		EndPlacingObject ();
		// Opening a sub menu always closes the main dropdown, so at most one of the two is open.
		statusMenuBarSelected = -1;
		statusSubMenuBarSelected = statusSubMenuBarSelected == selection ? -1 : selection;
		statusToolMenuSelect = StateToolMenuSelect.cursor;
		statusKitSelected = GuiMain.StateKitSelected.none;
		confirmActionWipe = false;
		confirmSessionWipe = false;
		statusLineColourSelected = false;
		statusConeColourSelected = false;
		statusPlayerStripTypeSelected = false;
	}

	void MenuBar()
	{
		int height = 44;
		Rect rect = new Rect(0f, 0f, Screen.width, height);

		// Only the 44 px strip counts here. Each dropdown adds its own rectangle below.
		mouseInGui |= rect.Contains(mousePosition);

		// The group is stretched to full screen height so that dropdowns hanging under the bar are
		// not clipped.
		rect.height = Screen.height;
		GUI.BeginGroup(rect);

		GUI.BeginGroup(new Rect(20f, 0f, Screen.width, Screen.height));
		if(statusMenuBarSelected == 0)
		{//FILE
			// The height is 5 + 46 + 4 rows of 36, which is 195. The rows start at y 45, just
			// under the bar.
			Rect rectFile = new Rect(0f, 0f, 200f, 5 + 46 + 36*4);

			mouseInGui |= rectFile.Contains(mousePosition);

			GUI.BeginGroup(rectFile);

			GUI.DrawTexture(new Rect(0f, 0f, 200f, 200f), styleMenuBarDropDown);
			int buttonCount = 0;
			// buttonCount++ steps each row down by 36 px.
			if(GUI.Button(new Rect(5f, 45 + 36 * (buttonCount++), 190f, 36f), "Save Session", styleMenuBarListButton))
			{
				SaveLoad.GetInstance().Save();
				SetMenuBarSelection(-1);
			}
			if(GUI.Button(new Rect(5f, 45 + 36 * (buttonCount++), 190f, 36f), "Save Screenshot", styleMenuBarListButton))
			{
				TakeScreenshot (false, false);
				SetMenuBarSelection(-1);
			}
			if(GUI.Button(new Rect(5f, 45 + 36 * (buttonCount++), 190f, 36f), "Print", styleMenuBarListButton))
			{
				TakeScreenshot (true, false);
				SetMenuBarSelection(-1);
			}
			if(GUI.Button(new Rect(5f, 45 + 36 * (buttonCount++), 190f, 36f), "Print Inverted", styleMenuBarListButton))
			{
				TakeScreenshot (true, true);
				SetMenuBarSelection(-1);
			}

			GUI.EndGroup();
		}

		if(statusMenuBarSelected == 1)
		{//EDIT
			Rect rectDelete = new Rect(65f, 0f, 200f, 160f);

			mouseInGui |= rectDelete.Contains(mousePosition);

			GUI.BeginGroup(rectDelete);
			GUI.DrawTexture(new Rect(0f, 0f, 200f, 200f), styleMenuBarDropDown);

			if(GUI.Button(new Rect(5f, 45f, 190f, 36f), "Undo", styleMenuBarListButton))
			{
				ObjectManager.pitchManager.UndoLast();
				SetMenuBarSelection(-1);
			}
			// The first click on Delete only sets confirmActionWipe, which reveals Sure? over the
			// right end of the same row. Confirming replaces the list, and SetMenuBarSelection
			// clears the flag.
			if(confirmActionWipe && GUI.Button(new Rect(140, 81, 50, 36), "Sure?"))
			{
				ObjectManager.pitchManager.actionStore = new List<PlayerAction>();
				SetMenuBarSelection(-1);
				ObjectManager.pitchManager.ResetMovementLines();
			}
			if(GUI.Button(new Rect(5f, 81f, 190f, 36f), "Delete all actions", styleMenuBarListButton))
			{
				confirmActionWipe = true;
			}
			if(confirmSessionWipe && GUI.Button(new Rect(140, 117, 50, 36), "Sure?"))
			{
				ObjectManager.pitchManager.actionStore = new List<PlayerAction>();
				// Each placed clone is destroyed before the initialiser list is replaced, so no
				// pitch objects remain without an entry.
				foreach (PitchObjectInitiliser pitchObject in ObjectManager.pitchManager.initilisationObjects) {
					Destroy(pitchObject.clone);
				}
				ObjectManager.pitchManager.initilisationObjects = new List<PitchObjectInitiliser>();
				SetMenuBarSelection(-1);
				ObjectManager.drawingManager.DestoryDrawings();

				ObjectManager.pitchManager.ResetMovementLines();
			}
			if(GUI.Button(new Rect(5f, 117f, 190f, 36f), "Clear session", styleMenuBarListButton))
			{
				confirmSessionWipe = true;
			}
			GUI.EndGroup();
		}


		if(statusMenuBarSelected == 2)
		{//Set Up
			// Seven rows fit in 304 px, and admin mode adds 36 for the extra toggle.
			Rect rectSetup = new Rect(130f, 0f, 200f, 304 + (adminMode?36:0));

			mouseInGui |= rectSetup.Contains(mousePosition);

			GUI.BeginGroup(rectSetup);
			GUI.DrawTexture(new Rect(0f, 0f, 200f, 372f), styleMenuBarDropDown);

			int buttonCount = 0;
			// The toggles write straight back into pitchManager on every pass.
			ObjectManager.pitchManager.autoPlayOnActionCreation = GUI.Toggle(new Rect(5f, 45f + 36*(buttonCount++), 190f, 36f), ObjectManager.pitchManager.autoPlayOnActionCreation, "Auto play", styleMenuBarListToggle);
			ObjectManager.pitchManager.showPlayerNo = GUI.Toggle(new Rect(5f, 45f + 36*(buttonCount++), 190f, 36f), ObjectManager.pitchManager.showPlayerNo, "Show player numbers", styleMenuBarListToggle);
			ObjectManager.pitchManager.showPlayerName = GUI.Toggle(new Rect(5f, 45f + 36*(buttonCount++), 190f, 36f), ObjectManager.pitchManager.showPlayerName, "Show player names", styleMenuBarListToggle);
			ObjectManager.pitchManager.goalsFlags = GUI.Toggle(new Rect(5f, 45f + 36*(buttonCount++), 190f, 36f), ObjectManager.pitchManager.goalsFlags, "Hide Goals And Flags", styleMenuBarListToggle);
			ObjectManager.pitchManager.ballsHighlighted = GUI.Toggle(new Rect(5f, 45f + 36*(buttonCount++), 190f, 36f), ObjectManager.pitchManager.ballsHighlighted, "Ball Trails", styleMenuBarListToggle);
			if(GUI.Button(new Rect(5f, 45f + 36*(buttonCount++), 190f, 36f), "Cone Colour", statusConeColourSelected? styleMenuBarListButtonActive : styleMenuBarListButton))
			{
				statusConeColourSelected = !statusConeColourSelected;
			}
			toolTipsEnabled = GUI.Toggle (new Rect(5f, 45f + 36*(buttonCount++), 190f, 36f), toolTipsEnabled, "Tooltips", styleMenuBarListToggle);

			if(adminMode)
				showDebugWindow = GUI.Toggle(new Rect(5f, 45f + 36*(buttonCount++), 190f, 36f), showDebugWindow, "Show action window", styleMenuBarListToggle);

			GUI.EndGroup();

			if(statusConeColourSelected)
			{
				// The colour picker opens to the right of the Setup dropdown, outside its group
				// but still inside the 20 px offset group.
				Rect rectDrawingConeColourMenu = new Rect(335f, 40, 200f, 410f);
			
				mouseInGui |= rectDrawingConeColourMenu.Contains(mousePosition);

				GUI.BeginGroup(rectDrawingConeColourMenu);
				
				GUI.DrawTexture(new Rect(0f, 0f, 200f, 410f), styleMenuBarDropDown);
				
				if(GUI.Button(new Rect(5f, 6f, 190f, 36f), "Black", styleMenuBarListButton))
				{
					// Each choice closes every menu through SetMenuBarSelection(-1), which also
					// clears statusConeColourSelected.
					coneColor = ConeColourType.black;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 42f, 190f, 36f), "Blue", styleMenuBarListButton))
				{
					coneColor = ConeColourType.blue;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 78f, 190f, 36f), "Brown", styleMenuBarListButton))
				{
					coneColor = ConeColourType.brown;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 114f, 190f, 36f), "Green", styleMenuBarListButton))
				{
					coneColor = ConeColourType.green;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 150f, 190f, 36f), "Maroon", styleMenuBarListButton))
				{
					coneColor = ConeColourType.maroon;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 186f, 190f, 36f), "Orange", styleMenuBarListButton))
				{
					coneColor = ConeColourType.orange;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 222f, 190f, 36f), "Purple", styleMenuBarListButton))
				{
					coneColor = ConeColourType.purple;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 258f, 190f, 36f), "Red", styleMenuBarListButton))
				{
					coneColor = ConeColourType.red;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 294f, 190f, 36f), "Silver", styleMenuBarListButton))
				{
					coneColor = ConeColourType.silver;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 330f, 190f, 36f), "White", styleMenuBarListButton))
				{
					coneColor = ConeColourType.white;
					SetMenuBarSelection(-1);
				}
				if(GUI.Button(new Rect(5f, 366f, 190f, 36f), "Yellow", styleMenuBarListButton))
				{
					coneColor = ConeColourType.yellow;
					SetMenuBarSelection(-1);
				}
				
				GUI.EndGroup();
			}
		}
		if(statusMenuBarSelected == 3)
		{//Pitch Type
			Rect rectSetup = new Rect(195f, 0f, 200f, 300f);
			
			mouseInGui |= rectSetup.Contains(mousePosition);
			
			GUI.BeginGroup(rectSetup);
			GUI.DrawTexture(new Rect(0f, 0f, 200f, 300f), styleMenuBarDropDown);
			
			int buttonCount = 0;

			// The active style marks the current pitch type, and buttonCount sets each row's y.
			if(GUI.Button(new Rect(5f, 45f, 190f, 36f), "Plain", ObjectManager.pitchManager.pitchType == PitchManager.PitchTypes.Plain ? styleMenuBarListButtonActive : styleMenuBarListButton))
			{
				ObjectManager.pitchManager.SetPichType(PitchManager.PitchTypes.Plain);
				SetMenuBarSelection(-1);
			}
			buttonCount ++;

			if(GUI.Button(new Rect(5f, 45f + buttonCount * 36, 190f, 36f), "Standard", ObjectManager.pitchManager.pitchType == PitchManager.PitchTypes.Standard ? styleMenuBarListButtonActive : styleMenuBarListButton))
			{
				ObjectManager.pitchManager.SetPichType(PitchManager.PitchTypes.Standard);
				SetMenuBarSelection(-1);
			}
			buttonCount ++;
			
			if(GUI.Button(new Rect(5f, 45f + buttonCount * 36, 190f, 36f), "Two Pitches", ObjectManager.pitchManager.pitchType == PitchManager.PitchTypes.TwoPitches ? styleMenuBarListButtonActive : styleMenuBarListButton))
			{
				ObjectManager.pitchManager.SetPichType(PitchManager.PitchTypes.TwoPitches);
				SetMenuBarSelection(-1);
			}
			buttonCount ++;
			
			if(GUI.Button(new Rect(5f, 45f + buttonCount * 36, 190f, 36f), "Three Areas", ObjectManager.pitchManager.pitchType == PitchManager.PitchTypes.ThreeAreas ? styleMenuBarListButtonActive : styleMenuBarListButton))
			{
				ObjectManager.pitchManager.SetPichType(PitchManager.PitchTypes.ThreeAreas);
				SetMenuBarSelection(-1);
			}
			buttonCount ++;
			
			if(GUI.Button(new Rect(5f, 45f + buttonCount * 36, 190f, 36f), "Four Areas", ObjectManager.pitchManager.pitchType == PitchManager.PitchTypes.FourAreas ? styleMenuBarListButtonActive : styleMenuBarListButton))
			{
				ObjectManager.pitchManager.SetPichType(PitchManager.PitchTypes.FourAreas);
				SetMenuBarSelection(-1);
			}
			buttonCount ++;

			if(GUI.Button(new Rect(5f, 45f + buttonCount * 36, 190f, 36f), "Training Box", ObjectManager.pitchManager.pitchType == PitchManager.PitchTypes.TrainingBox ? styleMenuBarListButtonActive : styleMenuBarListButton))
			{
				ObjectManager.pitchManager.SetPichType(PitchManager.PitchTypes.TrainingBox);
				SetMenuBarSelection(-1);
			}
			buttonCount ++;
			
			if(GUI.Button(new Rect(5f, 45f + buttonCount * 36, 190f, 36f), "Four Boxes", ObjectManager.pitchManager.pitchType == PitchManager.PitchTypes.FourBoxes ? styleMenuBarListButtonActive : styleMenuBarListButton))
			{
				ObjectManager.pitchManager.SetPichType(PitchManager.PitchTypes.FourBoxes);
				SetMenuBarSelection(-1);
			}

			GUI.EndGroup();
		}
		GUI.EndGroup();

		// The bar texture and buttons are drawn after the dropdowns, so they cover the dropdown
		// tops.
		GUI.DrawTexture(new Rect(0, 0f, Screen.width, height), styleMenuBar);
		
		GUI.BeginGroup(new Rect(20f, 0f, Screen.width, Screen.height));
		// Clicking the open menu's button closes it again through the toggle in
		// SetMenuBarSelection.
		if(GUI.Button(new Rect(0f, 0f, 65, 34), "File", statusMenuBarSelected == 0 ? styleMenuBarButtonActive : styleMenuBarButton))
		{
			SetMenuBarSelection(0);
		}
		
		if(GUI.Button(new Rect(65, 0f, 65, 34), "Edit", statusMenuBarSelected == 1 ? styleMenuBarButtonActive : styleMenuBarButton))
			{
				SetMenuBarSelection(1);
			}

		if(GUI.Button(new Rect(130, 0f, 65, 34), "Setup", statusMenuBarSelected == 2 ? styleMenuBarButtonActive : styleMenuBarButton))
		{
			SetMenuBarSelection(2);
		}
		if(GUI.Button(new Rect(195, 0f, 85, 34), "Pitch Type", statusMenuBarSelected == 3 ? styleMenuBarButtonActive : styleMenuBarButton))
		{
			SetMenuBarSelection(3);
		}

		GUI.EndGroup();

		// The full-screen control lives on the right edge outside the 20 px offset group.
		if(GUI.Button(new Rect(Screen.width - 122, 10, 112, 16), string.Empty, Screen.fullScreen? styleMenuBarFullScreenExit : styleMenuBarFullScreen))
		{
			Screen.fullScreen = !Screen.fullScreen;
			Screen.SetResolution(Screen.currentResolution.width,Screen.currentResolution.height,Screen.fullScreen);
		}

		GUI.EndGroup();
	}

	void SubMenuBar ()
	{
		int height = 47;
		// The strip starts at y 35, overlapping the bottom of the 44 px menu bar.
		Rect rect = new Rect (0f, 35, Screen.width, height);

		bool contains = rect.Contains (mousePosition);
		mouseInGui |= contains;
		mouseInSubMenu |= contains;

		rect.height = Screen.height;
		GUI.BeginGroup (rect);
		
		GUI.DrawTexture (new Rect (0f, 0f, Screen.width, height),styleSubMenuBar);

		// The properties panels show only while no dropdown is open. They are chosen by priority:
		// shape tool, then player shape, then focused text window, then active player.
		if (statusMenuBarSelected < 0)
		{
			if (statusToolMenuSelect == GuiMain.StateToolMenuSelect.shape)
			{

				ShapeProperties ();
			}
			else if (statusPlayerShapeMenuSelect > GuiMain.StatePlayerShapeMenuSelect.none || placePrefab != null)
			{
				// When placePrefab is null, this branch was entered through the shape menu state,
				// so the temporary prefab is inspected instead.
				Player player = placePrefab == null? placePrefabTemp.GetComponent<Player>() : placePrefab.GetComponent<Player>();
				if(player != null && player.isShape)
					PlayerShapeSelect();
			}
			else if (focusedWindow >= 0)
			{
				TextAreaProperties ();
			}
				else if (activePlayer)
				{
					PlayerProperties ();
				}
			
		}
		GUI.EndGroup();


		// On either button's release, resizing stops. A release outside the sub bar drops the
		// focused text window, which hides TextAreaProperties.
		if (Input.GetMouseButtonUp (0) || Input.GetMouseButtonUp (1))
		{
			statusTextBoxResizing = false;
			if(!mouseInSubMenu)
				focusedWindow = -1;
		}
	}

}
