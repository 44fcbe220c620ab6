/*
 * Draws four immediate-mode GUI panels and holds the tool-bar reset helper. The panels are the
 * properties bar for the focused text box, the collapsible camera control column on the right, the
 * playback timeline at the bottom and the tool column on the left. Each panel tests its screen
 * rectangle against mousePosition and ORs the result into mouseInGui or mouseInSubMenu. Clicks
 * only change shared state fields (statusTextBoxMenuSelected, statusToolMenuSelect,
 * cameraControlsHeight, statusRecordMode) or call into the pitch, camera and drawing managers. The
 * effect of a click shows when the panel is next redrawn.
 */
using System;
using UnityEngine;

/// <summary>
/// Class to hold more GUI functions
/// </summary>
public partial class GuiMain : MonoBehaviour {
	private void TextAreaProperties() {
		
		// One GUIContent is reused for every button, and only its tooltip and text are swapped
		// between buttons.
		GUIContent tempContent = new GUIContent();
		int menuOffset = 35;
		
		// Names section
		
		GUI.DrawTexture(new Rect(6,6,106,32), styleSubMenuBarTextBoxNameIconBG);
		// focusedWindow is zero-based, so the first text box shows as "Text Box 1".
		GUI.Label(new Rect(43,12,66,30), "Text Box " +  (focusedWindow + 1));
		
		
		// Fill section
		
		int fillLeft = 120;
		tempContent.tooltip = "Select fill colour";
		// Each selector button works as a toggle on the single statusTextBoxMenuSelected field.
		// Clicking a closed selector opens its dropdown, and clicking the open one sets the field
		// to none. Because there is one field, opening one dropdown closes any other.
		if(statusTextBoxMenuSelected != StateTextBoxMenuSelected.fillcolor) {
			if(GUI.Button(new Rect(fillLeft, 9, 101, 25), tempContent, styleSubMenuBarTextBoxSelectButton)) {
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.fillcolor;
			}
		} else {
			if(GUI.Button(new Rect(fillLeft, 9, 101, 25), tempContent, styleSubMenuBarTextBoxSelectButton)) {
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
			}
		}
		// The swatch is tinted through GUI.color. The colour is reset to white straight after,
		// because GUI.color applies to every later draw call in this pass.
		GUI.color = textAreas[focusedWindow].windowColorDisplay;
		GUI.DrawTexture(new Rect(fillLeft + 6, 13, 17, 17), styleSubMenuBarFillColor);
		GUI.color = Color.white;
		
		// Transparency section
		
		int transLeft = 240;
		string transparencyDisplay = "None";
		// Opacity values written by the transparency dropdown map back to their labels here: 1
		// gives "Slight", 0.5 gives "Semi" and 0 gives "Full".
		if(textAreas[focusedWindow].opacity > 0.6f) { 
			transparencyDisplay = "Slight";
		} else if(textAreas[focusedWindow].opacity > 0.4f && textAreas[focusedWindow].opacity < 0.6f) {
			transparencyDisplay = "Semi";
		} else {
			transparencyDisplay = "Full";
		}
		
		GUI.Label(new Rect(transLeft,12, 90, 30), "Transparency:");
		// transLeft is moved to the button's x. The separator, the font colour offset and the
		// transparency dropdown below are all measured from this new value.
		transLeft = 330;
		tempContent.text = transparencyDisplay;
		tempContent.tooltip = "Select transparency";
		if(statusTextBoxMenuSelected != StateTextBoxMenuSelected.transparency) {
			if(GUI.Button(new Rect(transLeft, 9, 75, 24), tempContent, styleSubMenuBarTextBoxTransparencySelectButton)) {
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.transparency;
			}
		} else {
			if(GUI.Button(new Rect(transLeft, 9, 75, 24), tempContent, styleSubMenuBarTextBoxTransparencySelectButton)) {
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
			}
		}
		// The text is cleared so that the transparency label does not also appear on the font
		// colour button, which reuses the same GUIContent.
		tempContent.text = string.Empty;
		
		// Separater
		GUI.DrawTexture(new Rect(transLeft + 90, 0, 2, 42), styleSubMenuBarSeparater);
		
		// Colour picker
		
		int textColorLeft = transLeft + 110;
		tempContent.tooltip = "Select font colour";
		if(statusTextBoxMenuSelected != StateTextBoxMenuSelected.fontcolor) {
			if(GUI.Button(new Rect(textColorLeft, 9, 65, 24), tempContent, styleSubMenuBarTextBoxFontColorSelectButton)) {
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.fontcolor;
			}
		} else {
			if(GUI.Button(new Rect(textColorLeft, 9, 65, 24), tempContent, styleSubMenuBarTextBoxFontColorSelectButton)) {
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
			}
		}
		GUI.color = textAreas[focusedWindow].textStyle.normal.textColor;
		GUI.DrawTexture(new Rect(textColorLeft + 6,13,17,17), styleSubMenuBarFillColor);
		GUI.color = Color.white;
		
		// Font size picker
		
		int fontSizeLeft = textColorLeft + 85;
		// The button caption shows the focused box's current fontSize, which SetTextSize updates
		// from the font size dropdown.
		int currentFontSize = textAreas[focusedWindow].fontSize;
		string fontSizeDisplay = currentFontSize.ToString();
		GUI.Label(new Rect(fontSizeLeft,12,60, 30), "Font size:");
		
		tempContent.text = fontSizeDisplay;
		tempContent.tooltip = "Select font size";
		if(statusTextBoxMenuSelected != StateTextBoxMenuSelected.fontsize) {
			if(GUI.Button(new Rect(fontSizeLeft + 60, 9, 46, 24), tempContent, styleSubMenuBarTextBoxFontSizeSelectButton)) {
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.fontsize;
			}
		} else {
			if(GUI.Button(new Rect(fontSizeLeft + 60, 9, 46, 24), tempContent, styleSubMenuBarTextBoxFontSizeSelectButton)) {
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
			}
		}
		
		
		// Separater
		GUI.DrawTexture(new Rect(Screen.width - 100, 0, 2, 42), styleSubMenuBarSeparater);
		
		// Delete
		if(GUI.Button(new Rect(Screen.width - 80,8,65,26), string.Empty, styleSubMenuBarDeleteButton)) {
			// The delete button removes the focused text box from textAreas and sets focusedWindow
			// to -1, meaning that no box has focus.
			textAreas.RemoveAt(focusedWindow);
			focusedWindow = -1;
		}
		
		// Dropdowns open directly under the 42-pixel-high bar, and each row is 25 pixels tall.
		int submenuTop = 42;
		int itemHeight = 25;
		
		if(statusTextBoxMenuSelected == StateTextBoxMenuSelected.fillcolor) {
			// The fill dropdown lists every value of StyleColors, so its height grows with the
			// enum: the member count times 25 pixels.
			Array allMenuItems = Enum.GetValues(typeof(TextBoxDetails.StyleColors));
			
			Rect submenuRect = new Rect(fillLeft, submenuTop + menuOffset, 97f, allMenuItems.Length * itemHeight);
			// The hit test uses the rectangle shifted down by menuOffset (35), and drawing then
			// uses submenuTop. mousePosition is therefore checked in a frame 35 pixels below the
			// one this bar draws in. mouseInSubMenu is only ever raised here and never cleared in
			// this method.
			mouseInSubMenu |= submenuRect.Contains(mousePosition);
			submenuRect.y = submenuTop;
			
			GUI.BeginGroup(submenuRect);
			GUILayout.BeginVertical();
			foreach (TextBoxDetails.StyleColors colors in allMenuItems) {
				string name = colors.ToString();
				// Upper-cases the first character of the enum name for display, so "red" becomes
				// "Red".
				name = name[0].ToString().ToUpper() + name.Substring(1);
				
				// The same drop style is shared by all four dropdowns. Its fixedWidth is set again
				// before each one: 97, 200, 90 or 45.
				styleSubMenuBarTextBoxFillColorDropBG.fixedWidth = 97f;
				if(GUILayout.Button(name, styleSubMenuBarTextBoxFillColorDropBG)) {
					// Choosing an item applies it to the focused box and closes the dropdown in
					// the same click.
					textAreas[focusedWindow].SetBackgroundColor(colors);
					statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
				}
			}
			GUILayout.EndVertical();
			GUI.EndGroup();
		} else if(statusTextBoxMenuSelected == StateTextBoxMenuSelected.transparency) {
			
			// The transparency dropdown always has three rows, 75 pixels high.
			Rect submenuRect = new Rect(transLeft, submenuTop + menuOffset, 55f, 3 * itemHeight);
			mouseInSubMenu |= submenuRect.Contains(mousePosition);
			submenuRect.y = submenuTop;
			
			GUI.BeginGroup(submenuRect);
			GUILayout.BeginVertical();
			
			styleSubMenuBarTextBoxFillColorDropBG.fixedWidth = 200f;
			if(GUILayout.Button("Slight", styleSubMenuBarTextBoxFillColorDropBG)) {
				// The mapping is Slight to opacity 1, Semi to 0.5 and Full to 0, which matches the
				// labels worked out above for the selector button.
				textAreas[focusedWindow].SetOpacity(1);
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
			}
			if(GUILayout.Button("Semi", styleSubMenuBarTextBoxFillColorDropBG)) {
				textAreas[focusedWindow].SetOpacity(0.5f);
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
			}
			if(GUILayout.Button("Full", styleSubMenuBarTextBoxFillColorDropBG)) {
				textAreas[focusedWindow].SetOpacity(0);
				statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
			}
			GUILayout.EndVertical();
			GUI.EndGroup();
		} else if(statusTextBoxMenuSelected == StateTextBoxMenuSelected.fontcolor ) {
		
			Array allMenuItems = Enum.GetValues(typeof(TextBoxDetails.StyleColors));
			
			// The font colour dropdown lists the same StyleColors values as the fill dropdown but
			// calls SetTextColor instead of SetBackgroundColor.
			Rect submenuRect = new Rect(textColorLeft, submenuTop + menuOffset, 55f, allMenuItems.Length * itemHeight);
			mouseInSubMenu |= submenuRect.Contains(mousePosition);
			submenuRect.y = submenuTop;
			
			GUI.BeginGroup(submenuRect);
			GUILayout.BeginVertical();
			
			styleSubMenuBarTextBoxFillColorDropBG.fixedWidth = 90f;
			foreach (TextBoxDetails.StyleColors colors in allMenuItems) {
				string name = colors.ToString();
				name = name[0].ToString().ToUpper() + name.Substring(1);
				
				if(GUILayout.Button(name, styleSubMenuBarTextBoxFillColorDropBG)) {
					textAreas[focusedWindow].SetTextColor(colors);
					statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
				}
			}
			GUILayout.EndVertical();
			GUI.EndGroup();
		} else if(statusTextBoxMenuSelected == StateTextBoxMenuSelected.fontsize ) {
		
			// Height follows the FontSizes array, at 25 pixels per entry, and the menu sits under
			// the size button at fontSizeLeft + 60.
			Rect submenuRect = new Rect(fontSizeLeft + 60, submenuTop + menuOffset, 55f, TextBoxDetails.FontSizes.Length * itemHeight);
			mouseInSubMenu |= submenuRect.Contains(mousePosition);
			submenuRect.y = submenuTop;
			
			GUI.BeginGroup(submenuRect);
			GUILayout.BeginVertical();
			
			styleSubMenuBarTextBoxFillColorDropBG.fixedWidth = 45f;
			foreach (int fontSize in TextBoxDetails.FontSizes) {
				if(GUILayout.Button(fontSize.ToString(), styleSubMenuBarTextBoxFillColorDropBG)) {
					textAreas[focusedWindow].SetTextSize(fontSize);
					statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
				}
			}
			GUILayout.EndVertical();
			GUI.EndGroup();
		}
	}
	
	private void CameraControls() {
		
		// Every control below acts on the PitchCamera component of whichever camera the camera
		// manager reports as active.
		PitchCamera pitchCamera = ObjectManager.cameraManager.GetActiveCamera().GetComponent<PitchCamera>();
		
		int menuWidth = 110;
		// The expanded height is 602 pixels. When collapsed to 30, the group below clips
		// everything except the top strip that holds the toggle button.
		int fullHeight = 110 + 40 + 450 + 2;
		int hiddenHeight = 30;
		int menuTop = 39 + topBuffer;
		
		// Zero is treated as not yet set, so the first call opens the panel fully expanded.
		if (cameraControlsHeight == 0)
			cameraControlsHeight = fullHeight;
		
		// The panel is pinned 118 pixels from the right edge and starts 39 pixels below topBuffer.
		Rect menuRect = new Rect (Screen.width - 118, menuTop, menuWidth, cameraControlsHeight);
		mouseInGui |= menuRect.Contains (mousePosition);
		GUI.BeginGroup (menuRect);
		
		// The background is always drawn at full height. The group's clip rectangle, sized by
		// cameraControlsHeight, decides how much of it shows.
		GUI.DrawTexture (new Rect (0, 0, menuWidth, fullHeight), styleCameraControlsBg);
		GUIContent cameraTooltip = new GUIContent ();
		
		int spaceWidth = 80;
		int spaceHeight = 80;
		cameraTooltip.tooltip = cameraControlsHeight == fullHeight ? "Hide camera controls" : "Show camera controls";
		
		// The icon and tooltip follow the current height. The click flips cameraControlsHeight
		// between 602 and 30.
		if (GUI.Button (new Rect (menuWidth - 23, 6, 17, 17), cameraTooltip, cameraControlsHeight == fullHeight ? styleCameraHide : styleCameraExpand)) {
			if (cameraControlsHeight == fullHeight) {
				cameraControlsHeight = hiddenHeight;
			} else {
				cameraControlsHeight = fullHeight;
			}
		}
		
		//Move view dial
		GUI.BeginGroup (new Rect ((menuWidth - spaceWidth) / 2, 65, spaceWidth, spaceHeight));
		cameraTooltip.tooltip = "Move left";
		// RepeatButton returns true on every GUI pass while held, so panning keeps going for as
		// long as the button is pressed. Left pans by +1 on x and right by -1. Forwards pans by -1
		// on the second axis and backwards by +1.
		if (GUI.RepeatButton (new Rect (0, (spaceHeight - 21) / 2, 19, 21), cameraTooltip, styleCameraMoveLeft)) {
			pitchCamera.Pan(1, 0);
		}
		cameraTooltip.tooltip = "Move right";
		if (GUI.RepeatButton (new Rect (spaceWidth - 19, (spaceHeight - 21) / 2, 19, 21), cameraTooltip, styleCameraMoveRight)) {
			pitchCamera.Pan(-1, 0);
		}
		cameraTooltip.tooltip = "Move forwards";
		if (GUI.RepeatButton (new Rect ((spaceWidth - 22) / 2, 0, 22, 20), cameraTooltip, styleCameraMoveUp)) {
			pitchCamera.Pan(0, -1);
		}
		cameraTooltip.tooltip = "Move backwards";
		if (GUI.RepeatButton (new Rect ((spaceWidth - 22) / 2, spaceWidth - 20, 22, 20), cameraTooltip, styleCameraMoveDown)) {
			pitchCamera.Pan(0, 1);
		}					
		cameraTooltip.tooltip = "Reset camera position";
		// The centre of the pan dial is 39 pixels square, centred in the 80-pixel dial space.
		if (GUI.RepeatButton (new Rect ((spaceWidth - 38) / 2, (spaceHeight - 38) / 2, 39, 39), cameraTooltip, styleCameraMoveCentre)) {
			pitchCamera.ResetPan();
		}
		GUI.EndGroup ();
		
		// Rotate View Dial
		GUI.BeginGroup (new Rect ((menuWidth - spaceWidth) / 2, 185, spaceWidth, spaceHeight));
		cameraTooltip.tooltip = "Rotate left";
		// The rotate dial is laid out like the pan dial but 120 pixels lower. Left and right pass
		// -1 and +1 on the first axis, and up and down pass +1 and -1 on the second.
		if (GUI.RepeatButton (new Rect (0, (spaceHeight - 45) / 2, 25, 45), cameraTooltip, styleCameraRotateLeft)) {
			pitchCamera.Rotate(-1, 0);
		}
		cameraTooltip.tooltip = "Rotate right";
		if (GUI.RepeatButton (new Rect (spaceWidth - 25, (spaceHeight - 45) / 2, 25, 45), cameraTooltip, styleCameraRotateRight)) {
			pitchCamera.Rotate(1, 0);
		}
		cameraTooltip.tooltip = "Rotate up";
		if (GUI.RepeatButton (new Rect ((spaceWidth - 45) / 2, 0, 45, 25), cameraTooltip, styleCameraRotateUp)) {
			pitchCamera.Rotate(0, 1);
		}
		cameraTooltip.tooltip = "Rotate down" ;
		if (GUI.RepeatButton (new Rect ((spaceWidth - 45) / 2, spaceWidth - 25, 45, 25), cameraTooltip, styleCameraRotateDown)) {
			pitchCamera.Rotate(0, -1);
		}					
		cameraTooltip.tooltip = "Reset camera rotation";
		if (GUI.RepeatButton (new Rect ((spaceWidth - 27) / 2, (spaceHeight - 27) / 2, 27, 27), cameraTooltip, styleCameraRotateCentre)) {
		}
		GUI.EndGroup ();
		
		// Zoom slider
		GUI.BeginGroup (new Rect ((menuWidth - 26) / 2, 305, 26, 160));
		cameraTooltip.tooltip = "Zoom In";
		if (GUI.RepeatButton (new Rect (0, 0, 26, 27), cameraTooltip, styleCameraZoomIn)) {
			// Zoom In passes -1 and Zoom Out passes +1.
			pitchCamera.Zoom(-1);
		}
		// The slider reads and writes pitchCamera.zoom directly, limited to zoomMin..zoomMax.
		// Button zooms and slider drags therefore move the same value.
		pitchCamera.zoom = GUI.VerticalSlider (new Rect ((26 - 23) / 2, 27, 23, 105), pitchCamera.zoom, pitchCamera.zoomMin, pitchCamera.zoomMax, styleCameraZoomSlider, styleCameraZoomSliderThumb);
		cameraTooltip.tooltip = "Zoom Out";
		if (GUI.RepeatButton (new Rect (0, 160 - 27, 26, 27), cameraTooltip, styleCameraZoomOut)) {
			pitchCamera.Zoom(1);
		}
		GUI.EndGroup ();
		
		// Changing Cameras - buttons for the main & static views
		
		GUI.BeginGroup (new Rect ((menuWidth - 96) / 2, 490, 97, 37));
		
		// The active camera's button is drawn as a plain pressed texture rather than a button, so
		// it cannot be clicked again.
		CameraManager.CameraType cameraType = ObjectManager.cameraManager.GetActiveType ();
		
		if (cameraType != CameraManager.CameraType.Main) {
			cameraTooltip.tooltip = "Free camera";
			if (GUI.Button (new Rect (0, 0, 31, 37), cameraTooltip, styleCameraFree)) {
				ObjectManager.cameraManager.SetCamera (CameraManager.CameraType.Main);
			}
		} else {
			GUI.DrawTexture (new Rect (0, 0, 31, 37), styleCameraFreePressed);
		}
        
		if (cameraType != CameraManager.CameraType.Isometric) {
			cameraTooltip.tooltip = "Static camera 1";
			if (GUI.Button (new Rect (31, 0, 30, 37), cameraTooltip, styleCamera1)) {
				ObjectManager.cameraManager.SetCamera (CameraManager.CameraType.Isometric);
			}
		} else {
			GUI.DrawTexture (new Rect (31, 0, 30, 37), styleCamera1Pressed);
		}
		
		if (cameraType != CameraManager.CameraType.TopDown) {
			cameraTooltip.tooltip = "Static camera 2";
			if (GUI.Button (new Rect (61, 0, 36, 37), cameraTooltip, styleCamera2)) {
				ObjectManager.cameraManager.SetCamera (CameraManager.CameraType.TopDown);
			}
		} else {
			GUI.DrawTexture (new Rect (61, 0, 36, 37), styleCamera2Pressed);
		}
		GUI.EndGroup ();
		
		// Reset Button
		if (GUI.Button (new Rect ((menuWidth - 77) / 2, 560, 77, 33), string.Empty, styleCameraReset)) {
			// The reset button switches to the Isometric view, the same one that Static camera 1
			// selects.
			ObjectManager.cameraManager.SetCamera (CameraManager.CameraType.Isometric);
		}
		
		GUI.EndGroup ();
	}
	
	private void PlaybackControls() {
		
		int controlsWidth = 624;
		int controlsHeight = 50;
		
		// The bar is 624 pixels wide, centred horizontally, with its top 70 pixels above the
		// bottom of the screen.
		Rect playbackRect = new Rect ((Screen.width-controlsWidth) / 2, Screen.height - 70, controlsWidth, controlsHeight);
		mouseInGui |= playbackRect.Contains (mousePosition);
		
		GUI.BeginGroup (playbackRect);
		GUI.DrawTexture (new Rect (0, 0, controlsWidth, controlsHeight), styleTimelineBg);
		
		GUIContent tempContents = new GUIContent();
		int currentWidth = 0;
        int currentHeight = 12;

		// The record toggle appears only in edit or admin mode. The other buttons start at x=40
		// when it is shown and at x=25 when it is not.
		if(editMode || adminMode) {
			tempContents.image = styleTimelineRecord;
			tempContents.tooltip = statusRecordMode ? "Stop recording actions" : "Start recording actions";
			if(GUI.Button(new Rect (10 + currentWidth, currentHeight, 30, 30), tempContents, statusRecordMode ? styleTimelineButtonActive : styleTimelineButton)) {
				statusRecordMode = !statusRecordMode;
			}
		}
		
		currentWidth = ((editMode || adminMode) ? 40 : 25);
		
		tempContents.image = styleTimelineSkipBack;
		tempContents.tooltip = "Rewind to start";
		if(GUI.Button(new Rect (currentWidth, currentHeight, 30, 30), tempContents, styleTimelineButton)) {
			pitchManager.ReturnToInitial();
		}
		
		tempContents.image = styleTimelineStepBack;
		tempContents.tooltip = "Step backwards";
		// The x position is advanced inside each Rect call with +=, so the buttons are spaced 30
		// pixels apart. In edit mode they sit at 40, 70, 100, 130 and 160.
		if(GUI.Button(new Rect (currentWidth += 30, currentHeight, 30,30), tempContents, styleTimelineButton)) {
			pitchManager.StepBack();
		}
		
		tempContents.image = pitchManager.playing ? 
			styleTimelinePause : styleTimelinePlay;
		tempContents.tooltip = pitchManager.playing ? "Pause" : "Play";
		if(GUI.Button(new Rect (currentWidth += 30, currentHeight, 30,30), tempContents, styleTimelineButton)) {
			// Once playback has started, the same button toggles between pause and resume. It
			// starts playback only when nothing is playing.
			if(pitchManager.playing) {
				if(pitchManager.paused) {
					pitchManager.ResumeState();
				} else {
					pitchManager.PauseState();
				}
			} else {
				pitchManager.PlayActions(false, true);
			}
		}
		tempContents.image = styleTimelineStepFwd;
		tempContents.tooltip = "Step forwards";
		if(GUI.Button(new Rect (currentWidth += 30, currentHeight, 30,30), tempContents, styleTimelineButton)) {
			pitchManager.StepForward();
		}
		
		tempContents.image = styleTimelineSkipFwd;
		tempContents.tooltip = "Skip forwards to next action";
		if(GUI.Button(new Rect (currentWidth += 30, currentHeight, 30,30), tempContents, styleTimelineButton)) {
			pitchManager.FastforwardToAction();
		}

		// Timeline
		int sliderWidth = 280;
		float maxLength = ObjectManager.pitchManager.TimelineMaxLength();
		// ratio is the current playback position as a fraction of the timeline's full length.
		float ratio = ObjectManager.pitchManager.timeLine / maxLength;
		
		// Slider padding shifts with ratio so that the thumb lines up with the bar. At ratio 0
		// left is -8 and right is 0, and at ratio 1 left is 0 and right is -7. At 0.5 both round
		// to -4, because Math.Round sends -3.5 to the even value -4.
		styleTimelineSlider.padding.left = (int)Math.Round(-8f * (1f - ratio));
		styleTimelineSlider.padding.right = (int)Math.Round(-7f * ratio);
		
		GUI.BeginGroup (new Rect(195,9,sliderWidth,36));
		GUI.DrawTexture(new Rect(0,0,sliderWidth,36), styleTimelineSliderGray);
		
		// The blue texture is drawn at full width inside a group clipped to blueWidth, so only the
		// played part shows. At ratio 0.5 the width is 140 - 1.5 = 138.5 pixels.
		float blueWidth = ratio * sliderWidth - ratio * 3;
		GUI.BeginGroup (new Rect(0,0,blueWidth,36));
		GUI.DrawTexture(new Rect(0,0,sliderWidth,36), styleTimelineSliderBlue);
		GUI.EndGroup ();
		
		// The slider drives timeLineGoTo, which is a separate field from the timeLine used for the
		// blue bar above.
		ObjectManager.pitchManager.timeLineGoTo = GUI.HorizontalSlider (new Rect(0,0,sliderWidth,36), ObjectManager.pitchManager.timeLineGoTo, 0, maxLength, styleTimelineSlider, styleTimelineSliderThumb);
		GUI.EndGroup ();
		
		TimeSpan currentTime = TimeSpan.FromSeconds (ObjectManager.pitchManager.timeLineGoTo);
		// The time is shown as minutes, two-digit seconds and the first digit of the zero-padded
		// milliseconds. For example, 75.4 seconds gives 1 minute, 15 seconds and 400 ms, which
		// displays as "1:15.4".
		string timeText = String.Format("{0}:{1:D2}.{2:D1}", currentTime.Minutes, currentTime.Seconds, String.Format("{0:D3}", currentTime.Milliseconds)[0]);
		
		GUI.Label (new Rect (488, 14, 100, 100), timeText, styleTimelineTime);

		// Extra playback buttons
		tempContents.image = null;
		
		tempContents.tooltip = pitchManager.slowMotion ? "Disable slow motion" : "Enable slow motion";
		// The slow-motion and repeat buttons have no image and only flip their flags on
		// pitchManager. The style switches to the "On" variant while a flag is set.
		if(GUI.Button (new Rect (552, 0, 39, 50), tempContents, pitchManager.slowMotion ? styleTimelinePlaySlowOn : styleTimelinePlaySlow)) {
			pitchManager.slowMotion = !pitchManager.slowMotion;
		}
		tempContents.tooltip = pitchManager.repeatPlay ? "Disable repeat" : "Enable repeat";
		if(GUI.Button (new Rect (587, 0, 39, 50), tempContents, pitchManager.repeatPlay ? styleTimelineRepeatOn : styleTimelineRepeat)) {
			pitchManager.repeatPlay = !pitchManager.repeatPlay;
		}
		
		GUI.EndGroup ();
		
		// The arrow keys step the timeline on key release. The event must be a KeyUp and
		// Input.GetKeyUp must also report that key.
		if(Event.current.type == EventType.KeyUp && Input.GetKeyUp(KeyCode.LeftArrow)) { ObjectManager.pitchManager.StepBack(); }
		else if(Event.current.type == EventType.KeyUp && Input.GetKeyUp(KeyCode.RightArrow)) { ObjectManager.pitchManager.StepForward(); }
	}
	
	/// <summary>
	/// Switching tools first ends any object placement or drawing in progress. It then clears the
	/// menu bar, kit and submenu selections and turns recording off. The submenu is left visible
	/// for the new tool.
	/// </summary>
	private void SetToolBarSelection(StateToolMenuSelect selection) {
		
		EndPlacingObject();
		EndDrawing();
		
		statusToolSubMenuShow = true;
		statusMenuBarSelected = -1;
		
		statusToolMenuSelect = selection;
		statusKitSelected = StateKitSelected.none;
		statusToolSubMenuSelect = -1;
		
		statusRecordMode = false;
	}
	
	private void Tools() {
		
		int menuWidth = 44;
		int menuHeight = 338;
		int menuTop = 39 + topBuffer;
		
		// The hit test uses the visible 44×338 strip. The group is then widened to 400×800, so the
		// fly-out submenus drawn at x=44 are not clipped.
		Rect toolsRect = new Rect (8, menuTop, menuWidth, menuHeight);
		mouseInGui |= toolsRect.Contains (mousePosition);
		
		toolsRect.width = 400;
        toolsRect.height = 800;

		GUI.BeginGroup (toolsRect);
		GUI.DrawTexture (new Rect (0, 0, menuWidth, menuHeight), styleToolBg);
		
		// Selection
		int currentMenuItem = 0;
		GUIContent tempContents = new GUIContent();
		
		tempContents.image = styleToolCursor;
		tempContents.tooltip = "Select and control items and players on the pitch";
		if(statusToolMenuSelect != StateToolMenuSelect.cursor) {
			// Tool slots are 42 pixels apart. An inactive tool is a 39-pixel button at offset 3.
			// The active tool is drawn one pixel larger at offset 2, and its click result is
			// ignored.
			if(GUI.Button (new Rect (3, 3 + 42 * currentMenuItem, 39, 39), tempContents, styleToolButton)) {
				SetToolBarSelection(StateToolMenuSelect.cursor);
				EndPlacingObject();
			}
		} else {
			GUI.Button (new Rect (2, 2 + 42 * currentMenuItem, 40, 40), tempContents, styleToolButtonActive);
		}
		currentMenuItem++;
		
		// Add Players
		tempContents.image = styleToolAddPlayer;
		tempContents.tooltip = "Add players and officials to the pitch";
		if(statusToolMenuSelect != StateToolMenuSelect.player) {
			if(GUI.Button (new Rect (3, 3 + 42 * currentMenuItem, 39, 39), tempContents, styleToolButton)) {
				SetToolBarSelection(StateToolMenuSelect.player);
			}
		} else {
			GUI.Button (new Rect (2, 2 + 42 * currentMenuItem, 40, 40), tempContents, styleToolButtonActive);
			// The submenu is given the mouse position in the group's local coordinates, taken by
			// subtracting the group's origin from mousePosition.
			if(statusToolSubMenuShow) { ToolsAddPlayer(44, 2 + 42 * currentMenuItem, new Vector2(mousePosition.x - toolsRect.x, mousePosition.y - toolsRect.y)); }
		}
		currentMenuItem++;
		
		// Add Ball
		tempContents.image = styleToolBall;
		tempContents.tooltip = "Add and manage balls";
		if(statusToolMenuSelect != StateToolMenuSelect.ball) {
			if(GUI.Button (new Rect (3, 3 + 42 * currentMenuItem, 39, 39), tempContents, styleToolButton)) {
				SetToolBarSelection(StateToolMenuSelect.ball);
			}
		} else {
			GUI.Button (new Rect (2, 2 + 42 * currentMenuItem, 40, 40), tempContents, styleToolButtonActive);
			if(statusToolSubMenuShow) { ToolsBalls(44, 2 + 42 * currentMenuItem, new Vector2(mousePosition.x - toolsRect.x, mousePosition.y - toolsRect.y)); }
		}
		currentMenuItem++;
		
		// Add Equip
		tempContents.image = styleToolAddEquip;
		tempContents.tooltip = "Add equipment to the pitch";
		if(statusToolMenuSelect != StateToolMenuSelect.equip) {
			if(GUI.Button (new Rect (3, 3 + 42 * currentMenuItem, 39, 39), tempContents, styleToolButton)) {
				SetToolBarSelection(StateToolMenuSelect.equip);
			}
		} else {
			GUI.Button (new Rect (2, 2 + 42 * currentMenuItem, 40, 40), tempContents, styleToolButtonActive);
			if(statusToolSubMenuShow) { ToolsAddEquip(44, 2 + 42 * currentMenuItem, new Vector2(mousePosition.x - toolsRect.x, mousePosition.y - toolsRect.y)); }
		}
		
		// The corner texture is drawn over the equipment and draw slots whether or not they are
		// selected.
		GUI.DrawTexture(new Rect(3, 3 + 42 * currentMenuItem, 39, 39), styleToolCorner);
		currentMenuItem++;
		
		// Add Draw
		tempContents.image = styleToolDrawShapes;
		tempContents.tooltip = "Add draw shapes and lines to the pitch";
		if(statusToolMenuSelect != StateToolMenuSelect.shape) {
			if(GUI.Button (new Rect (3, 3 + 42 * currentMenuItem, 39, 39), tempContents, styleToolButton)) {
				SetToolBarSelection(StateToolMenuSelect.shape);
				// Choosing the draw tool also switches on the drawing manager's grabbers.
				ObjectManager.drawingManager.grabbersEnabled = true;
			}
			
			
		} else {
			GUI.Button (new Rect (2, 2 + 42 * currentMenuItem, 40, 40), tempContents, styleToolButtonActive);
			if(statusToolSubMenuShow) { ToolsAddDraw(44, 2 + 42 * currentMenuItem, new Vector2(mousePosition.x - toolsRect.x, mousePosition.y - toolsRect.y)); }
		}
		GUI.DrawTexture(new Rect(3, 3 + 42 * currentMenuItem, 39, 39), styleToolCorner);
		currentMenuItem++;
		
		// Text tool
		tempContents.image = styleToolTextTool;
		tempContents.tooltip = "Create textboxes to add commentary to your session";
		// The text tool keeps no selected state. Each click calls InitiliseTextWindow straight
		// away.
		if(GUI.Button (new Rect (3, 3 + 42 * currentMenuItem, 39, 39), tempContents, styleToolButton)) {
			InitiliseTextWindow();
		}
		currentMenuItem++;
		
		// Add Movement Lines
		tempContents.image = styleToolShowHide;
		tempContents.tooltip = "Show and hide movement lines";
		
		// The movement-lines button reflects showMovementLines and calls ShowMovementLines or
		// HideMovementLines to toggle it.
		if(!ObjectManager.pitchManager.showMovementLines) {
			if(GUI.Button (new Rect (3, 3 + 42 * currentMenuItem, 39, 39), tempContents, styleToolButton)) {
				ObjectManager.pitchManager.ShowMovementLines();	
			}
		} else if(GUI.Button (new Rect (2, 2 + 42 * currentMenuItem, 40, 40), tempContents, styleToolButtonActive)) {
			ObjectManager.pitchManager.HideMovementLines();	
		}
		
		currentMenuItem++;
		
		// Ruler
		tempContents.image = styleToolRuler;
		tempContents.tooltip = "Show the pitch grid";
		
		// The grid toggle is drawn only while the ruler tool is not the selected tool. A click
		// flips pitchManager.grid, and the active style is used while the grid is on.
		if(statusToolMenuSelect != StateToolMenuSelect.ruler) {
			
			if(!ObjectManager.pitchManager.grid) {
				if(GUI.Button (new Rect (3, 3 + 42 * currentMenuItem, 39, 39), tempContents, styleToolButton)) {
					ObjectManager.pitchManager.grid = !ObjectManager.pitchManager.grid;
				}
			} else {
				if(GUI.Button (new Rect (2, 2 + 42 * currentMenuItem, 40, 40), tempContents, styleToolButtonActive)) {
					ObjectManager.pitchManager.grid = !ObjectManager.pitchManager.grid;
				}
			}
		}

		GUI.EndGroup ();
				
	}
}
