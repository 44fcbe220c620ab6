/*
 * Holds the inspector-assigned prefabs, textures and GUIStyles for a pitch editor's menus and
 * tools, together with the editor's shared status fields. Start runs once. It reads
 * Application.srcValue to choose edit mode, admin mode and whether ObjectManager.pitchManager
 * repeats playback. It also finds the "Pitch" PitchManager and resets the text-box and screenshot
 * state. Every frame, Update throws away last frame's preview lines and rebuilds them from the
 * current state. These are a screenshot selection rectangle, a rubber-band line from the placed
 * drawing points to mouseHit, and, in record mode, a white line from the active player to
 * mouseHit. The drawing and record previews share the single drawDemoLine field.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public partial class GuiMain : MonoBehaviour
{
	// Soccer Prefabs
	public GameObject prefabPlayer1;
	public GameObject prefabPlayer1b;
	public GameObject prefabPlayer1c;
	public GameObject prefabPlayer1d;
	public GameObject prefabPlayer1e;
	public GameObject prefabPlayer1g;
	public GameObject prefabPlayer1sc;	
	public GameObject prefabPlayer1sh;
	public GameObject prefabPlayer1sr;
	public GameObject prefabPlayer1ss;
	public GameObject prefabPlayer1sx;
	
	/// <summary>
	/// Second player prefab set, with the same suffixes as the first set, one field per suffix.
	/// </summary>
	public GameObject prefabPlayer2;
	public GameObject prefabPlayer2b;
	public GameObject prefabPlayer2c;
	public GameObject prefabPlayer2d;
	public GameObject prefabPlayer2e;
	public GameObject prefabPlayer2g;
	public GameObject prefabPlayer2sc;	
	public GameObject prefabPlayer2sh;
	public GameObject prefabPlayer2sr;
	public GameObject prefabPlayer2ss;
	public GameObject prefabPlayer2sx;
	
	/// <summary>
	/// Prefab fields are plain inspector references; neither Start nor Update in this class reads
	/// them or checks them for null.
	/// </summary>
	public GameObject prefabReferee;
	public GameObject prefabReferee2;
	public GameObject prefabReferee3;
	public GameObject prefabLinesman;
	public GameObject prefabLinesman2;
	public GameObject prefabLinesman3;
	public GameObject prefabBall;
	public GameObject prefabBench;
	public GameObject prefabCone;
	public GameObject prefabConeLarge;
	public GameObject prefabConeSmall;
	public GameObject prefabConeBlackLarge;
	public GameObject prefabConeBlackMedium;
	public GameObject prefabConeBlackSmall;
	public GameObject prefabConeBlueLarge;
	public GameObject prefabConeBlueMedium;
	public GameObject prefabConeBlueSmall;
	public GameObject prefabConeBrownLarge;
	public GameObject prefabConeBrownMedium;
	public GameObject prefabConeBrownSmall;
	public GameObject prefabConeGreenLarge;
	public GameObject prefabConeGreenMedium;
	public GameObject prefabConeGreenSmall;
	public GameObject prefabConeMaroonLarge;
	public GameObject prefabConeMaroonMedium;
	public GameObject prefabConeMaroonSmall;
	public GameObject prefabConeOrangeLarge;
	public GameObject prefabConeOrangeMedium;
	public GameObject prefabConeOrangeSmall;
	public GameObject prefabConePurpleLarge;
	public GameObject prefabConePurpleMedium;
	public GameObject prefabConePurpleSmall;
	public GameObject prefabConeRedLarge;
	public GameObject prefabConeRedMedium;
	public GameObject prefabConeRedSmall;
	public GameObject prefabConeSilverLarge;
	public GameObject prefabConeSilverMedium;
	public GameObject prefabConeSilverSmall;
	public GameObject prefabConeWhiteLarge;
	public GameObject prefabConeWhiteMedium;
	public GameObject prefabConeWhiteSmall;
	public GameObject prefabConeYellowLarge;
	public GameObject prefabConeYellowMedium;
	public GameObject prefabConeYellowSmall;
	public GameObject prefabDribbleArch;
	public GameObject prefabFlagBlue;
	public GameObject prefabFlagGreen;
	public GameObject prefabFlagOrange;
	public GameObject prefabFlagRed;
	public GameObject prefabGoal;
	public GameObject prefabGoal7Side;
	public GameObject prefabHurdle;
	public GameObject prefabHurdleHigh;
	public GameObject prefabHurdleLow;
	public GameObject prefabMannequinBlue;
	public GameObject prefabMannequinRed;
	public GameObject prefabMannequinYellow;
	public GameObject prefabPoleHorLarge;
	public GameObject prefabPoleHorSmall;
	public GameObject prefabPoleVertLarge;
	public GameObject prefabPoleVertSmall;
	public GameObject prefabLadder;
	public GameObject prefabActionTarget;
	
	public GUIStyle styleBallPhysicsText;
	
	/* Menu Bar */
	public bool statusGuiEnabled = true;
	/// <summary>
	/// These start at -1, as does the field after them; Start does not reset them, so these
	/// initialisers are their only starting values.
	/// </summary>
	private int statusMenuBarSelected = -1;
	private int statusSubMenuBarSelected = -1;
	private int statusToolSubMenuSelect = -1;
	private bool statusToolSubMenuShow = true;
	/// <summary>
	/// While true, Update draws a white preview line each frame from activePlayer to mouseHit, as
	/// long as activePlayer is set and no force test is running.
	/// </summary>
	public bool statusRecordMode = false;
	bool mouseInGui = false;
	float mouseInGuiTimer = 0f;
	bool mouseInSubMenu = false;
	Vector2 mousePosition;
	StateToolMenuSelect statusToolMenuSelect;
	StateKitSelected statusKitSelected;
	bool statusLineColourSelected = false;
	bool statusConeColourSelected = false;
	bool statusPlayerStripTypeSelected = false;
	bool leftMouseIsDown = false;
	bool rightMouseIsDown = false;
	bool isDoubleClick = false;
	/// <summary>
	/// Start sets this to -1 rather than leaving the float default of 0.
	/// </summary>
	float doubleClickStart;
	float cameraControlsHeight = 0f;
	Player connectorFromPlayer = null;

	/* GUI Styles */
	public Texture styleMenuBar;
	public Texture styleMenuBarDropDown;
	public GUIStyle styleMenuBarButton;
	public GUIStyle styleMenuBarButtonActive;
	public GUIStyle styleMenuBarFullScreen;
	public GUIStyle styleMenuBarFullScreenExit;
	public GUIStyle styleMenuBarListButton;
	public GUIStyle styleMenuBarListButtonActive;
	public GUIStyle styleMenuBarListToggle;
	public GUIStyle styleScreenshot;
	public GUIStyle styleFullScreen;
	public GUIStyle styleFullScreenExit;
	public GUIStyle stylePrint;
	public GUIStyle stylePrintInverted;
	public GUIStyle styleBallTrails;
	public GUIStyle styleBallTrailsActive;
	
	public Texture styleSubMenuBar;
	public Texture styleSubMenuBarPlayerSection;
	public Texture styleSubMenuBarPlayerType1Picture;
	public Texture styleSubMenuBarPlayerType2Picture;
	public Texture styleSubMenuBarPlayerType3Picture;
	public Texture styleSubMenuBarPlayerType4Picture;
	public Texture styleSubMenuBarPlayerType5Picture;
	public Texture styleSubMenuBarPlayerGoalPicture;
	public Texture styleSubMenuBarPlayerShapePicture;
	public Texture styleSubMenuBarPlayerRefPicture;
	public Texture styleSubMenuBarPlayerLinesPicture;
	public Texture styleSubMenuBarSeparater;
	public Texture styleSubMenuBarTouchlineConnectorText;
	public Texture styleSubMenuBarPlayerHighlightText;
	public Texture styleSubMenuBarTextBoxNameIconBG;
	public Texture styleSubMenuBarFillColor;
	public Texture styleSubMenuBarShapeIconBg;
	public GUIStyle styleSubMenuBarPlayerShapeSelect;
	public GUIStyle styleSubMenuBarPlayerSectionNumber;
	public GUIStyle styleSubMenuBarPlayerSectionName;
	public GUIStyle styleSubMenuBarGeneralText;
	public GUIStyle styleSubMenuBarTitleText;
	public GUIStyle styleSubMenuBarStripTypeTeamButton;
	public GUIStyle styleSubMenuBarStripTypeTeamButtonActive;
	public GUIStyle styleSubMenuBarStripTypeIndividualButton;
	public GUIStyle styleSubMenuBarStripTypeIndividualButtonActive;
	public GUIStyle styleSubMenuBarStripColorButton;
	public GUIStyle styleSubMenuBarStripColorButtonActive;
	public GUIStyle styleSubMenuBarStripTypeButton;
	public GUIStyle styleSubMenuBarStripTypeButtonActive;
	public GUIStyle styleSubMenuBarBoolButton;
	public GUIStyle styleSubMenuBarBoolButtonActive;
	public GUIStyle styleSubMenuBarDeleteButton;
	public GUIStyle styleSubMenuBarTextBoxSelectButton;
	public GUIStyle styleSubMenuBarTextBoxTransparencySelectButton;
	public GUIStyle styleSubMenuBarTextBoxFontColorSelectButton;
	public GUIStyle styleSubMenuBarTextBoxFontSizeSelectButton;
	public GUIStyle styleSubMenuBarTextBoxFillColorDropBG;
	public GUIStyle styleSubMenuBarBorderButton;
	
	public Texture styleCameraControlsBg;
	public GUIStyle styleCameraMoveLeft;
	public GUIStyle styleCameraMoveRight;
	public GUIStyle styleCameraMoveUp;
	public GUIStyle styleCameraMoveDown;
	public GUIStyle styleCameraMoveCentre;
	public GUIStyle styleCameraRotateLeft;
	public GUIStyle styleCameraRotateRight;
	public GUIStyle styleCameraRotateUp;
	public GUIStyle styleCameraRotateDown;
	public GUIStyle styleCameraRotateCentre;
	public GUIStyle styleCameraFree;
	public GUIStyle styleCamera1;
	public GUIStyle styleCamera2;
	public Texture styleCameraFreePressed;
	public Texture styleCamera1Pressed;
	public Texture styleCamera2Pressed;
	public GUIStyle styleCameraZoomIn;
	public GUIStyle styleCameraZoomOut;
	public GUIStyle styleCameraZoomSlider;
	public GUIStyle styleCameraZoomSliderThumb;
	public GUIStyle styleCameraExpand;
	public GUIStyle styleCameraHide;
	public GUIStyle styleCameraReset;
	
	public Texture styleTimelineBg;
	public Texture styleTimelinePlay;
	public Texture styleTimelinePause;
	public Texture styleTimelineSkipBack;
	public Texture styleTimelineStepBack;
	public Texture styleTimelineRecord;
	public Texture styleTimelineSkipFwd;
	public Texture styleTimelineStepFwd;
	public GUIStyle styleTimelineRepeat;
	public GUIStyle styleTimelineRepeatOn;
	public GUIStyle styleTimelinePlaySlow;
	public GUIStyle styleTimelinePlaySlowOn;
	public GUIStyle styleTimelineButton;
	public GUIStyle styleTimelineButtonActive;
	public GUIStyle styleTimelineSlider;
	public GUIStyle styleTimelineSliderThumb;
	public Texture styleTimelineSliderGray;
	public Texture styleTimelineSliderBlue;
	public GUIStyle styleTimelineTime;
	
	public Texture styleToolBg;
	public Texture styleToolCorner;
	public GUIStyle styleToolButton;
	public GUIStyle styleToolButtonActive;
	public Texture styleToolCursor;
	public Texture styleToolAddPlayer;
	public Texture styleToolBall;
	public Texture styleToolAddEquip;
	public Texture styleToolDrawShapes;
	public Texture styleToolTextTool;
	public Texture styleToolShowHide;
	public Texture styleToolRuler;
	
	public Texture styleToolSubBg1;
	public Texture styleToolSubBg5;
	public Texture styleToolSubBg9;
	public Texture styleToolSubBgPlayer;
	public Texture styleToolSubBgBall;
	public GUIStyle styleToolSubButton;
	public GUIStyle styleToolSubSubButton;
	public GUIStyle styleToolSubSubNoBg;
	public GUIStyle styleToolSubSubSmallButton;
	
	public Texture styleToolPlayerType1;
	public Texture styleToolPlayerType2;
	public Texture styleToolPlayerType3;
	public Texture styleToolPlayerType4;
	public Texture styleToolPlayerType5;
	public Texture styleToolPlayerGoal;
	public Texture styleToolPlayerShape;
	public Texture styleToolPlayerRef;
	public Texture styleToolPlayerLines;
	public Texture styleToolPlayerBall;
	public Texture styleToolAttachBall;
	public Texture styleToolReleaseBall;
	public Texture styleToolDrawArrow;
	public Texture styleToolDrawCircle;
	public Texture styleToolDrawDribbleArrow;
	public Texture styleToolDrawDribbleLine;
	public Texture styleToolDrawLine;
	public Texture styleToolDrawRunArrow;
	public Texture styleToolDrawRunLine;
	public Texture styleToolDrawSquare;
	public Texture styleToolDrawTriangle;
	public Texture styleToolEquipArch;
	public Texture styleToolEquipBench;
	public Texture styleToolEquipCones;
	public Texture styleToolEquipCones1;
	public Texture styleToolEquipCones2;
	public Texture styleToolEquipCones3;
	public Texture styleToolEquipFlags;
	public Texture styleToolEquipFlags1;
	public Texture styleToolEquipFlags2;
	public Texture styleToolEquipFlags3;
	public Texture styleToolEquipFlags4;
	public Texture styleToolEquipGoals;
	public Texture styleToolEquipGoals7;
	public Texture styleToolEquipGoals11;
	public Texture styleToolEquipHurdles;
	public Texture styleToolEquipHurdles1;
	public Texture styleToolEquipHurdles2;
	public Texture styleToolEquipHurdles3;
	public Texture styleToolEquipLadders;
	public Texture styleToolEquipMannequin;
	public Texture styleToolEquipMannequin1;
	public Texture styleToolEquipMannequin2;
	public Texture styleToolEquipMannequin3;
	public Texture styleToolEquipPoles;
	public Texture styleToolEquipPoles1;
	public Texture styleToolEquipPoles2;
	public Texture styleToolEquipHorPoles;
	
	public Texture styleKitBase;
	public Texture styleKitOverlayEffect;
	public Texture styleKitColourSelectBg;
	public Texture styleKitColourBlack;
	public Texture styleKitColourBlue;
	public Texture styleKitColourLightBlue;
	public Texture styleKitColourOrange;
	public Texture styleKitColourPurple;
	public Texture styleKitColourRed;
	public Texture styleKitColourWhite;
	public Texture styleKitColourYellow;
	public Texture styleKitColourGreen;
	public GUIStyle styleKitColourBlackBtn;
	public GUIStyle styleKitColourBlueBtn;
	public GUIStyle styleKitColourLightBlueBtn;
	public GUIStyle styleKitColourOrangeBtn;
	public GUIStyle styleKitColourPurpleBtn;
	public GUIStyle styleKitColourRedBtn;
	public GUIStyle styleKitColourWhiteBtn;
	public GUIStyle styleKitColourYellowBtn;
	public GUIStyle styleKitColourGreenBtn;
	public Texture styleRefColourSelectBg;
	public Texture styleRefColourBlack;
	public Texture styleRefColourBlue;
	public Texture styleRefColourSilver;
	public Texture styleRefColourOrange;
	public Texture styleRefColourPurple;
	public Texture styleRefColourRed;
	public Texture styleRefColourWhite;
	public Texture styleRefColourYellow;
	public Texture styleRefColourGreen;
	public Texture styleRefColourBrown;
	public Texture styleRefColourMaroon;
	public GUIStyle styleRefColourBlackBtn;
	public GUIStyle styleRefColourBlueBtn;
	public GUIStyle styleRefColourSilverBtn;
	public GUIStyle styleRefColourOrangeBtn;
	public GUIStyle styleRefColourPurpleBtn;
	public GUIStyle styleRefColourRedBtn;
	public GUIStyle styleRefColourWhiteBtn;
	public GUIStyle styleRefColourYellowBtn;
	public GUIStyle styleRefColourGreenBtn;
	public GUIStyle styleRefColourBrownBtn;
	public GUIStyle styleRefColourMaroonBtn;
	public Texture styleKitHoops;
	public Texture styleKitPlain;
	public Texture styleKitStripes;
	public GUIStyle styleKitHoopsSelect;
	public GUIStyle styleKitPlainSelect;
	public GUIStyle styleKitStripesSelect;
	public Texture styleKitBg;
	public GUIStyle styleKitBtn;
	public GUIStyle styleKitBtnActive;
	
	public GUIStyle styleActionButton;
	public GUIStyle styleActionCancelButton;
	public GUIStyle styleActionTabButton;
	public GUIStyle styleActionTabButtonDown;
	public GUIStyle styleActionSlider;
	public GUIStyle styleActionSliderThumb;
	public GUIStyle styleActionText;
	public GUIStyle styleActionGoButton;
	public Texture styleActionSpeedBackground;
	public GUIStyle styleActionSpeedButton;
	public Texture styleActionPassBackground;
	public Texture styleActionShootBackground;
	public Texture styleActionPassToPlayerBackground;
	public Texture styleActionPassToSpaceBackground;
	public Texture styleActionHeadToPlayerBackground;
	public Texture styleActionHeadToSpaceBackground;
	public Texture styleActionGoalKickBg;
	public GUIStyle styleActionShootButton;
	public GUIStyle styleActionPassButton;
	
	public GUIStyle styleTooltip;

	/* Text Areas */
	public List<TextBoxDetails> textAreas;
	
	/*/GUI Styles */
	public GUIStyle styleTextAreaTextDefault;
	public GUIStyle styleTextAreaWindowDefault;
	/// <summary>
	/// Forced back to none by the focusedWindow setter whenever focus is cleared to -1.
	/// </summary>
	public StateTextBoxMenuSelected statusTextBoxMenuSelected;
	public GUIStyle styleTextAreaCloseButton;
	public GUIStyle styleTextAreaResizeButton;
	public Texture styleTextAreaResizeTexture;
	public Texture styleTextAreaDragTexture;

	/* Drawing Modes */
	public StateShapeMenuSelect statusShapeMenuSelect;
	public StatePlayerShapeMenuSelect statusPlayerShapeMenuSelect;
	/// <summary>
	/// Cleared together with statusTextBoxMenuSelected when focusedWindow is set to -1.
	/// </summary>
	public bool statusTextBoxResizing = false;
	
	private int _focusedWindow;
	/// <summary>
	/// Setting -1 clears focus and also resets the text-box menu selection and the resizing flag,
	/// so both go back to their idle values in one assignment. Any other value is only stored.
	/// Start uses this setter to reach that idle state.
	/// </summary>
	public int focusedWindow
    {
        get { return _focusedWindow; }
        set
        {
            _focusedWindow = value;
            if (_focusedWindow == -1)
            {
                statusTextBoxMenuSelected = StateTextBoxMenuSelected.none;
                statusTextBoxResizing = false;
            }
        }
    }
	
	/// <summary>
	/// When this is anything but none, Update draws a preview line through drawPoints each frame.
	/// </summary>
	public DrawingManager.DrawingType drawingType = DrawingManager.DrawingType.none;
	/// <summary>
	/// Update reads Count only after checking that drawingType is not none, so the list must exist
	/// whenever a drawing type is active; it may be null while drawingType is none.
	/// </summary>
	public List<Vector3> drawPoints;
	/// <summary>
	/// Owned by Update: it is destroyed at the top of the drawing section each frame and rebuilt by
	/// whichever preview branch applies, then drawn in 3D.
	/// </summary>
	public VectorLine drawDemoLine;
	
	/// <summary>
	/// End point of both preview lines in Update; the line always runs from the last fixed point,
	/// or the active player, to here.
	/// </summary>
	public Vector3 mouseHit;
	private bool confirmSessionWipe = false;
	private bool confirmActionWipe = false;
	private bool backupShow = false;
	private string backupXml = string.Empty;
	
	// Debugging
	public string debugWindow = string.Empty;
	public string console = string.Empty;
	public bool showDebugWindow = false;
	public bool editMode = false;
	/// <summary>
	/// Like editMode, this is overwritten in Start, so any value set in the inspector does not
	/// survive startup.
	/// </summary>
	public bool adminMode = false;
	
	// Managers
	private PitchManager pitchManager;
	
	public GameObject placePrefab;
	public GameObject placePrefabTemp;
	public GameObject placeExample;
	
	// Placement
	public bool screenshotMode = false;
	public bool screenshotSetStart = false;
	public bool screenshotLockClick = false;
	public bool screenshotPrint = false;
	public bool screenshotInvert = false;
	public float screenshotStartTimer = 0f;
	/// <summary>
	/// Rebuilt from scratch each frame by Update and destroyed at the start of the next frame, so
	/// it never holds more than one frame's rectangle.
	/// </summary>
	public VectorLine screenshotSelectionBox;
	/// <summary>
	/// Corner where the selection began, in screen coordinates; Update only uses it once
	/// screenshotSetStart is true.
	/// </summary>
	public Vector2 screenshotSelectionStart;
	public bool movingObject = false;
	public Vector3 moveOrigin;
	
	/* Selected item references */
	private Player activePlayer;
	private Player hoverPlayer;
	private PlayerAction selectedAction;
	private int selectedActionIndex;
	private bool forcePassToPlayer = false;
	private PitchDrawing activeShape;
	
	private ConeColourType coneColor;
	
	private bool actionMenuShow = false;
	private Vector3 actionMenuPosition;
	private IList<PlayerAction> actionMenuActions = null;
	private bool actionMenuPrefs = false;
	private PlayerAction.preferenceType actionMenuPrefType;
	
	private Vector3 hoverMenuPos;
	private bool hoverMenuShow = false;
	private float hoverMenuTimer = 0f;
	private GameObject hoverMenuObject;
	
	private int topBuffer = 0;
	
	private float toolTipTimer = 0f;
	private string toolTipHolder = null;
	private bool toolTipsEnabled = true;
	
	/// <summary>
	/// Sets the defaults first (orange cones, no edit or admin mode, repeat play on) and then lets
	/// the source string override them. After that it finds the pitch manager, creates the
	/// text-area list and moves focus, double-click and screenshot state to their idle values.
	/// </summary>
	void Start ()
	{
		// Get Editor and Admin modes
		string url = Application.srcValue;
		
		// These are the viewer defaults: they stay in force when the source string ends in
		// anything other than "edit" or "admin".
		coneColor = ConeColourType.orange;
		editMode = false;
		adminMode = false;
		ObjectManager.pitchManager.repeatPlay = true;
		

		// A non-empty source is parsed for a trailing mode word. An empty source falls through to
		// the else branch, which turns on both modes.
		if (url != string.Empty)
		{
			// Everything after the last '?' is taken. For example, "x?admin" splits into ["x",
			// "admin"] and yields "admin". A string with no '?' yields itself whole, which matches
			// a mode only if it is exactly "edit" or "admin".
			string[] split = url.Split(new char[] {'?'});
			string extract = split[split.Length - 1];
			// A last segment of zero or one character cannot match either mode word, so it leaves
			// the viewer defaults unchanged.
			if (extract.Length > 1)
			{
				if (extract == "edit")
				{
					editMode = true;
					ObjectManager.pitchManager.repeatPlay = false;
				}
				else if (extract == "admin")
				{
					// Admin implies edit mode. Both modes switch off repeat play, so playback
					// stops at the end instead of looping.
					editMode = true;
					adminMode = true;
					ObjectManager.pitchManager.repeatPlay = false;
				}
			}
		}
		else
		{
			// With no source string at all, the editor starts with full admin and edit access and
			// without repeat play.
			editMode = true;
			adminMode = true;
			ObjectManager.pitchManager.repeatPlay = false;
		}

        // Taken from the object tagged "Pitch". If that object or component is missing, this
        // throws or leaves pitchManager null, and any later use of it fails.
        pitchManager = GameObject.FindGameObjectWithTag("Pitch").GetComponent<PitchManager>();
		
		// Recreated here, so any text areas assigned in the inspector are dropped at startup.
		textAreas = new List<TextBoxDetails>();
		
		debugWindow = string.Empty;
		console = string.Empty;
		
		// -1 stands for no first click recorded yet.
		doubleClickStart = -1f;
		
		// Assigned through the property, so the text-box menu selection and resizing flag are
		// reset too.
		focusedWindow = -1;
		
		screenshotMode = false;
	}
	
	/// <summary>
	/// The three sections run in order and share drawDemoLine. Screenshot mode returns before any
	/// drawing preview until a start corner exists. A running force test suppresses both line
	/// previews. When both drawing and recording are active, the record line is built after the
	/// drawing preview and is the one left in drawDemoLine and drawn.
	/// </summary>
	void Update ()
	{
		// SCREENSHOT
		if (screenshotSelectionBox != null) Vector.DestroyLine(ref screenshotSelectionBox);
		// The old rectangle is already gone by this point, so an early return leaves nothing on
		// screen.
		if (screenshotMode)
		{
			// Until the first corner is set there is nothing to outline. This return also skips
			// the drawing and record previews for the frame.
			if (!screenshotSetStart) return;
			
			// The rectangle's left edge is the smaller x and its top is the larger y, measured
			// from the bottom of the screen. For example, a start of (100, 200) and a mouse at
			// (300, 50) give x 100, y 200, width 200 and height 150.
			float yStart = screenshotSelectionStart.y > Input.mousePosition.y ? screenshotSelectionStart.y : Input.mousePosition.y;
			float xStart = screenshotSelectionStart.x < Input.mousePosition.x ? screenshotSelectionStart.x : Input.mousePosition.x; 
			float ySize = Math.Abs(screenshotSelectionStart.y - Input.mousePosition.y);
			float xSize = Math.Abs(screenshotSelectionStart.x - Input.mousePosition.x);
			
			// The eight-point array is filled by MakeRectInLine from the computed Rect.
			screenshotSelectionBox = new VectorLine("Square", new Vector2[8], ObjectManager.drawingManager.materialSolidWhite, 1f);
			
			Vector.MakeRectInLine(screenshotSelectionBox, new Rect(xStart, yStart, xSize, ySize));
			
			Vector.DrawLine(screenshotSelectionBox);
		}
		
		// DRAWING
		if (drawDemoLine != null) Vector.DestroyLine(ref drawDemoLine);
		// This return comes after the old demo line has been destroyed, so no preview is visible
		// while the force tester runs.
		if (ObjectManager.forceTester.testing == true) return;
		// Checking drawingType first keeps drawPoints from being read when no drawing is in
		// progress.
		if (drawingType != DrawingManager.DrawingType.none && drawPoints.Count > 0)
		{
			bool drawArrow = false;
			List<Vector3> demoPoints = new List<Vector3>();
			// The points are copied so that appending the cursor position does not change
			// drawPoints. The preview is the committed points plus mouseHit as a moving last
			// point.
			foreach (Vector3 point in drawPoints) { demoPoints.Add(point); }
			demoPoints.Add(mouseHit);
			// The preview is always built as a plain line, whatever drawingType is selected; the
			// drawArrow flag returned through out is not used.
			drawDemoLine = ObjectManager.drawingManager.GetLine(DrawingManager.DrawingType.line, demoPoints.ToArray(), out drawArrow);
		}
		
		// RECORD LINE
		if (statusRecordMode)
		{
			// A Unity object converts to false when it is null or destroyed, so no record line is
			// built without a live active player.
			if (activePlayer)
			{
				bool drawArrow = false;
				List<Vector3> demoPoints = new List<Vector3>();
				demoPoints.Add(activePlayer.transform.position);
				demoPoints.Add(mouseHit);
				// A two-point white line from the player's current world position to the cursor
				// hit point. It replaces any drawing preview built above in this frame.
				drawDemoLine = ObjectManager.drawingManager.GetLine(DrawingManager.DrawingType.line, demoPoints.ToArray(), out drawArrow, DrawingManager.DrawingColor.White);
			}
		}
		
		// Draw Line
		if (drawDemoLine != null) Vector.DrawLine3D(drawDemoLine);
		
		
	}
}
