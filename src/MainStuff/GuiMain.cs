/*
 * Immediate-mode Unity GUI code that draws the sub-menu bars for editing the selected pitch
 * object. PlayerProperties edits the active player's name, kit colour and style, touchline
 * connection and highlight, and can delete the player. PlayerShapeSelect swaps the prefab being
 * placed for a shape variant. ShapeProperties sets the drawing manager's fill colour, border
 * colour and transparency. Each method redraws everything on every GUI pass, so open dropdowns and
 * toggles are remembered only in the shared fields statusKitSelected, statusPlayerShapeMenuSelect
 * and statusShapeMenuSelect. Every GUI and GUILayout call here is only valid while Unity is
 * running OnGUI.
 */
using UnityEngine;

public partial class GuiMain : MonoBehaviour {

	/// <summary>
	/// Player properties submenu
	/// </summary>
	void PlayerProperties() {

		// Save official
		bool playerOfficial = activePlayer.offical;

		// Table backround
		GUI.DrawTexture(new Rect( 5, 5, 164, 32), styleSubMenuBarPlayerSection);

		// Icon
		GUIContent content = new GUIContent();
		// Only the first three player types have their own icon; every other listed type reuses
		// the fourth picture. The switch has no default, so any type not listed here, such as the
		// shape types, draws no icon.
		switch(activePlayer.type) {
				case Player.PlayerTypes.PlayerType1:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType1Picture);
				break;
				case Player.PlayerTypes.PlayerType2:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType2Picture);
				break;
				case Player.PlayerTypes.PlayerType3:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType3Picture);
				break;
				case Player.PlayerTypes.Goalkeeper:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType4Picture);
				break;
				case Player.PlayerTypes.PlayerType4:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType4Picture);
				break;
				case Player.PlayerTypes.PlayerType5:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType4Picture);
				break;
				case Player.PlayerTypes.Linesman:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType4Picture);;
				break;
				case Player.PlayerTypes.Referee:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType4Picture);
				break;
				case Player.PlayerTypes.Linesman2:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType4Picture);
				break;
				case Player.PlayerTypes.Referee2:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType4Picture);
				break;
				case Player.PlayerTypes.Linesman3:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType4Picture);
				break;
				case Player.PlayerTypes.Referee3:
					GUI.DrawTexture(new Rect( 6, 6, 30, 30), styleSubMenuBarPlayerType4Picture);
				break;
		}

		// Player number (only if not official)
		if(!playerOfficial) {
			// playerOfficial is read once at the top, so the number label and the kit layout below
			// always agree within one pass.
			GUI.Label(new Rect(50, 14, 10, 25), activePlayer.playerNumber.ToString(), styleSubMenuBarGeneralText);
		}

		// Player name
		activePlayer.playerName = GUI.TextField(new Rect( 75, 14, 85, 25), activePlayer.playerName, 13, styleSubMenuBarGeneralText);
		
		// Dirty fix to make sure a new line is not added by unity text field
		if(activePlayer.playerName.Contains("\n")) {
			Debug.Log("Hit enter");
			// Pressing Enter in Unity's TextField can insert a newline into the name. The newline
			// is stripped here, and the field still keeps its 13-character limit.
			activePlayer.playerName = activePlayer.playerName.Replace("\n", string.Empty);
			// Giving a zero-size label an empty control name and then focusing that empty name
			// takes keyboard focus away from the text field, so the next keystroke is not typed
			// into the name.
			GUI.SetNextControlName(string.Empty);
			GUI.Label(new Rect(0,0,0,0), string.Empty);
			GUI.FocusControl(string.Empty);
		}
		
		// Only display these if player is not official
		if(!playerOfficial) {
		
			GUI.Button(new Rect(180, 14, 37, 25), "Team:", styleSubMenuBarTitleText);
			// The home flag picks the team text: true shows "Home", false shows "Away".
			GUI.Label(new Rect(217, 14, 40, 25), activePlayer.home ? "Home" : "Away", styleSubMenuBarGeneralText);

			// Display kit functions unless player is ball or cone
			if(!activePlayer.isShape) {

				// Strip type teamwise
				GUI.DrawTexture(new Rect( 265, 0, 2, 42), styleSubMenuBarSeparater);
				GUI.Label(new Rect(275, 14, 62, 25), "Strip Type:", styleSubMenuBarTitleText);
				GUI.Button(new Rect( 340, 6, 55, 30), string.Empty, styleSubMenuBarStripTypeTeamButtonActive);
				GUI.Button(new Rect( 395, 6, 97, 30), string.Empty, styleSubMenuBarStripTypeIndividualButton);
				
				// Personal colour
				GUI.DrawTexture(new Rect( 495, 0, 2, 42), styleSubMenuBarSeparater);
				// This is a toggle on the single statusKitSelected value. If the colour picker is
				// closed, a click sets personalcolor. If it is open, the button uses the active
				// style and a click sets none. Because kit colour and kit style share one field,
				// opening one closes the other.
				if(statusKitSelected != StateKitSelected.personalcolor) {
					// Select color
					content.tooltip = "Set player kit colour";
					if(GUI.Button(new Rect( 497, 1, 38, 41), content, styleSubMenuBarStripColorButton)) {
						statusKitSelected = StateKitSelected.personalcolor;
					}
				}
				else {
					// Select color
					content.tooltip = "Set player kit colour";
					if(GUI.Button(new Rect( 497, 1, 38, 41), content, styleSubMenuBarStripColorButtonActive)) {
						statusKitSelected = StateKitSelected.none;
					}
				}
				// The colour swatch is drawn after the button, and the overlay frame is drawn
				// after the swatch. Later GUI draws paint over earlier ones, so this order keeps
				// the swatch above the button and under the frame.
				GUI.DrawTexture(new Rect( 506, 11, 20, 20), KitColorIcon(activePlayer));
				GUI.DrawTexture(new Rect( 496, 2, 44, 44), styleKitOverlayEffect);
				
				// Personal kit style
				GUI.DrawTexture(new Rect( 535, 0, 2, 42), styleSubMenuBarSeparater);
				
				// This uses the same toggle pattern as the colour button, but with the personalkit
				// state.
				if(statusKitSelected != StateKitSelected.personalkit) {
					// Select KIT
					content.tooltip = "Set player kit type";
					if(GUI.Button(new Rect( 536, 1, 38, 41), content, styleSubMenuBarStripColorButton)) {
						statusKitSelected = StateKitSelected.personalkit;
					}
				}
				else {
					// Select KIT
					content.tooltip = "Set player kit type";
					if(GUI.Button(new Rect( 536, 1, 38, 41), content, styleSubMenuBarStripColorButtonActive)) {
						statusKitSelected = StateKitSelected.none;
					}
				}
				// The kit style icon is drawn after its button so that it shows on top.
				GUI.DrawTexture(new Rect( 534, 3, 44, 44), KitStyleIcon(activePlayer));	
			}
		}
		else {
			// It's official, so display only a small kit option box
		
			// Strip type teamwise
			GUI.DrawTexture(new Rect( 265, 0, 2, 42), styleSubMenuBarSeparater);
			// Officials get a narrower layout. The colour control moves to x 345, and there is no
			// strip-type buttons or kit style control.
			GUI.Label(new Rect(275, 14, 62, 25), "Strip Type:", styleSubMenuBarTitleText);
				
			// Personal colour
			GUI.DrawTexture(new Rect( 345, 0, 2, 42), styleSubMenuBarSeparater);
			if(statusKitSelected != StateKitSelected.personalcolor) {
				// Select color
				content.tooltip = "Set official kit colour";
				if(GUI.Button(new Rect( 345, 1, 38, 41), content, styleSubMenuBarStripColorButton)) {
					statusKitSelected = StateKitSelected.personalcolor;
				}
			}
			else {
				// Select color
				content.tooltip = "Set official kit colour";
				if(GUI.Button(new Rect( 345, 1, 38, 41), content, styleSubMenuBarStripColorButtonActive)) {
					statusKitSelected = StateKitSelected.none;
				}
			}
			GUI.DrawTexture(new Rect( 354, 11, 20, 20), KitColorIcon(activePlayer));	
			GUI.DrawTexture(new Rect( 344, 2, 44, 44), styleKitOverlayEffect);
		}

		// Player touchline connection toggle
		GUI.DrawTexture(new Rect( 573, 0, 2, 42), styleSubMenuBarSeparater);
		GUI.DrawTexture(new Rect( 600, 10, 57, 22), styleSubMenuBarTouchlineConnectorText);
		content.tooltip = activePlayer.touchlineConnected ? "Disable toucnline connector" : "Enable touchline connector";
		// The button style shows the current state, and a click flips touchlineConnected. The
		// tooltip text is chosen from the same flag.
		if(GUI.Button(new Rect( 663, 8, 34, 26), string.Empty, activePlayer.touchlineConnected ? styleSubMenuBarBoolButtonActive : styleSubMenuBarBoolButton)) {
			SetSubMenuBarSelection(-1);
			activePlayer.touchlineConnected = !activePlayer.touchlineConnected;
		}

		// Player highlighter
		GUI.DrawTexture(new Rect( 705, 0, 2, 42), styleSubMenuBarSeparater);
		GUI.DrawTexture(new Rect( 723, 10, 51, 24), styleSubMenuBarPlayerHighlightText);
		content.tooltip = activePlayer.playerHighlighted ? "Disable player highlighter" : "Enable player highlighter";
		if(GUI.Button(new Rect( 778, 8, 34, 26), string.Empty, activePlayer.playerHighlighted ? styleSubMenuBarBoolButtonActive : styleSubMenuBarBoolButton)) {
			SetSubMenuBarSelection(-1);
			// The highlight is changed through Highlight with the negated current flag, instead of
			// writing playerHighlighted directly.
			activePlayer.Highlight(!activePlayer.playerHighlighted);
		}

		// Delete player component
		GUI.DrawTexture(new Rect( 820, 0, 2, 42), styleSubMenuBarSeparater);
		content.tooltip = "Delete player";
		if(GUI.Button(new Rect( 840, 8, 65, 26), string.Empty, styleSubMenuBarDeleteButton)) {
			SetSubMenuBarSelection(-1);
			// Deletion goes through the pitch manager, which is given the player's GameObject.
			ObjectManager.pitchManager.DeletePitchObject(activePlayer.gameObject);
		}

		// Display kit colour selection
		switch(statusKitSelected) { 
			// The selection bar is drawn last so it sits over the rest of the sub-menu. When the
			// state is none, nothing extra is drawn.
			case StateKitSelected.personalkit:
				KitStyleBar(false, true);
				break; 
			case StateKitSelected.personalcolor:
				// Officials get the referee colour bar. Other players get KitColourBar(false,
				// true).
				if(playerOfficial) {
					KitColourBarRef();
				}
				else {
					KitColourBar(false, true);
				}
				break; 
		}
	}
	
	/// <summary>
	/// Player shape select component
	/// </summary>
	void PlayerShapeSelect() {
	
		// Dropdown shape fixed
		int dropDownFixed = 35;
	
		// Table backround
		GUI.DrawTexture(new Rect( 6, 6, 106, 32), styleSubMenuBarShapeIconBg);
		GUI.Label(new Rect(43, 12, 66, 30), "Shape");
	
		// Select color
		GUIContent content = new GUIContent();
		
		// x position shared by the shape button and its dropdown.
		int playerSelectPos = 120;
		
		// Select shape
		content.tooltip = "Change player shape type";
		// Opening the dropdown stores the current placePrefab in placePrefabTemp and clears
		// placePrefab. Clicking again without choosing a shape passes the stored prefab back to
		// StartPlacingObject.
		if(statusPlayerShapeMenuSelect != StatePlayerShapeMenuSelect.shape) {
			if(GUI.Button(new Rect(playerSelectPos, 9, 89, 25), content, styleSubMenuBarPlayerShapeSelect)) {
				statusPlayerShapeMenuSelect = StatePlayerShapeMenuSelect.shape;
				// Save current placePrefab
				placePrefabTemp = placePrefab;
				placePrefab = null;
			}
		}
		else {
			if(GUI.Button(new Rect(playerSelectPos, 9, 89, 25), content, styleSubMenuBarPlayerShapeSelect)) {
				statusPlayerShapeMenuSelect = StatePlayerShapeMenuSelect.none;
				// Return prefab
				StartPlacingObject(placePrefabTemp);
			}
		}

		int playerShapeSelectTop = 42;
		int playerShapeSelectItemHeight = 25;

		// Display shape select
		if(statusPlayerShapeMenuSelect == StatePlayerShapeMenuSelect.shape) {
			System.Array types = System.Enum.GetValues(typeof(Player.PlayerTypes));
			// The rectangle is first placed 35 pixels lower, at y 42+35=77, for the mouseInSubMenu
			// test. It is then moved back to y 42 for drawing. Its height is a fixed five rows of
			// 25 pixels, which is 125, whatever the number of types.
			Rect dropDownRect = new Rect(playerSelectPos, playerShapeSelectTop+dropDownFixed, 97, 5*playerShapeSelectItemHeight);
			mouseInSubMenu |= dropDownRect.Contains(mousePosition);
			dropDownRect.y = playerShapeSelectTop;
			GUI.BeginGroup(dropDownRect);
			content.tooltip = string.Empty;
			GUILayout.BeginVertical();
			foreach (Player.PlayerTypes type in types)
			{
				// Select shape
				if(type >= Player.PlayerTypes.Square) {
					string playerType = type.ToString();
					// Upper-cases the first character of the enum name, so "circle" would become
					// "Circle"; names already capitalised stay the same.
					playerType = playerType[0].ToString().ToUpper() + playerType.Substring(1);
					// The dropdown style is shared with ShapeProperties, where the transparency
					// list sets its fixedWidth to 200. So the width is reset to 97 before each
					// use.
					styleSubMenuBarTextBoxFillColorDropBG.fixedWidth = 97;
					content.text = playerType;
					if(GUILayout.Button(content, styleSubMenuBarTextBoxFillColorDropBG)) {
						GameObject prefab;
						
						// New temp prefab to create correct player type
						Player prefabPlayer = placePrefabTemp.GetComponent<Player>();

						// Home, select from prefabPlayer1
						if(prefabPlayer.home) {
							// The stored prefab's home flag picks between the team 1 and team 2
							// prefab sets. Any shape type not named here falls to the "sr" prefab.
							// For example, choosing Circle while placing an away player gives
							// prefabPlayer2sc.
							switch(type) {
								case Player.PlayerTypes.Square:
									prefab = prefabPlayer1ss;
									break;
								case Player.PlayerTypes.Circle:
									prefab = prefabPlayer1sc;
									break;
								case Player.PlayerTypes.O:
									prefab = prefabPlayer1sh;
									break;
								case Player.PlayerTypes.X:
									prefab = prefabPlayer1sx;
									break;
								default:
									prefab = prefabPlayer1sr;
									break;
							}
						}
						// Away, select from Prefab player 2
						else {
							switch(type) {
								case Player.PlayerTypes.Square:
									prefab = prefabPlayer2ss;
									break;
								case Player.PlayerTypes.Circle:
									prefab = prefabPlayer2sc;
									break;
								case Player.PlayerTypes.O:
									prefab = prefabPlayer2sh;
									break;
								case Player.PlayerTypes.X:
									prefab = prefabPlayer2sx;
									break;
								default:
									prefab = prefabPlayer2sr;
									break;
							}
						}

						// The menu is closed before placement starts. placePrefabTemp is left
						// unchanged.
						statusPlayerShapeMenuSelect = StatePlayerShapeMenuSelect.none;
						StartPlacingObject(prefab);
					}
				}
			}
			GUILayout.EndVertical();
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Shape settings submenu
	/// </summary>
	void ShapeProperties() {

		// Select color
		GUIContent content = new GUIContent();
		
		// Dropdown shape fixed
		int dropDownFixed = 35;

		// Table backround
		GUI.DrawTexture(new Rect( 6, 6, 106, 32), styleSubMenuBarShapeIconBg);
		GUI.Label(new Rect(43, 12, 66, 30), "Shape");

		
		// x position shared by the fill colour button, its swatch and its dropdown.
		int fillColorPos = 120;
		
		// Select shape fill color
		content.tooltip = "Select fill colour";
		// All three shape controls share statusShapeMenuSelect, so at most one dropdown is open.
		// Clicking the open control's button closes it.
		if(statusShapeMenuSelect != StateShapeMenuSelect.fillcolor) {
			if(GUI.Button(new Rect(fillColorPos, 9, 101, 25), content, styleSubMenuBarTextBoxSelectButton)) {
				statusShapeMenuSelect = StateShapeMenuSelect.fillcolor;
			}
		}
		else {
			if(GUI.Button(new Rect(fillColorPos, 9, 101, 25), content, styleSubMenuBarTextBoxSelectButton)) {
				statusShapeMenuSelect = StateShapeMenuSelect.none;
			}
		}
		// GUI.color tints the swatch texture that follows. It must be reset to white afterwards,
		// or all later GUI drawing in this pass is tinted too.
		GUI.color = DrawingManager.GetRealColor(ObjectManager.drawingManager.selectedColor); // Set the GUI.color
		GUI.DrawTexture(new Rect( fillColorPos+6, 13, 17, 17), styleSubMenuBarFillColor);
		GUI.color=Color.white;	// Reset the GUI.color
		
		int borderColorPos = 240;

		// Select shape border color
		content.tooltip = "Select border colour";
		if(statusShapeMenuSelect != StateShapeMenuSelect.bordercolor) {
			if(GUI.Button(new Rect(borderColorPos, 9, 125, 25), content, styleSubMenuBarBorderButton)) {
				statusShapeMenuSelect = StateShapeMenuSelect.bordercolor;
			}
		}
		else {
			if(GUI.Button(new Rect(borderColorPos, 9, 125, 25), content, styleSubMenuBarBorderButton)) {
				statusShapeMenuSelect = StateShapeMenuSelect.none;
			}
		}
		
		// Get real color
		GUI.color = DrawingManager.GetRealColor(ObjectManager.drawingManager.selectedBorderColor);
		GUI.color = DrawingManager.GetRealColor(ObjectManager.drawingManager.selectedBorderColor);
		GUI.DrawTexture(new Rect( borderColorPos+6, 13, 17, 17), styleSubMenuBarFillColor);
		GUI.color = Color.white;	// Reset the GUI.color

		// Set transparency
		int transparencyPos = 385;
		string currentTransparency = "None";
		// These thresholds map the stored value to a label: below 0.4 is Full, below 0.9 is Semi,
		// and anything else is None. The dropdown below stores 0.0, 0.5 and 1.0, which give Full,
		// Semi and None.
		if(ObjectManager.drawingManager.selectedTransparancy < 0.4f) {
			currentTransparency = "Full";
		}
		else if(ObjectManager.drawingManager.selectedTransparancy < 0.9f) {
			currentTransparency = "Semi";
		}
		else {
			currentTransparency = "None";
		}
		GUI.Label(new Rect(transparencyPos, 12, 90, 30), "Transparency:");
		
		// Fill transparency dropdowm
		int transparencyFillPos = 475;
		// The button caption shows the current transparency label. The tooltip is set on the same
		// shared content object.
		content.text = currentTransparency;
		content.tooltip = "Select transparency";
		if(statusShapeMenuSelect != StateShapeMenuSelect.transparency) {
			if(GUI.Button(new Rect(transparencyFillPos, 9, 75, 24), content, styleSubMenuBarTextBoxTransparencySelectButton)) {
				statusShapeMenuSelect = StateShapeMenuSelect.transparency;
			}
		}
		else {
			if(GUI.Button(new Rect(transparencyFillPos, 9, 75, 24), content, styleSubMenuBarTextBoxTransparencySelectButton)) {
				statusShapeMenuSelect = StateShapeMenuSelect.none;
			}
		}

		
		// Clears the caption so the transparency text is not left on the shared content object.
		content.text = string.Empty;
		
		int shapeSelectTop = 42;
		int shapeSelectItemHeight = 25;

		// Display fill color select
		if(statusShapeMenuSelect == StateShapeMenuSelect.fillcolor) {
			System.Array colors = System.Enum.GetValues(typeof(DrawingManager.DrawingColor));
			// The height grows with the number of colours, at 25 pixels each. As with the shape
			// dropdown, the mouse test uses a rectangle 35 pixels lower than the drawn group.
			Rect dropDownRect = new Rect(fillColorPos, shapeSelectTop+dropDownFixed, 97, colors.Length*shapeSelectItemHeight);
			mouseInSubMenu |= dropDownRect.Contains(mousePosition);
			dropDownRect.y = shapeSelectTop;
			GUI.BeginGroup(dropDownRect);
			GUILayout.BeginVertical();
			content.tooltip = string.Empty;
			foreach (DrawingManager.DrawingColor color in colors)
			{
				string fillColor = color.ToString();
				// The colour's enum name is capitalised for display, in the same way as the shape
				// names.
				fillColor = fillColor[0].ToString().ToUpper() + fillColor.Substring(1);
				styleSubMenuBarTextBoxFillColorDropBG.fixedWidth = 97;
				content.text = fillColor;
				if(GUILayout.Button(content, styleSubMenuBarTextBoxFillColorDropBG)) {
					// Picking a colour stores it on the drawing manager and closes the dropdown in
					// the same click.
					ObjectManager.drawingManager.selectedColor = color;
					statusShapeMenuSelect = StateShapeMenuSelect.none;
				} 
			}
			GUILayout.EndVertical();
			GUI.EndGroup();
		}

		// Display border color select
		else if(statusShapeMenuSelect == StateShapeMenuSelect.bordercolor) {
			System.Array colors = System.Enum.GetValues(typeof(DrawingManager.DrawingColor));
			// The group is 123 pixels wide to match the border button, while each item stays 97
			// pixels wide.
			Rect dropDownRect = new Rect(borderColorPos, shapeSelectTop+dropDownFixed, 123, colors.Length*shapeSelectItemHeight);
			mouseInSubMenu |= dropDownRect.Contains(mousePosition);
			dropDownRect.y = shapeSelectTop;
			GUI.BeginGroup(dropDownRect);
			GUILayout.BeginVertical();
			content.tooltip = string.Empty;
			foreach (DrawingManager.DrawingColor color in colors)
			{
				string fillColor = color.ToString();
				fillColor = fillColor[0].ToString().ToUpper() + fillColor.Substring(1);
				styleSubMenuBarTextBoxFillColorDropBG.fixedWidth = 97;
				content.text = fillColor;
				if(GUILayout.Button(content, styleSubMenuBarTextBoxFillColorDropBG)) {
					// Same loop as the fill list, but it writes selectedBorderColor.
					ObjectManager.drawingManager.selectedBorderColor = color;
					statusShapeMenuSelect = StateShapeMenuSelect.none;
				} 
			}
			GUILayout.EndVertical();
			GUI.EndGroup();
		}

		// Display transparency select
		else if(statusShapeMenuSelect == StateShapeMenuSelect.transparency) {
			// There are three fixed rows, so the height is 3*25=75. The group is only 55 pixels
			// wide, so the 200-pixel buttons are clipped to the group's width.
			Rect dropDownRect = new Rect(transparencyFillPos, shapeSelectTop+dropDownFixed, 55, 3*shapeSelectItemHeight);
			mouseInSubMenu |= dropDownRect.Contains(mousePosition);
			dropDownRect.y = shapeSelectTop;
			GUI.BeginGroup(dropDownRect);
			GUILayout.BeginVertical();
			styleSubMenuBarTextBoxFillColorDropBG.fixedWidth = 200;
			content.tooltip = string.Empty;
			content.text = "None";
			if(GUILayout.Button(content, styleSubMenuBarTextBoxFillColorDropBG)) {
				// None stores 1.0, Semi stores 0.5 and Full stores 0.0. Each of these maps back to
				// the same label through the thresholds used for the caption.
				ObjectManager.drawingManager.selectedTransparancy = 1.0f;
				statusShapeMenuSelect = StateShapeMenuSelect.none;
			} 
			content.text = "Semi";
			if(GUILayout.Button(content, styleSubMenuBarTextBoxFillColorDropBG)) {
				ObjectManager.drawingManager.selectedTransparancy = 0.5f;
				statusShapeMenuSelect = StateShapeMenuSelect.none;
			} 
			content.text = "Full";
			if(GUILayout.Button(content, styleSubMenuBarTextBoxFillColorDropBG)) {
				ObjectManager.drawingManager.selectedTransparancy = 0.0f;
				statusShapeMenuSelect = StateShapeMenuSelect.none;
			} 
			GUILayout.EndVertical();
			GUI.EndGroup();
		}
	}
}
