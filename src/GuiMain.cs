/*
 * Draws immediate-mode GUI panels for the main screen: an equipment palette that starts placing
 * prefabs, a drawing palette that picks the drawing type, and a kit bar that opens pickers for
 * each team's strip style and colour. These methods are called during a GUI pass, and each panel
 * ORs into mouseInGui whether the mouse lies inside its rectangle. They share state through
 * fields: statusToolSubMenuSelect holds the expanded equipment row (-1 for none), and
 * statusKitSelected holds the one open kit picker. KitSelectionBar draws its four buttons first
 * and then the picker that matches statusKitSelected. The KitStyleIcon overloads map a player or a
 * team to a strip type, and then to a texture.
 */
using System;
using System.Linq;
using UnityEngine;

public partial class GuiMain : MonoBehaviour
{
    /*
	===========================
	ToolsAddEquip
	===========================
	*/
    private void ToolsAddEquip ( float x, float y, Vector2 adjustedMousePosition )
    {
        // Builds the equipment palette as a vertical stack of rows, each 180 wide and 36 high,
        // placed at x = 15 and y = 4 + 40 * buttonIndex. Rows with several variants first show one
        // labelled button; clicking it stores that row's index in statusToolSubMenuSelect, which
        // swaps the label for small variant buttons on the next pass. Picking a variant calls
        // StartPlacingObject and resets the selection to -1, which collapses the row again.
        int		menuWidth = 204;
        // Ten rows end at 4 + 9 * 40 + 36 = 400, so this height leaves a 12-pixel margin under the
        // last row.
        int		menuHeight = 412;	// 372 + Ladder

        Rect	rect = new Rect ( x, y, menuWidth, menuHeight );
        // The result is ORed into the flag, so a true value set by another panel earlier in the
        // pass is kept. This panel can set the flag but never clear it.
        mouseInGui |= rect.Contains ( adjustedMousePosition );

        // Inside the group, every Rect is relative to (x, y), so the row offsets below do not
        // depend on where the caller puts the menu.
        GUI.BeginGroup ( rect );
        {
            // The background is drawn first because later IMGUI calls paint on top of earlier
            // ones, and the buttons must appear above it.
            GUI.DrawTexture ( new Rect ( 0, 0, menuWidth, menuHeight ), styleToolSubBg9  );

            // Add Bench

            int		buttonHeight = 36;
            int		buttonWidth = 180;

            // buttonIndex does two jobs: it sets each row's vertical slot and it is the value
            // compared against statusToolSubMenuSelect. Adding, removing or reordering rows
            // therefore changes which stored index belongs to which row.
            int		buttonIndex = 0;


            // Row 0 sits at y = 4. Each later row adds 40, which is the 36-pixel button plus a
            // 4-pixel gap.
            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // This row has no variants, so one click both records its index and starts
                // placement straight away. The row looks the same whether or not it is the
                // selected one.
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Bench", styleToolSubButton ) )
                {
                    statusToolSubMenuSelect = buttonIndex;
                    StartPlacingObject ( prefabBench );
                }
                // The icon is drawn after the button so it shows on top of the button's
                // background, 5 pixels in from the left edge.
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipBench );
            }
            GUI.EndGroup ();
            // Each row must increment buttonIndex before the next BeginGroup, or two rows would
            // overlap and share one selection index.
            buttonIndex++;


            // Add Cone

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // The labelled button appears only while this row is not the expanded one. The
                // else branch replaces it with the size choices.
                if ( buttonIndex != statusToolSubMenuSelect )
                {
                    if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Cone", styleToolSubButton ) )
                    {
                        statusToolSubMenuSelect = buttonIndex;
                    }
                }
                else
                {
                    // Mini
                    if ( GUI.Button ( new Rect ( 50, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        // Setting -1 collapses every expandable row, so the menu goes back to
                        // plain labels once a variant is chosen.
                        statusToolSubMenuSelect = -1;
                        // The sizes are passed as 0, 1 and 2 (small, medium, large). The cone
                        // colour comes from the current coneColor value, so these buttons choose
                        // only the size.
                        StartPlacingObject ( GetConePrefab ( 0, coneColor ) );
                    }
                    // The variant buttons are spaced 35 pixels apart at x = 50, 85, 120 and so on,
                    // and each one has its icon drawn over it.
                    GUI.DrawTexture ( new Rect ( 50, 0, 32, 32 ), styleToolEquipCones1 );
                    // Medium
                    if ( GUI.Button ( new Rect ( 85, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( GetConePrefab ( 1, coneColor ) );
                    }
                    GUI.DrawTexture ( new Rect ( 85, 0, 32, 32 ), styleToolEquipCones2 );
                    // Large
                    if ( GUI.Button ( new Rect ( 120, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( GetConePrefab ( 2, coneColor ) );
                    }
                    GUI.DrawTexture ( new Rect ( 120, 0, 32, 32 ), styleToolEquipCones3 );
                }
                // The row's main icon is drawn in both states, so it stays visible at the left
                // while the variant buttons are shown.
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipCones );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Dribble Arch

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Dribble Arch", styleToolSubButton ) )
                {
                    statusToolSubMenuSelect = buttonIndex;
                    StartPlacingObject ( prefabDribbleArch );
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipArch );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Flag

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // This row has four colour variants. It uses the same expand and collapse rule as
                // the cone row, but each colour is its own prefab instead of coming from a lookup.
                if ( buttonIndex != statusToolSubMenuSelect )
                {
                    if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Flag", styleToolSubButton ) )
                    {
                        statusToolSubMenuSelect = buttonIndex;
                    }
                }
                else
                {
                    // Flag 1
                    if ( GUI.Button ( new Rect ( 50, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabFlagRed );
                    }
                    GUI.DrawTexture ( new Rect ( 50, 0, 32, 32 ), styleToolEquipFlags1 );
                    // Flag 2
                    if ( GUI.Button ( new Rect ( 85, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabFlagOrange );
                    }
                    GUI.DrawTexture ( new Rect ( 85, 0, 32, 32 ), styleToolEquipFlags2 );
                    // Flag 3
                    if ( GUI.Button ( new Rect ( 120, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabFlagGreen );
                    }
                    GUI.DrawTexture ( new Rect ( 120, 0, 32, 32 ), styleToolEquipFlags3 );
                    // Flag 4
                    if ( GUI.Button ( new Rect ( 155, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabFlagBlue );
                    }
                    GUI.DrawTexture ( new Rect ( 155, 0, 32, 32 ), styleToolEquipFlags4 );
                }
                // This icon is drawn in both states, as in the other expandable rows.
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipFlags );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Goal

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // The goal row offers two prefabs, one at x = 50 and one at x = 85.
                if ( buttonIndex != statusToolSubMenuSelect )
                {
                    if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Goal", styleToolSubButton ) )
                    {
                        statusToolSubMenuSelect = buttonIndex;
                    }
                }
                else
                {
                    // Goal 11
                    if ( GUI.Button ( new Rect ( 50, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        // Each variant click resets the selection and hands one fixed prefab to
                        // StartPlacingObject.
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabGoal );
                    }
                    GUI.DrawTexture ( new Rect ( 50, 0, 32, 32 ), styleToolEquipGoals11 );
                    // Goal 7
                    if ( GUI.Button ( new Rect ( 85, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabGoal7Side );
                    }
                    GUI.DrawTexture ( new Rect ( 85, 0, 32, 32 ), styleToolEquipGoals7 );
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipGoals );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Hurdle

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // Low, mid and high variants map to three separate hurdle prefabs. The middle one
                // is plain prefabHurdle.
                if ( buttonIndex != statusToolSubMenuSelect )
                {
                    if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Hurdle", styleToolSubButton ) )
                    {
                        statusToolSubMenuSelect = buttonIndex;
                    }
                }
                else
                {
                    // Low 11
                    if ( GUI.Button ( new Rect ( 50, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabHurdleLow );
                    }
                    GUI.DrawTexture ( new Rect ( 50, 0, 32, 32 ), styleToolEquipHurdles1 );
                    // Mid 11
                    if ( GUI.Button ( new Rect ( 85, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabHurdle );
                    }
                    GUI.DrawTexture ( new Rect ( 85, 0, 32, 32 ), styleToolEquipHurdles2 );
                    // High 11
                    if ( GUI.Button ( new Rect ( 120, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabHurdleHigh );
                    }
                    GUI.DrawTexture ( new Rect ( 120, 0, 32, 32 ), styleToolEquipHurdles3 );
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipHurdles );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Mannequin

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // Mannequin colours follow the same three-slot layout as the hurdles.
                if ( buttonIndex != statusToolSubMenuSelect )
                {
                    if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Mannequin", styleToolSubButton ) )
                    {
                        statusToolSubMenuSelect = buttonIndex;
                    }
                }
                else
                {
                    // Blue
                    if ( GUI.Button ( new Rect ( 50, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabMannequinBlue );
                    }
                    GUI.DrawTexture ( new Rect ( 50, 0, 32, 32 ), styleToolEquipMannequin1 );
                    // Red
                    if ( GUI.Button ( new Rect ( 85, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabMannequinRed );
                    }
                    GUI.DrawTexture ( new Rect ( 85, 0, 32, 32 ), styleToolEquipMannequin2 );
                    // Yellow
                    if ( GUI.Button ( new Rect ( 120, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabMannequinYellow );
                    }
                    GUI.DrawTexture ( new Rect ( 120, 0, 32, 32 ), styleToolEquipMannequin3 );
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipMannequin );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Horizontal Pole

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // The horizontal pole places a single prefab straight away, like the bench and the
                // arch.
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Horizontal Pole", styleToolSubButton ) )
                {
                    statusToolSubMenuSelect = buttonIndex;
                    StartPlacingObject ( prefabPoleHorLarge );
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipHorPoles );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Vertical Pole

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // The vertical pole expands into two sizes, small and large.
                if ( buttonIndex != statusToolSubMenuSelect )
                {
                    if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Vertical Pole", styleToolSubButton ) )
                    {
                        statusToolSubMenuSelect = buttonIndex;
                    }
                }
                else
                {
                    // Small
                    if ( GUI.Button ( new Rect ( 50, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabPoleVertSmall );
                    }
                    GUI.DrawTexture ( new Rect ( 50, 0, 32, 32 ), styleToolEquipPoles1 );
                    // Large
                    if ( GUI.Button ( new Rect ( 85, 0, 32, 32 ), string.Empty, styleToolSubSubSmallButton ) )
                    {
                        statusToolSubMenuSelect = -1;
                        StartPlacingObject ( prefabPoleVertLarge );
                    }
                    GUI.DrawTexture ( new Rect ( 85, 0, 32, 32 ), styleToolEquipPoles2 );
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipPoles );
            }
            GUI.EndGroup ();
            buttonIndex++;
            // Add Ladder

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // The ladder is the tenth and last row (index 9) and places its prefab
                // immediately. buttonIndex is not incremented after it because no row follows.
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Add Ladder", styleToolSubButton ) )
                {
                    statusToolSubMenuSelect = buttonIndex;
                    StartPlacingObject ( prefabLadder );
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolEquipLadders );
            }
            GUI.EndGroup ();
        }
        // This closes the outer group opened around the whole menu. BeginGroup and EndGroup must
        // stay paired, or later GUI calls would be offset and clipped by this group.
        GUI.EndGroup ();
    }
    /*
	===========================
	GetConePrefab
	===========================
	*/
    private GameObject GetConePrefab ( int size, ConeColourType coneColour )
    {
        // Maps a size index (0 small, 1 medium, 2 large) and a colour to one of 33 cone prefabs.
        // Each switch reads the coneColor field. Example: size 1 with coneColor blue returns
        // prefabConeBlueMedium.
        if ( size == 0 )    // Small
        {
            // The eleven colours are matched case by case. A colour value not listed here falls
            // out of the switch and reaches the default at the end.
            switch ( coneColor )
            {
                case ConeColourType.black: return prefabConeBlackSmall;
                case ConeColourType.blue: return prefabConeBlueSmall;
                case ConeColourType.brown: return prefabConeBrownSmall;
                case ConeColourType.green: return prefabConeGreenSmall;
                case ConeColourType.maroon: return prefabConeMaroonSmall;
                case ConeColourType.orange: return prefabConeOrangeSmall;
                case ConeColourType.purple: return prefabConePurpleSmall;
                case ConeColourType.red: return prefabConeRedSmall;
                case ConeColourType.silver: return prefabConeSilverSmall;
                case ConeColourType.white: return prefabConeWhiteSmall;
                case ConeColourType.yellow: return prefabConeYellowSmall;
            }
        }
        else if ( size == 1 )   // Medium
        {
            switch ( coneColor )
            {
                case ConeColourType.black: return prefabConeBlackMedium;
                case ConeColourType.blue: return prefabConeBlueMedium;
                case ConeColourType.brown: return prefabConeBrownMedium;
                case ConeColourType.green: return prefabConeGreenMedium;
                case ConeColourType.maroon: return prefabConeMaroonMedium;
                case ConeColourType.orange: return prefabConeOrangeMedium;
                case ConeColourType.purple: return prefabConePurpleMedium;
                case ConeColourType.red: return prefabConeRedMedium;
                case ConeColourType.silver: return prefabConeSilverMedium;
                case ConeColourType.white: return prefabConeWhiteMedium;
                case ConeColourType.yellow: return prefabConeYellowMedium;
            }
        }
        else if ( size == 2 )   // Large
        {
            switch ( coneColor )
            {
                case ConeColourType.black: return prefabConeBlackLarge;
                case ConeColourType.blue: return prefabConeBlueLarge;
                case ConeColourType.brown: return prefabConeBrownLarge;
                case ConeColourType.green: return prefabConeGreenLarge;
                case ConeColourType.maroon: return prefabConeMaroonLarge;
                case ConeColourType.orange: return prefabConeOrangeLarge;
                case ConeColourType.purple: return prefabConePurpleLarge;
                case ConeColourType.red: return prefabConeRedLarge;
                case ConeColourType.silver: return prefabConeSilverLarge;
                case ConeColourType.white: return prefabConeWhiteLarge;
                case ConeColourType.yellow: return prefabConeYellowLarge;
            }
        }
        // This is reached when size is outside 0 to 2 or the colour matched no case, so the method
        // never returns null unless this field is null.
        return prefabConeOrangeMedium;
    }
    /*
	===========================
	ToolsAddDraw
	===========================
	*/
    private void ToolsAddDraw ( float x, float y, Vector2 adjustedMousePosition )
    {
        // Same row layout as the equipment menu, but with nine drawing tools. The last row ends at
        // 4 + 8 * 40 + 36 = 360, inside the 372-pixel height.
        int		menuWidth = 204;
        int		menuHeight = 372;

        Rect	rect = new Rect ( x, y, menuWidth, menuHeight );
        // This also ORs into the shared flag, so the mouse counts as over the GUI if it is inside
        // any panel drawn in this pass.
        mouseInGui |= rect.Contains ( adjustedMousePosition );

        GUI.BeginGroup ( rect );
        {
            GUI.DrawTexture ( new Rect ( 0, 0, menuWidth, menuHeight ), styleToolSubBg9  );

            // These row sizes are the same as in ToolsAddEquip, so both palettes line up when
            // drawn at the same x.
            int		buttonHeight = 36;
            int		buttonWidth = 180;

            int		buttonIndex = 0;


            // Add Arrow

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Arrow", styleToolSubButton ) )
                {
                    // Choosing a tool hides the submenu instead of keeping a selected row, so this
                    // menu has no expanded state.
                    statusToolSubMenuShow = false;
                    // Only the drawing type is stored here. Creating the shape is left to code
                    // that reads drawingType.
                    drawingType = DrawingManager.DrawingType.arrow;
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolDrawArrow );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Line

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Line", styleToolSubButton ) )
                {
                    statusToolSubMenuShow = false;
                    // Each tool follows the same pattern and differs only in the DrawingType value
                    // it assigns.
                    drawingType = DrawingManager.DrawingType.line;
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolDrawLine );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Dribble Arrow

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Dribble Arrow", styleToolSubButton ) )
                {
                    statusToolSubMenuShow = false;
                    drawingType = DrawingManager.DrawingType.dribbleArrow;
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolDrawDribbleArrow );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Dribble Line

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Dribble Line", styleToolSubButton ) )
                {
                    statusToolSubMenuShow = false;
                    drawingType = DrawingManager.DrawingType.dribbleLine;
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolDrawDribbleLine );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Run Arrow

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Run Arrow", styleToolSubButton ) )
                {
                    statusToolSubMenuShow = false;
                    drawingType = DrawingManager.DrawingType.runArrow;
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolDrawRunArrow );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Run Line

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Run Line", styleToolSubButton ) )
                {
                    statusToolSubMenuShow = false;
                    drawingType = DrawingManager.DrawingType.runLine;
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolDrawRunLine );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Circle

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Circle", styleToolSubButton ) )
                {
                    statusToolSubMenuShow = false;
                    drawingType = DrawingManager.DrawingType.circle;
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolDrawCircle );
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Quad

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                // In this row the icon is drawn before the button, so the button is painted over
                // it. The other rows draw the icon after the button.
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolDrawSquare );
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Square", styleToolSubButton ) )
                {
                    statusToolSubMenuShow = false;
                    drawingType = DrawingManager.DrawingType.quad;
                }
            }
            GUI.EndGroup ();
            buttonIndex++;


            // Add Triangle

            GUI.BeginGroup ( new Rect ( 15, 4 + (40 * buttonIndex), buttonWidth, buttonHeight ) );
            {
                if ( GUI.Button ( new Rect ( 0, 0, buttonWidth, buttonHeight ), "Triangle", styleToolSubButton ) )
                {
                    statusToolSubMenuShow = false;
                    // The Triangle row is the last one, so buttonIndex is not incremented after
                    // it.
                    drawingType = DrawingManager.DrawingType.tri;
                }
                GUI.DrawTexture ( new Rect ( 5, 2, 32, 32 ), styleToolDrawTriangle );
            }
            GUI.EndGroup ();
        }
        // This ends the group opened for the whole drawing menu and must match that BeginGroup.
        GUI.EndGroup ();
    }
    /*
	===========================
	KitSelectionBar
	===========================
	*/
    private void KitSelectionBar ()
    {
        // Draws a 346 by 54 bar centred horizontally. It holds four kit buttons: home style and
        // home colour on the left, away colour and away style on the right.
        int		height	= 54;
        int		width	= 346;
        // topBuffer moves the bar down by the same amount the rest of the top GUI is offset.
        int		y		= 39 + topBuffer;

        // The centring uses float maths. Example: a screen 1280 wide gives x = (1280 - 346) / 2 =
        // 467.
        Rect	rect	= new Rect ( ( Screen.width - width ) / 2, y, width, height );
        // This test uses mousePosition, while the tool menus test the adjustedMousePosition passed
        // to them.
        mouseInGui |= rect.Contains ( mousePosition );

        // BeginArea makes the Rects below relative to the bar's corner, the same way BeginGroup
        // does in the menus. It must be matched by EndArea.
        GUILayout.BeginArea ( rect );
        {
            // -- Background -- //

            GUI.DrawTexture ( new Rect ( 0, 0, width, height ), styleKitBg );

            // One GUIContent is reused, and its tooltip is set again before each button. It
            // carries no text, so each button shows only its style and the icon drawn over it.
            GUIContent	content = new GUIContent ();

            // Home Kit

            content.tooltip = "Change home kit style";
            // Each button works as a toggle on the single statusKitSelected value. When not
            // selected it draws with styleKitBtn and selects itself on click. When selected it
            // draws with the active style and sets none on click. Because only one value is
            // stored, opening one picker closes any other.
            if ( statusKitSelected != StateKitSelected.team1kit )
            {
                if ( GUI.Button ( new Rect ( 7, 7, 44, 44 ), content, styleKitBtn ) )
                {
                    statusKitSelected = StateKitSelected.team1kit;
                }
            }
            else if ( GUI.Button ( new Rect ( 7, 7, 44, 44 ), content, styleKitBtnActive ) )
            {
                // Clicking the already active button closes its picker, so the switch after the
                // area draws nothing.
                statusKitSelected = StateKitSelected.none;
            }
            // The style icon is drawn one pixel up and left of the button, using the home team's
            // current strip type.
            GUI.DrawTexture ( new Rect ( 6, 6, 44, 44 ), KitStyleIcon ( true ) );

            // Team 1 Colour

            content.tooltip = "Change home kit colour";
            if ( statusKitSelected != StateKitSelected.team1color )
            {
                if ( GUI.Button ( new Rect ( 57, 7, 44, 44 ), content, styleKitBtn ) )
                {
                    statusKitSelected = StateKitSelected.team1color;
                }
            }
            else if ( GUI.Button ( new Rect ( 57, 7, 44, 44 ), content, styleKitBtnActive ) )
            {
                statusKitSelected = StateKitSelected.none;
            }
            // A 20 by 20 colour swatch is placed 10 across and 9 down inside the 44-pixel button,
            // and the overlay texture is then drawn over the whole button.
            GUI.DrawTexture ( new Rect ( 67, 16, 20, 20 ), KitColorIcon ( false, true ) );
            GUI.DrawTexture ( new Rect ( 57, 7, 44, 44 ), styleKitOverlayEffect );

            // Away Colour

            content.tooltip = "Change away kit colour";
            if ( statusKitSelected != StateKitSelected.team2color )
            {
                // The right-hand buttons are placed from the bar's width: 346 - 98 = 248 for away
                // colour and 346 - 48 = 298 for away style. This mirrors the left pair at 7 and
                // 57.
                if ( GUI.Button ( new Rect ( rect.width - 98, 7, 44, 44 ), content, styleKitBtn ) )
                {
                    statusKitSelected = StateKitSelected.team2color;
                }
            }
            else if ( GUI.Button ( new Rect ( rect.width - 98, 7, 44, 44 ), content, styleKitBtnActive ) )
            {
                statusKitSelected = StateKitSelected.none;
            }
            // The second argument false asks for the away team's colour icon, matching the home
            // call's true.
            GUI.DrawTexture ( new Rect ( rect.width - 88, 16, 20, 20 ), KitColorIcon ( false, false ) );
            GUI.DrawTexture ( new Rect ( rect.width - 98, 7, 44, 44 ), styleKitOverlayEffect );

            // Away Kit

            content.tooltip = "Change away kit style";
            if ( statusKitSelected != StateKitSelected.team2kit )
            {
                if ( GUI.Button ( new Rect ( rect.width - 48, 7, 44, 44 ), content, styleKitBtn ) )
                {
                    statusKitSelected = StateKitSelected.team2kit;
                }
            }
            else if ( GUI.Button ( new Rect ( rect.width - 48, 7, 44, 44 ), content, styleKitBtnActive ) )
            {
                statusKitSelected = StateKitSelected.none;
            }
            // The away style icon uses KitStyleIcon(false), which reads Team2Type.
            GUI.DrawTexture ( new Rect ( rect.width - 49, 6, 44, 44 ), KitStyleIcon ( false ) );
        }
        GUILayout.EndArea ();

        // The picker for the current selection is drawn after EndArea, so it sits outside the bar
        // and uses screen coordinates. Passing personal as false means the change applies to a
        // whole team, not one player.
        switch ( statusKitSelected )
        {
            case StateKitSelected.team1kit:
                KitStyleBar ( true, false );
                break;
            case StateKitSelected.team1color:
                KitColourBar ( true, false );
                break;
            case StateKitSelected.team2color:
                KitColourBar ( false, false );
                break;
            case StateKitSelected.team2kit:
                KitStyleBar ( false, false );
                break;
        }
    }
    /*
	===========================
	KitStyleBar
	===========================
	*/
    private void KitStyleBar ( bool home, bool personal )
    {
        // Shows three strip-style buttons (plain, stripe, hoop) in a 139 by 59 area. Clicking one
        // applies the style and closes the picker by setting statusKitSelected to none.
        int		height	= 59;
        int		width	= 139;
        int		x		= 0;
        int		y		= 0;

        // In personal mode the bar has a fixed spot at (486, 38) instead of the team layout
        // position.
        if ( personal )
        {
            x = 486;
            y = 38;
        }
        else
        {
            // The team bar is centred and then moved 147 pixels left for home or right for away.
            // Example with a 1280-wide screen: (1280 - 139) / 2 = 570 in integer division, giving
            // x = 423 for home and 717 for away.
            x = ( Screen.width - width ) / 2 - (147) * ( home ? 1 : -1 );
            y = 140;
        }

        Rect	rect = new Rect ( x, y, width, height );
        // Like the kit bar, this tests the unadjusted mousePosition.
        mouseInGui |= rect.Contains ( mousePosition );

        // The buttons tile the area's width: plain 0 to 45, stripe 45 to 90, hoop 90 to 139.
        // Stripe is 59 tall from y = 0, and the other two start 10 lower with a height of 49.
        GUILayout.BeginArea ( rect );
        {
            // Plain

            if ( GUI.Button ( new Rect ( 0, 10, 45, 49 ), string.Empty, styleKitPlainSelect ) )
            {
                if ( personal )
                {
                    // In personal mode the style goes to activePlayer alone through the player
                    // overload of SetStripType.
                    ObjectManager.stripManager.SetStripType ( activePlayer, StripManager.StripType.Plain );
                }
                else
                {
                    // Otherwise the bool overload applies the style to the home team when home is
                    // true and to the away team when it is false.
                    ObjectManager.stripManager.SetStripType ( home, StripManager.StripType.Plain );
                }

                // Clearing the selection here also stops KitSelectionBar from drawing this picker
                // on the next pass.
                statusKitSelected = StateKitSelected.none;
            }

            // Stripe

            if ( GUI.Button ( new Rect ( 45, 0, 45, 59 ), string.Empty, styleKitStripesSelect ) )
            {
                if ( personal )
                {
                    ObjectManager.stripManager.SetStripType ( activePlayer, StripManager.StripType.Stripe );
                }
                else
                {
                    ObjectManager.stripManager.SetStripType ( home, StripManager.StripType.Stripe );
                }

                // The stripe button follows the same personal or team rule before it closes the
                // picker.
                statusKitSelected = StateKitSelected.none;
            }

            // Hoop

            if ( GUI.Button ( new Rect ( 90, 10, 49, 49 ), string.Empty, styleKitHoopsSelect ) )
            {
                if ( personal )
                {
                    ObjectManager.stripManager.SetStripType ( activePlayer, StripManager.StripType.Hoop );
                }
                else
                {
                    ObjectManager.stripManager.SetStripType ( home, StripManager.StripType.Hoop );
                }

                // The hoop button follows the same rule. At most one of the three buttons can
                // react to a single click, so only one SetStripType call happens.
                statusKitSelected = StateKitSelected.none;
            }
        }
        GUILayout.EndArea ();
    }
    /*
	===========================
	KitStyleIcon
	===========================
	*/
    private Texture KitStyleIcon ( Player player )
    {
        // A player with a custom strip shows their own strip type. Otherwise the icon falls back
        // to their team's type, chosen by player.home.
        if ( player.customStrip )
        {
            return KitStyleIcon ( player.customStripType );
        }
        // This goes to the bool overload, which turns home or away into Team1Type or Team2Type.
        return KitStyleIcon ( player.home );
    }
    /*
	===========================
	KitStyleIcon
	===========================
	*/
    private Texture KitStyleIcon ( bool home )
    {
        // true selects Team1Type and false selects Team2Type, which matches the home and away
        // sides of the kit bar.
        return KitStyleIcon ( ( home ? ObjectManager.stripManager.Team1Type : ObjectManager.stripManager.Team2Type ) );
    }
    /*
	===========================
	KitStyleIcon
	===========================
	*/
    private Texture KitStyleIcon ( StripManager.StripType selectedType )
    {
        // Turns a strip type into its icon texture. The three listed types each have their own
        // texture.
        switch ( selectedType )
        {
            case StripManager.StripType.Plain: return styleKitPlain;
            case StripManager.StripType.Hoop: return styleKitHoops;
            case StripManager.StripType.Stripe: return styleKitStripes;
        }

        // Any type not matched above shows the plain icon, so a texture is returned for every
        // input value.
        return styleKitPlain;
    }
}
