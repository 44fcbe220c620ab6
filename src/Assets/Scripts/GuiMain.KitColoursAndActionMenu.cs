/*
 * Unity immediate-mode GUI routines for colour pickers for team, personal and referee strips, a
 * kit-colour texture lookup, the floating action menu with its preference panels, and a context
 * menu for hovered pitch objects. They share fields of GuiMain, which carry a choice across the
 * repeated GUI calls: mouseInGui is OR-ed with every panel's hit test, statusKitSelected is reset
 * once a colour is chosen, and selectedAction, actionMenuPrefs, actionMenuPrefType and
 * forcePassToPlayer hold the action menu's state. Colour choices are written through
 * ObjectManager.stripManager. A confirmed action is passed to
 * ObjectManager.pitchManager.SaveAction and then ClearActionMenu is called.
 */
using UnityEngine;
using System;
using System.Linq;
using Object = UnityEngine.Object;

/// <summary>
/// Code to control and display the GUI
/// </summary>
public partial class GuiMain : MonoBehaviour
{
	/// <summary>
	/// Draws a 108x121 palette of nine colour buttons in a 3x3 grid. With personal set, the choice
	/// applies to activePlayer; otherwise it applies to the home or away team. A team panel is
	/// centred and then shifted: left by 112 for home, right by 82 for away. For example, with
	/// Screen.width 1024 the centre x is (1024-108)/2 = 458, so home sits at 346 and away at 540. A
	/// personal panel always sits at (445, 38).
	/// </summary>
	private void KitColourBar(bool home, bool personal)
	{
		int height = 121;
		int width = 108;
		int x = 0;
		int y = 0;
		if(personal)
		{
			x = 445;
			y = 38;
		} else {
			x = (Screen.width - width) / 2 - (home ? 100 + 12 : -80 - 2);
			y = 140;
		}
		Rect rect = new Rect(x, y, width, height);
		// Uses |= so a hit recorded by another panel drawn earlier in the same pass is not
		// cleared.
		mouseInGui |= rect.Contains(mousePosition);

		// Inside the area, every Rect below is relative to the panel's top-left corner.
		GUILayout.BeginArea(rect);
		GUI.DrawTexture(new Rect(0, 0, width, height), styleKitColourSelectBg);

		// The button rows sit at height-99, -69 and -39 (y = 22, 52, 82) and the columns at x =
		// 14, 44 and 74. Each 44x44 overlay is drawn 10 px up and left of its 20x20 button, after
		// the button, so it paints over it.
		if(GUI.Button(new Rect(14, height - 99, 20, 20), string.Empty, styleKitColourBlackBtn))
		{
			if(personal)
				ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Black);
			else
				ObjectManager.stripManager.SetStripColour(home, StripManager.StripColor.Black);
			// Every colour choice, team or personal, sets the kit selection state back to none.
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(4, height - 109, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(44, height - 99, 20, 20), string.Empty, styleKitColourBlueBtn))
		{
			if(personal)
				ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Blue);
			else
				ObjectManager.stripManager.SetStripColour(home, StripManager.StripColor.Blue);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(34, height - 109, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(74, height - 99, 20, 20), string.Empty, styleKitColourLightBlueBtn))
		{
			if(personal)
				ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.LightBlue);
			else
				ObjectManager.stripManager.SetStripColour(home, StripManager.StripColor.LightBlue);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(64, height - 109, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(14, height - 69, 20, 20), string.Empty, styleKitColourOrangeBtn))
		{
			if(personal)
				ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Orange);
			else
				ObjectManager.stripManager.SetStripColour(home, StripManager.StripColor.Orange);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(4, height - 79, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(44, height - 69, 20, 20), string.Empty, styleKitColourPurpleBtn))
		{
			if(personal)
				ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Purple);
			else
				ObjectManager.stripManager.SetStripColour(home, StripManager.StripColor.Purple);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(34, height - 79, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(74, height - 69, 20, 20), string.Empty, styleKitColourRedBtn))
		{
			if(personal)
				ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Red);
			else
				ObjectManager.stripManager.SetStripColour(home, StripManager.StripColor.Red);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(64, height - 79, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(14, height - 39, 20, 20), string.Empty, styleKitColourWhiteBtn))
		{
			if(personal)
				ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.White);
			else
				ObjectManager.stripManager.SetStripColour(home, StripManager.StripColor.White);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(4, height - 49, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(44, height - 39, 20, 20), string.Empty, styleKitColourYellowBtn))
		{
			if(personal)
				ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Yellow);
			else
				ObjectManager.stripManager.SetStripColour(home, StripManager.StripColor.Yellow);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(34, height - 49, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(74, height - 39, 20, 20), string.Empty, styleKitColourGreenBtn))
		{
			if(personal)
				ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Green);
			else
				ObjectManager.stripManager.SetStripColour(home, StripManager.StripColor.Green);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(64, height - 49, 44, 44), styleKitOverlayEffect);

		GUILayout.EndArea();
	}

	/// <summary>
	/// Draws the referee palette at a fixed (300, 38), 108x149, with eleven buttons in rows of 3,
	/// 3, 3 and 2 (y = 22, 52, 82, 112). Unlike the kit bar it offers Silver, Brown and Maroon but
	/// not LightBlue. It always applies the choice to activePlayer.
	/// </summary>
	private void KitColourBarRef()
	{
		int height = 149;
		int width = 108;
		int x = 300;
		int y = 38;
		Rect rect = new Rect(x, y, width, height);
		mouseInGui |= rect.Contains(mousePosition);

		GUILayout.BeginArea(rect);
		GUI.DrawTexture(new Rect(0, 0, width, height), styleRefColourSelectBg);

		if(GUI.Button(new Rect(14, height - 127, 20, 20), string.Empty, styleRefColourBlackBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Black);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(4, height - 137, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(44, height - 127, 20, 20), string.Empty, styleRefColourBlueBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Blue);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(34, height - 137, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(74, height - 127, 20, 20), string.Empty, styleRefColourSilverBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Silver);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(64, height - 137, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(14, height - 97, 20, 20), string.Empty, styleRefColourOrangeBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Orange);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(4, height - 107, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(44, height - 97, 20, 20), string.Empty, styleRefColourPurpleBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Purple);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(34, height - 107, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(74, height - 97, 20, 20), string.Empty, styleRefColourRedBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Red);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(64, height - 107, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(14, height - 67, 20, 20), string.Empty, styleRefColourWhiteBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.White);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(4, height - 77, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(44, height - 67, 20, 20), string.Empty, styleRefColourYellowBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Yellow);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(34, height - 77, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(74, height - 67, 20, 20), string.Empty, styleRefColourGreenBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Green);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(64, height - 77, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(14, height - 37, 20, 20), string.Empty, styleRefColourBrownBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Brown);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(4, height - 47, 44, 44), styleKitOverlayEffect);

		if(GUI.Button(new Rect(44, height - 37, 20, 20), string.Empty, styleRefColourMaroonBtn))
		{
			ObjectManager.stripManager.SetStripColour(activePlayer, StripManager.StripColor.Maroon);
			statusKitSelected = StateKitSelected.none;
		}
		GUI.DrawTexture(new Rect(34, height - 47, 44, 44), styleKitOverlayEffect);

		GUILayout.EndArea();
	}

	/// <summary>
	/// A player with customStrip set shows their own customStripColor; any other player shows their
	/// side's colour through the bool overload.
	/// </summary>
	private Texture KitColorIcon(Player player)
	{
		if(player.customStrip)
			return KitColorIcon(player.offical, player.customStripColor);
		else
			return KitColorIcon(player.offical, player.home);
	}

	/// <summary>
	/// An official always maps to Yellow whatever home is. Any other player maps to Team1Color when
	/// home is true and Team2Color otherwise.
	/// </summary>
	private Texture KitColorIcon(bool offical, bool home)
	{
		if(offical)
			return KitColorIcon(offical, StripManager.StripColor.Yellow);
		else
			return KitColorIcon(offical, home ? ObjectManager.stripManager.Team1Color : ObjectManager.stripManager.Team2Color);
	}

	/// <summary>
	/// Maps a colour to a texture from the referee set for officials or the kit set for others. A
	/// colour missing from the chosen set falls back to that set's default. For example, official
	/// with LightBlue gives styleRefColourYellow, and non-official with Silver gives
	/// styleKitColourBlack.
	/// </summary>
	private Texture KitColorIcon(bool offical, StripManager.StripColor selectedColour)
	{
		if(offical)
		{
			switch (selectedColour)
			{
				case StripManager.StripColor.Black: return styleRefColourBlack;
				case StripManager.StripColor.Blue: return styleRefColourBlue;
				case StripManager.StripColor.Silver: return styleRefColourSilver;
				case StripManager.StripColor.Orange: return styleRefColourOrange;
				case StripManager.StripColor.Purple: return styleRefColourPurple;
				case StripManager.StripColor.Red: return styleRefColourRed;
				case StripManager.StripColor.White: return styleRefColourWhite;
				case StripManager.StripColor.Yellow: return styleRefColourYellow;
				case StripManager.StripColor.Green: return styleRefColourGreen;
				case StripManager.StripColor.Brown: return styleRefColourBrown;
				case StripManager.StripColor.Maroon: return styleRefColourMaroon;
				default: return styleRefColourYellow;
			}
		} else {
			switch (selectedColour)
			{
				case StripManager.StripColor.Black: return styleKitColourBlack;
				case StripManager.StripColor.Blue: return styleKitColourBlue;
				case StripManager.StripColor.LightBlue: return styleKitColourLightBlue;
				case StripManager.StripColor.Orange: return styleKitColourOrange;
				case StripManager.StripColor.Purple: return styleKitColourPurple;
				case StripManager.StripColor.Red: return styleKitColourRed;
				case StripManager.StripColor.White: return styleKitColourWhite;
				case StripManager.StripColor.Yellow: return styleKitColourYellow;
				case StripManager.StripColor.Green: return styleKitColourGreen;
				default: return styleKitColourBlack;
			}
		}
	}

	/// <summary>
	/// Draws the vertical list of available actions at actionMenuPosition. When the chosen action
	/// has preferences, it also draws a side panel for them. Nothing is drawn while
	/// forcePassToPlayer is set, which happens after a pass to space spawns its target marker,
	/// unless forceTester is testing. A null action list clears the menu instead.
	/// </summary>
	private void ActionMenu()
	{
		if(forcePassToPlayer && !ObjectManager.forceTester.testing)
			return;

		if(actionMenuActions == null)
		{
			ClearActionMenu();
			return;
		}

		// Keeps the 100 px wide menu inside the right edge, then flips the y value (Screen.height
		// minus it) and keeps 120 px below it.
		float x = actionMenuPosition.x + 100 > Screen.width ? Screen.width - 100 : actionMenuPosition.x;
		float y = Screen.height - actionMenuPosition.y;
		y = y + 120 > Screen.height ? Screen.height - 120 : y;

		// Ensures room for the list plus a panel. For example, with Screen.height 768 and
		// actionMenuPosition.y 100, y is 668, clamped to 648. Then preY = 945 exceeds 768, so
		// excess = 945 - 768 + 33 = 210 and y becomes 438.
		float preY = y + 297;
		if(preY > Screen.height)
		{
			float excess = preY - Screen.height + 33;
			y -= excess;
		}

		int index = 0;
		foreach(PlayerAction action in actionMenuActions)
		{
			// Unavailable actions are skipped before index advances. Visible buttons therefore
			// pack without gaps, and selectedActionIndex counts visible rows, which the panel
			// offset below relies on.
			if(!action.available)
				continue;

			// Each action row is 77x33, stacked at y + index * 33.
			if(GUI.Button(new Rect(x, y + index * 33, 77, 33), action.title, styleActionButton))
			{
				selectedAction = action;
				selectedActionIndex = index;

				// An action with no preferences is saved and closed in a single click. Otherwise
				// the type is stored and the panel appears from this point until the menu is
				// cleared.
				if(action.preferences == PlayerAction.preferenceType.none)
				{
					ObjectManager.pitchManager.SaveAction(action);
					ClearActionMenu();
					actionMenuPrefs = false;
				} else {
					actionMenuPrefType = action.preferences;
					actionMenuPrefs = true;
				}
			}

			index++;
		}

		if(actionMenuPrefs)
		{
			// Places the panel right of the menu at x + 77, or flips it to x - 205. The flip
			// happens when x + 150 (movement) or x + 300 (any other type) passes the screen width.
			// For example, with width 1024 and x = 900, a movement panel goes to 695.
			float xPref = (actionMenuPrefType == PlayerAction.preferenceType.movement) ?  (x + 150 > Screen.width ? x - 205 : x + 77) : (((x + 300) > Screen.width) ? x - 205 : x + 77);
			bool kickBall = (actionMenuPrefType == PlayerAction.preferenceType.kick || actionMenuPrefType == PlayerAction.preferenceType.kickSimple);
			// Kick panels are raised 32 px so their tab row sits above the selected action's row.
			// Every other panel lines up with that row.
			GUI.BeginGroup(new Rect(xPref, y + (kickBall ? -32: 0) + selectedActionIndex * 33, 215, 200));

			if(actionMenuPrefType == PlayerAction.preferenceType.movement || actionMenuPrefType == PlayerAction.preferenceType.sidestep)
			{
				// Movement and sidestep preferences assume selectedAction is a
				// PlayerMovementAction; the cast throws otherwise.
				PlayerMovementAction selectedMoveAction = (PlayerMovementAction)selectedAction;
				GUI.DrawTexture(new Rect(0, 0, 175, 33), styleActionSpeedBackground);
				GUI.Label(new Rect(20, 7, 170, 27), "Speed", styleActionText);

				// Sidestep offers speeds 1 to 3 and movement offers 1 to 5. The buttons are 21 px
				// apart from x = 66, so speed 5 lands at 66 + 4*21 = 150.
				int maxValue = actionMenuPrefType == PlayerAction.preferenceType.sidestep ? 3 : 5;
				for(int i = 1; i <= maxValue; i++)
				{
					if(GUI.Button(new Rect(66 + ((i - 1) * 21), 0, 19, 33), i.ToString(), styleActionSpeedButton))
					{
						// Picking a speed both sets it and saves, so this panel has no separate Go
						// button.
						selectedMoveAction.movementSpeed = i;
						ObjectManager.pitchManager.SaveAction(selectedMoveAction);
						ClearActionMenu();
					}
				}
			} else if(kickBall)
			{
				// Handles kick and kickSimple. isPass decides which tab looks pressed and which
				// background is drawn; only kick shows the speed and curve sliders.
				PlayerBallAction selectedBallAction = (PlayerBallAction)selectedAction;
				bool isPass = (selectedBallAction is PlayerActionPass);
				bool kickIsSelected = (actionMenuPrefType == PlayerAction.preferenceType.kick);

				// The Go button sits below the last slider row: y 117 for the full kick panel and
				// 62 for the simple one.
				if(GUI.Button(new Rect(150, kickIsSelected ? 117 : 62, 48, 30), string.Empty, styleActionGoButton))
				{
					// A non-pass, or a pass aimed directly at a player, is saved at once.
					// Otherwise a target marker is spawned on the ground (y = 0) at the action's x
					// and z and tagged PassTarget. forcePassToPlayer is then set and the menu
					// hidden, which makes ActionMenu return early from then on.
					if(!isPass || ((PlayerActionPass)selectedBallAction).IsDirectPass())
					{
						ObjectManager.pitchManager.SaveAction(selectedBallAction);
						ClearActionMenu();
					} else {
						GameObject target = Instantiate(prefabActionTarget) as GameObject;
						target.transform.parent = transform;
						target.transform.position = new Vector3(selectedAction.target.x, 0, selectedAction.target.z);
						target.tag = "PassTarget";
						forcePassToPlayer = true;
						actionMenuShow = false;
					}
				}

				if(kickIsSelected)
					GUI.DrawTexture(new Rect(0, 0, 215, 123), ((isPass) ? styleActionPassToPlayerBackground : styleActionPassToSpaceBackground));
				else
					GUI.DrawTexture(new Rect(0, 0, 215, 67), ((isPass) ? styleActionHeadToPlayerBackground : styleActionHeadToSpaceBackground));

				// Switching tabs replaces selectedAction with its alternate from actionMenuActions
				// and copies speed, height and curve across so the slider settings survive. The
				// local selectedBallAction still refers to the previous action for the rest of
				// this call.
				if(GUI.Button(new Rect(5, 0, 100, 30), "To Space", (!isPass) ? styleActionTabButton : styleActionTabButtonDown))
				{
					if(isPass)
					{
						float currentSpeed = ((PlayerBallAction)selectedAction).speed;
						float currentHeight = ((PlayerBallAction)selectedAction).height;
						float currentCurve = ((PlayerBallAction)selectedAction).curve;
						selectedAction = PlayerAction.GetAlternateAction(actionMenuActions, selectedAction);
						((PlayerBallAction)selectedAction).speed = currentSpeed;
						((PlayerBallAction)selectedAction).height = currentHeight;
						((PlayerBallAction)selectedAction).curve = currentCurve;
					}
				}
				// This mirrors the To Space tab: it only swaps when the current action is not a
				// pass.
				if(GUI.Button(new Rect(110, 0, 100, 30), "To Player", (isPass) ? styleActionTabButton : styleActionTabButtonDown))
				{
					if(!isPass)
					{
						float currentSpeed = ((PlayerBallAction)selectedAction).speed;
						float currentHeight = ((PlayerBallAction)selectedAction).height;
						float currentCurve = ((PlayerBallAction)selectedAction).curve;
						selectedAction = PlayerAction.GetAlternateAction(actionMenuActions, selectedAction);
						((PlayerBallAction)selectedAction).speed = currentSpeed;
						((PlayerBallAction)selectedAction).height = currentHeight;
						((PlayerBallAction)selectedAction).curve = currentCurve;
					}
				}

				GUI.Label(new Rect(20, 38, 170, 27), "Ball Height", styleActionText);
				// Height runs from 0 to Player.kickHeightLimit. The label beside it prints the raw
				// float.
				selectedBallAction.height = GUI.HorizontalSlider(new Rect(100, 36, 86, 19), selectedBallAction.height, 0, Player.kickHeightLimit, styleActionSlider, styleActionSliderThumb);
				GUI.Label(new Rect(195, 38, 50, 36), selectedBallAction.height.ToString(), styleActionText);

				// Speed runs from 1 to Player.passLimit, so it never reaches zero. Curve runs from
				// -1 (L) to 1 (R).
				if(kickIsSelected)
				{
					GUI.Label(new Rect(20, 68, 170, 27), "Ball Speed", styleActionText);
					selectedBallAction.speed = GUI.HorizontalSlider(new Rect(100, 66, 86, 19), selectedBallAction.speed, 1, Player.passLimit, styleActionSlider, styleActionSliderThumb);
					GUI.Label(new Rect(195, 68, 50, 36), selectedBallAction.speed.ToString(), styleActionText);

					GUI.Label(new Rect(20, 97, 170, 27), "Ball Curve", styleActionText);
					GUI.Label(new Rect(100, 97, 170, 27), "L", styleActionText);
					selectedBallAction.curve = GUI.HorizontalSlider(new Rect(115, 95, 71, 19), selectedBallAction.curve, -1f, 1f, styleActionSlider, styleActionSliderThumb);
					GUI.Label(new Rect(195, 97, 170, 27), "R", styleActionText);
				}
			} else if(actionMenuPrefType == PlayerAction.preferenceType.ball)
			{
				// A plain ball action exposes only height; Go saves it as set.
				PlayerBallAction selectedBallAction = (PlayerBallAction)selectedAction;

				if(GUI.Button(new Rect(150, 27, 48, 30), string.Empty, styleActionGoButton))
				{
					ObjectManager.pitchManager.SaveAction(selectedBallAction);
					ClearActionMenu();
				}

				GUI.DrawTexture(new Rect(0, 0, 215, 33), styleActionShootBackground);

				GUI.Label(new Rect(20, 7, 170, 27), "Ball Height", styleActionText);
				selectedBallAction.height = GUI.HorizontalSlider(new Rect(100, 5, 86, 19), selectedBallAction.height, 0, Player.kickHeightLimit, styleActionSlider, styleActionSliderThumb);
				GUI.Label(new Rect(195, 7, 50, 36), selectedBallAction.height.ToString(), styleActionText);
			} else if(actionMenuPrefType == PlayerAction.preferenceType.pass)
			{
				// Pass preferences share one flag. Shoot and Pass set the kick or pass animation
				// before it is raised, while Temp raises it without changing the animation.
				// Whichever is pressed, the same direct-or-target logic as the kick panel then
				// runs.
				PlayerActionPass selectedPassAction = (PlayerActionPass)selectedAction;

				bool _change = false;
				if(GUI.Button(new Rect(20, 57, 67, 30), "Temp"))
				{
					_change = true;
				}

				if(GUI.Button(new Rect(139, 57, 67, 30), string.Empty, styleActionShootButton))
				{
					selectedPassAction.SetAnimation(KickInfo.AnimationType.kick);
					_change = true;
				}

				if(GUI.Button(new Rect(90, 57, 49, 30), string.Empty, styleActionPassButton))
				{
					selectedPassAction.SetAnimation(KickInfo.AnimationType.pass);
					_change = true;
				}

				if(_change)
				{
					if(selectedPassAction.IsDirectPass())
					{
						ObjectManager.pitchManager.SaveAction(selectedPassAction);
						ClearActionMenu();
					} else {
						GameObject target = Instantiate(prefabActionTarget) as GameObject;
						target.transform.parent = transform;
						target.transform.position = new Vector3(selectedAction.target.x, 0, selectedAction.target.z);
						target.tag = "PassTarget";
						forcePassToPlayer = true;
						actionMenuShow = false;
					}
				}

				// The background is drawn after the buttons, then the speed (1 to passLimit) and
				// height (0 to kickHeightLimit) sliders are drawn over it.
				GUI.DrawTexture(new Rect(0, 0, 215, 63), styleActionPassBackground);
				GUI.Label(new Rect(20, 8, 170, 27), "Ball Speed", styleActionText);
				selectedPassAction.speed = GUI.HorizontalSlider(new Rect(100, 6, 86, 19), selectedPassAction.speed, 1, Player.passLimit, styleActionSlider, styleActionSliderThumb);
				GUI.Label(new Rect(195, 8, 50, 36), selectedPassAction.speed.ToString(), styleActionText);
				GUI.Label(new Rect(20, 35, 170, 27), "Ball Height", styleActionText);
				selectedPassAction.height = GUI.HorizontalSlider(new Rect(100, 33, 86, 19), selectedPassAction.height, 0, Player.kickHeightLimit, styleActionSlider, styleActionSliderThumb);
				GUI.Label(new Rect(195, 35, 50, 36), selectedPassAction.height.ToString(), styleActionText);
			} else if(actionMenuPrefType == PlayerAction.preferenceType.goalshot) {
				// Goal Shot
				PlayerBallAction selectedGoalAction = (PlayerBallAction)selectedAction;

				// A goal shot exposes height, speed and curve, with Go at the bottom of its 91 px
				// background; nothing is saved until Go is pressed.
				if(GUI.Button(new Rect(150, 85, 48, 30), string.Empty, styleActionGoButton))
				{
					ObjectManager.pitchManager.SaveAction(selectedGoalAction);
					ClearActionMenu();
				}

				GUI.DrawTexture(new Rect(0, 0, 215, 91), styleActionGoalKickBg);

				GUI.Label(new Rect(20, 7, 170, 27), "Ball Height", styleActionText);
				selectedGoalAction.height = GUI.HorizontalSlider(new Rect(100, 5, 86, 19), selectedGoalAction.height, 0, Player.kickHeightLimit, styleActionSlider, styleActionSliderThumb);
				GUI.Label(new Rect(195, 7, 50, 36), selectedGoalAction.height.ToString(), styleActionText);

				GUI.Label(new Rect(20, 38, 170, 27), "Ball Speed", styleActionText);
				selectedGoalAction.speed = GUI.HorizontalSlider(new Rect(100, 38, 86, 19), selectedGoalAction.speed, 1, Player.passLimit, styleActionSlider, styleActionSliderThumb);
				GUI.Label(new Rect(195, 38, 50, 36), selectedGoalAction.speed.ToString(), styleActionText);

				GUI.Label(new Rect(20, 65, 170, 27), "Ball Curve", styleActionText);
				GUI.Label(new Rect(100, 65, 170, 27), "L", styleActionText);
				selectedGoalAction.curve = GUI.HorizontalSlider(new Rect(115, 63, 71, 19), selectedGoalAction.curve, -1f, 1f, styleActionSlider, styleActionSliderThumb);
				GUI.Label(new Rect(195, 65, 170, 27), "R", styleActionText);
			}
			// Closes the group opened for the panel; every branch, including a panel with no
			// matching type, reaches this line.
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Shows a context menu 20 px right and 30 px above hoverMenuPos, with y flipped the same way
	/// as the action menu. A full 77x200 area counts for mouseInGui whatever the number of buttons.
	/// A Grabber, checked first, or a PitchDrawing gets only Delete. Any other object gets Move,
	/// Rotate if Rotatable, Connector and Del Actions for players, and Delete.
	/// </summary>
	private void HoverMenu()
	{
		float xPos = hoverMenuPos.x + 20;
		float yPos = Screen.height - hoverMenuPos.y - 30;
		Rect contetRect = new Rect(xPos, yPos, 77, 200);
		mouseInGui |= contetRect.Contains(mousePosition);

		Grabber grabber = hoverMenuObject.GetComponent<Grabber>();
		PitchDrawing pitchDrawing = hoverMenuObject.GetComponent<PitchDrawing>();

		GUI.BeginGroup(contetRect);

		if(grabber != null)
		{
			if(GUI.Button(new Rect(0, 0, 77, 33), "Delete", styleActionCancelButton))
			{
				hoverMenuShow = false;
				grabber.Destory();
			}
		} else if(pitchDrawing != null) {
			if(GUI.Button(new Rect(0, 0, 77, 33), "Delete", styleActionCancelButton))
			{
				hoverMenuShow = false;
				pitchDrawing.Destory();
			}
		} else {
			// index++ inside each Rect stacks the buttons 33 px apart, so optional buttons leave
			// no gaps.
			int index = 0;
			bool isPlayer = hoverMenuObject.CompareTag("Player");
			if(GUI.Button(new Rect(0, index++ * 33, 77, 33), "Move", styleActionButton))
			{
				StartMovingObject(hoverMenuObject);
				hoverMenuShow = false;
			}

			Rotatable rotatableObject = hoverMenuObject.GetComponent<Rotatable>();
			if(rotatableObject)
			{
				if(GUI.Button(new Rect(0, index++ * 33, 77, 33), "Rotate", styleActionButton))
				{
					rotatableObject.RotateUntilKey();
					hoverMenuShow = false;
				}
			}

			if(isPlayer)
			{
				Player player = hoverMenuObject.GetComponent<Player>();
				// A player who already has a connector gets a cancel-styled button that removes it
				// and leaves the menu open. Otherwise the button stores the player as
				// connectorFromPlayer and hides the menu.
				if(player.connectorPlayer)
				{
					if(GUI.Button(new Rect(0, index++ * 33, 77, 33), "Connector", styleActionCancelButton))
						player.RemovePlayerConnector();
				} else {
					if(GUI.Button(new Rect(0, index++ * 33, 77, 33), "Connector", styleActionButton))
					{
						hoverMenuShow = false;
						connectorFromPlayer = player;
					}
				}
			}

			// Delete Item
			if(GUI.Button(new Rect(0, index++ * 33, 77, 33), "Delete", styleActionCancelButton))
			{
				hoverMenuShow = false;
				// The delete is routed through pitchManager rather than destroying the object
				// here.
				ObjectManager.pitchManager.DeletePitchObject(hoverMenuObject);
			}

			// Delete Actions
			if(isPlayer)
			{
				if(GUI.Button(new Rect(0, index++ * 33, 77, 33), "Del Actions", styleActionCancelButton))
				{
					hoverMenuShow = false;
					// Removes this player's actions from the current timeline point onward, as
					// held in pitchManager.timeLine.
					ObjectManager.pitchManager.DeleteActionsFromPoint(ObjectManager.pitchManager.timeLine, hoverMenuObject.GetComponent<Player>());
				}
			}
		}
		GUI.EndGroup();
	}
}
