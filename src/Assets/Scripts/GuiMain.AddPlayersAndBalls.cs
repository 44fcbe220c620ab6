/*
 * Draws two IMGUI tool submenus, one for placing players, goalkeepers, referees, assistant
 * referees and shapes, and one for the ball and ball actions. Both methods run on each GUI pass,
 * lay out rows 40 pixels apart inside a background group, and set mouseInGui when the cursor is
 * over their rectangle. In the player menu, statusToolSubMenuSelect holds the index of the
 * expanded row. Clicking a collapsed row expands it; choosing a team or variant resets it to -1
 * and passes a prefab to StartPlacingObject. The ball menu builds its rows from the active
 * player's attach and drop actions, and shows dimmed, inert rows when they can't be used.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GuiMain : MonoBehaviour
{
	private void ToolsAddPlayer(float x, float y, Vector2 adjustedMousePosition)
	{
		// The height fits nine rows: the last row, i = 8, starts at 4 + 40*8 = 324 and ends at
		// 360, inside 371.
		int menuWidth = 204; 
		int menuHeight = 371;
		Rect menuCoords = new Rect(x, y, menuWidth, menuHeight);
		
		// The |= only ever sets the flag, so a result from another menu drawn earlier in the same
		// pass is kept rather than cleared.
		mouseInGui |= menuCoords.Contains(adjustedMousePosition);
		// Every Rect inside the group is relative to the menu's top-left corner. This group must
		// be closed by the final EndGroup of the method.
		GUI.BeginGroup(menuCoords);
		GUI.DrawTexture(new Rect(0, 0, menuWidth, menuHeight), styleToolSubBgPlayer);

		int itemHeight = 36;
		int itemWidth = 180;

		// i does two jobs: it places each row at y = 4 + 40*i (i = 2 gives 84), and it is the
		// value compared with statusToolSubMenuSelect to decide which row is expanded.
		int i = 0;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		// A collapsed row is one full-width button. The expanded row replaces it with the team
		// buttons, so at most one row is open at a time.
		if (i != statusToolSubMenuSelect)
		{
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Player Style 1", styleToolSubButton)) {
				statusToolSubMenuSelect = i;
			}	
		}
		else {
			if (GUI.Button(new Rect(50, 7, 52, 21), "Team 1", styleToolSubSubButton))
			{
				// The selection is cleared before placement begins, so the row is collapsed again
				// on the next pass.
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer1;
				// The home flag is written to the Player component of the referenced prefab before
				// it is handed to StartPlacingObject. Team 1 sets true and Team 2 sets false.
				p.GetComponent<Player>().home = true;
				StartPlacingObject(p);
			}
			if (GUI.Button(new Rect(110, 7, 52, 21), "Team 2", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer2;
				p.GetComponent<Player>().home = false;
				StartPlacingObject(p);
			}
		}
		// The icon is drawn after the buttons, so it sits on top at the row's left edge, in both
		// the collapsed and expanded states.
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerType1);
		
		// Each row group must close before i advances and the next row opens. Otherwise the next
		// row's coordinates would be nested inside this one.
		GUI.EndGroup();
		
		i++;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		if (i != statusToolSubMenuSelect)
		{
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Player Style 2", styleToolSubButton)) {
				statusToolSubMenuSelect = i;
			}	
		}
		else {
			if (GUI.Button(new Rect(50, 7, 52, 21), "Team 1", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer1b;
				p.GetComponent<Player>().home = true;
				StartPlacingObject(p);
			}
			if (GUI.Button(new Rect(110, 7, 52, 21), "Team 2", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer2b;
				p.GetComponent<Player>().home = false;
				StartPlacingObject(p);
			}
		}
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerType2);
		
		GUI.EndGroup();

		i++;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		if (i != statusToolSubMenuSelect)
		{
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Player Style 3", styleToolSubButton)) {
				statusToolSubMenuSelect = i;
			}	
		}
		else {
			if (GUI.Button(new Rect(50, 7, 52, 21), "Team 1", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer1c;
				p.GetComponent<Player>().home = true;
				StartPlacingObject(p);
			}
			if (GUI.Button(new Rect(110, 7, 52, 21), "Team 2", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer2c;
				p.GetComponent<Player>().home = false;
				StartPlacingObject(p);
			}
		}
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerType3);
		
		GUI.EndGroup();

		i++;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		if (i != statusToolSubMenuSelect)
		{
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Player Style 4", styleToolSubButton)) {
				statusToolSubMenuSelect = i;
			}	
		}
		else {
			if (GUI.Button(new Rect(50, 7, 52, 21), "Team 1", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer1d;
				p.GetComponent<Player>().home = true;
				StartPlacingObject(p);
			}
			if (GUI.Button(new Rect(110, 7, 52, 21), "Team 2", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer2d;
				p.GetComponent<Player>().home = false;
				StartPlacingObject(p);
			}
		}
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerType4);
		
		GUI.EndGroup();
		
		i++;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		if (i != statusToolSubMenuSelect)
		{
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Player Style 5", styleToolSubButton)) {
				statusToolSubMenuSelect = i;
			}	
		}
		else {
			if (GUI.Button(new Rect(50, 7, 52, 21), "Team 1", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer1e;
				p.GetComponent<Player>().home = true;
				StartPlacingObject(p);
			}
			if (GUI.Button(new Rect(110, 7, 52, 21), "Team 2", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer2e;
				p.GetComponent<Player>().home = false;
				StartPlacingObject(p);
			}
		}
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerType5);
		
		GUI.EndGroup();

		i++;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		if (i != statusToolSubMenuSelect)
		{
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Goalkeeper", styleToolSubButton)) {
				statusToolSubMenuSelect = i;
			}	
		}
		else {
			if (GUI.Button(new Rect(50, 7, 52, 21), "Team 1", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				// The goalkeeper row follows the same pattern as the style rows, with its own pair
				// of prefabs.
				GameObject p = prefabPlayer1g;
				p.GetComponent<Player>().home = true;
				StartPlacingObject(p);
			}
			if (GUI.Button(new Rect(110, 7, 52, 21), "Team 2", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer2g;
				p.GetComponent<Player>().home = false;
				StartPlacingObject(p);
			}
		}
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerGoal);
		
		GUI.EndGroup();
		
		i++;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		if (i != statusToolSubMenuSelect)
		{
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Referee", styleToolSubButton)) {
				statusToolSubMenuSelect = i;
			}	
		}
		else {
			// The referee row offers three icon buttons that pick a prefab variant instead of a
			// team. No home flag is set here.
			if (GUI.Button(new Rect(50, 3, 30, 30), styleToolPlayerType1, styleToolSubSubNoBg))
			{
				statusToolSubMenuSelect = -1;
				StartPlacingObject(prefabReferee);
			}
			if (GUI.Button(new Rect(90, 3, 30, 30), styleToolPlayerType5, styleToolSubSubNoBg))
			{
				statusToolSubMenuSelect = -1;
				StartPlacingObject(prefabReferee2);
			}
			if (GUI.Button(new Rect(130, 3, 30, 30), styleToolPlayerType4, styleToolSubSubNoBg))
			{
				statusToolSubMenuSelect = -1;
				StartPlacingObject(prefabReferee3);
			}
		}
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerRef);
		
		GUI.EndGroup();
		

		i++;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		if (i != statusToolSubMenuSelect)
		{
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Assist. Referee", styleToolSubButton)) {
				statusToolSubMenuSelect = i;
			}	
		}
		else {
			// The assistant referee row mirrors the referee row, with the three icons mapped to
			// the linesman prefabs.
			if (GUI.Button(new Rect(50, 3, 30, 30), styleToolPlayerType1, styleToolSubSubNoBg))
			{
				statusToolSubMenuSelect = -1;
				StartPlacingObject(prefabLinesman);
			}
			if (GUI.Button(new Rect(90, 3, 30, 30), styleToolPlayerType5, styleToolSubSubNoBg))
			{
				statusToolSubMenuSelect = -1;
				StartPlacingObject(prefabLinesman2);
			}
			if (GUI.Button(new Rect(130, 3, 30, 30), styleToolPlayerType4, styleToolSubSubNoBg))
			{
				statusToolSubMenuSelect = -1;
				StartPlacingObject(prefabLinesman3);
			}
		}
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerLines);
		GUI.EndGroup();
		
		i++;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		if (i != statusToolSubMenuSelect)
		{
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Player Shape", styleToolSubButton)) {
				statusToolSubMenuSelect = i;
			}	
		}
		else {
			// The shape row uses the team-button pattern again, with its own pair of prefabs.
			if (GUI.Button(new Rect(50, 7, 52, 21), "Team 1", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer1sx;
				p.GetComponent<Player>().home = true;
				StartPlacingObject(p);
			}
			if (GUI.Button(new Rect(110, 7, 52, 21), "Team 2", styleToolSubSubButton))
			{
				statusToolSubMenuSelect = -1;
				GameObject p = prefabPlayer2sx;
				p.GetComponent<Player>().home = false;
				StartPlacingObject(p);
			}
		}
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerShape);
		
		GUI.EndGroup();
		
		// Closes the outer menu group opened at the top of the method.
		GUI.EndGroup();
	}

	private void ToolsBalls(float x, float y, Vector2 adjustedMousePosition)
	{
		int menuWidth = 204; 
		// The height fits the three rows this menu can show: i = 2 starts at 84 and ends at 120.
		int menuHeight = 132;
		Rect menuCoords = new Rect(x, y, menuWidth, menuHeight);
		
		mouseInGui |= menuCoords.Contains(adjustedMousePosition);
		GUI.BeginGroup(menuCoords);
		GUI.DrawTexture(new Rect(0, 0, menuWidth, menuHeight), styleToolSubBgBall);

		int itemHeight = 36;
		int itemWidth = 180;

		int i = 0;
		GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
		if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Add Ball", styleToolSubButton)) {
			// This row has no expanded state. One click records index 0 and starts placing the
			// ball prefab at once.
			statusToolSubMenuSelect = i;
			StartPlacingObject(prefabBall);
		}
		GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolPlayerBall);
		
		GUI.EndGroup();

		// With an active player, rows come from its action list. i advances for every attach or
		// drop action, whether it is available or not, so row positions don't shift when
		// availability changes. Actions of any other type add no row.
		if(activePlayer)
		{
			List<PlayerAction> actions = activePlayer.GetActions();
			foreach(PlayerAction a in actions)
			{
				if(a is PlayerActionAttachBall)
				{
					i++;
					if (a.available)
					{
						GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
						if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Attach Ball", styleToolSubButton)) {
							// At timeline position 0, the action's MoveBallStart is called
							// directly. At any other position, the action is saved through the
							// pitch manager instead.
							if(ObjectManager.pitchManager.timeLine == 0){
								((PlayerActionAttachBall)a).MoveBallStart();
							}else{
								ObjectManager.pitchManager.SaveAction(a);
							}
							// After either path, the tool menu returns to the cursor state.
							statusToolMenuSelect = StateToolMenuSelect.cursor;
						}
						GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolAttachBall);
						GUI.EndGroup();
					}
					else
					{
						// An unavailable action is drawn at alpha 0.5. Its button has an empty
						// body, so clicking it does nothing.
						GUI.color = new Color(255f, 255f, 255f, 0.5f);
						
						GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
						if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Attach Ball", styleToolSubButton)) {
						}
						GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolAttachBall);
						GUI.EndGroup();
						
						// GUI.color is global IMGUI state, so it is reset after the dimmed row.
						// Otherwise every later control would also be drawn faded.
						GUI.color = Color.white;
					}
				}
				else if(a is PlayerActionDropBall)
				{
					i++;
					if(a.available)
					{
						GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
						// Releasing the ball always goes through SaveAction, whatever the timeline
						// position.
						if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Release Ball", styleToolSubButton)) {
							ObjectManager.pitchManager.SaveAction(a);
							statusToolMenuSelect = StateToolMenuSelect.cursor;
						}
						GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolReleaseBall);
						GUI.EndGroup();
					}
					else
					{
						// This uses the same dimmed, inert drawing as the unavailable Attach Ball
						// row.
						GUI.color = new Color(255f, 255f, 255f, 0.5f);
						
						GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
						if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Release Ball", styleToolSubButton)) {
						}
						GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolReleaseBall);
						GUI.EndGroup();
						
						GUI.color = Color.white;
					}
				}
			}
		}
		else
		{
			// Without an active player, both action rows are still drawn at rows 1 and 2, dimmed
			// and ignoring clicks, so the menu keeps the same layout.
			GUI.color = new Color(255f, 255f, 255f, 0.5f);

			i++;
			
			GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Attach Ball", styleToolSubButton)) {
			}
			GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolAttachBall);
			GUI.EndGroup();
			
			i++;
			
			GUI.BeginGroup(new Rect(15, 4 + 40*i, itemWidth, itemHeight));
			if (GUI.Button(new Rect(0, 0, itemWidth, itemHeight), "Release Ball", styleToolSubButton)) {
			}
			GUI.DrawTexture(new Rect(5, 2, 32, 32), styleToolReleaseBall);
			GUI.EndGroup();
			
			// Restores full opacity before the outer group closes.
			GUI.color = Color.white;
		}

		// Closes the group opened at the top of the method, balancing the BeginGroup for
		// menuCoords.
		GUI.EndGroup();
		
	}
	
}
