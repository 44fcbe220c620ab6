/*
 * Draws an on-screen control overlay with Unity's immediate-mode GUI, reading and writing playback
 * state on ObjectManager.pitchManager and camera state on ObjectManager.cameraManager on every GUI
 * pass. OnGUI always draws the top bar (fullscreen toggle, timeline slider, time readout,
 * slow-motion and repeat toggles). Unless fullscreen mode is on, it also draws the bottom bar with
 * playback buttons and four camera-tool buttons. Those buttons set cameraControlState, and each
 * panel's close button clears it, so at most one floating panel is open at a time: move, rotate or
 * zoom the active PitchCamera, or switch camera type. On Android, Start first scales the
 * resolution toward a 480x320 baseline and reports the figures to the Java activity.
 */
using UnityEngine;
using System;

public class GuiPhone : MonoBehaviour {
	/// <summary>
	/// Used for the invisible 30x30 close button in the top-right corner of every camera panel.
	/// </summary>
	public GUIStyle styleButtonNone;

	/**
	**	The controlling states for the camera
	**/
	private enum cameraControlStates {
		/// <summary>
		/// none shows no camera panel; each other value makes BottomControls draw exactly one
		/// matching panel after the bottom bar.
		/// </summary>
		none = 0,
		move = 1,
		rotate = 2,
		zoom = 3,
		camera = 4
	}

	/**
	**	TOP BAR STYLES
	**/
	public Texture styleTopBg;
	public Texture styleTopDivider;
	public GUIStyle styleFullScreen;
	public GUIStyle styleFullScreenExit;
	public GUIStyle styleTimelineSlider;
	public GUIStyle styleTimelineSliderThumb;
	public Texture styleTimelineSliderGrayStart;
	public Texture styleTimelineSliderGrayMiddle;
	public Texture styleTimelineSliderGrayEnd;
	public Texture styleTimelineSliderBlueStart;
	public Texture styleTimelineSliderBlueMiddle;
	public Texture styleTimelineSliderBlueEnd;
	public GUIStyle styleTimelineTime;
	public GUIStyle styleTimelineRepeat;
	public GUIStyle styleTimelineRepeatOn;
	public GUIStyle styleTimelinePlaySlow;
	public GUIStyle styleTimelinePlaySlowOn;
	public Texture styleClose;

	/**
	**	BOTTOM BAR STYLES
	 **/
	public Texture styleBottomBg;
	public Texture styleBottomDivider;
	public GUIStyle styleBottomPlay;
	public GUIStyle styleBottomPause;
	public GUIStyle styleBottomStepBack;
	public GUIStyle styleBottomSkipBack;
	public GUIStyle styleBottomSkipFwd;
	public GUIStyle styleBottomStepFwd;
	public GUIStyle styleBottomMove;
	public GUIStyle styleBottomMoveOn;
	public GUIStyle styleBottomRotate;
	public GUIStyle styleBottomRotateOn;
	public GUIStyle styleBottomZoom;
	public GUIStyle styleBottomZoomOn;
	public GUIStyle styleBottomCamera;
	public GUIStyle styleBottomCameraOn;

	/**
	**	CAMERA ROTATE STYLES
	**/
	public Texture styleCameraRotateBg;
	public GUIStyle styleCameraRotateLeft;
	public GUIStyle styleCameraRotateRight;
	public GUIStyle styleCameraRotateUp;
	public GUIStyle styleCameraRotateDown;
	public GUIStyle styleCameraRotateCentre;

	/**
	**	CAMERA MOVE STYLES
	**/
	public Texture styleCameraMoveBg;
	public GUIStyle styleCameraMoveLeft;
	public GUIStyle styleCameraMoveRight;
	public GUIStyle styleCameraMoveUp;
	public GUIStyle styleCameraMoveDown;
	public GUIStyle styleCameraMoveCentre;

	/**
	**	CAMERA ZOOM STYLES
	**/
	public Texture styleCameraZoomBg;
	public GUIStyle styleCameraZoomIn;
	public GUIStyle styleCameraZoomOut;
	public GUIStyle styleCameraZoomSlider;
	public GUIStyle styleCameraZoomSliderThumb;

	/**
	**	CAMERA TYPE STYLES
	**/
	public Texture styleCameraTypeBg;
	public GUIStyle styleCameraFree;
	public GUIStyle styleCamera1;
	public GUIStyle styleCamera2;
	/// <summary>
	/// Drawn as plain textures in place of the button for the camera type that is already active,
	/// so that type cannot be selected again.
	/// </summary>
	public Texture styleCameraFreePressed;
	public Texture styleCamera1Pressed;
	public Texture styleCamera2Pressed;
	public GUIStyle styleCameraReset;

	/**
	**	Default/initial values
	 **/
	private bool fullScreenMode = false;
	/// <summary>
	/// Shared between BottomControls, which toggles it, and each panel method, which resets it to
	/// none from its close button.
	/// </summary>
	private cameraControlStates cameraControlState = cameraControlStates.none;

	public float pixelRatio = 1f;

	/**
	**	Setup our ratio
	 **/
	void Start() {
		fullScreenMode = false;

		// Only Android changes resolution; other platforms keep the native size and send no
		// report.
		if(Application.platform == RuntimePlatform.Android) {
			double w = Screen.width;
			double h = Screen.height;

			string info = "Actual Width: " + w + ", Actual Height: " + h + ", Optimum Width: " + ANDROID_OPTIMUM_WIDTH + ", Optimum Height: " + ANDROID_OPTIMUM_HEIGHT;

			// The screen is scaled down only when both dimensions exceed the baseline. Dividing by
			// the smaller ratio keeps the aspect ratio, and the other axis is clamped to at least
			// the baseline. Example: 1920x1080 gives sW 4 and sH 3.375, so scale is 3.375 and the
			// new size is 568x320 (1920/3.375 = 568.9, truncated).
			if (w > ANDROID_OPTIMUM_WIDTH && h > ANDROID_OPTIMUM_HEIGHT) {
				
				double sW = w/ANDROID_OPTIMUM_WIDTH;
				double sH = h/ANDROID_OPTIMUM_HEIGHT;
				double scale = Math.Min (sW, sH);

				info += ", Width multiplier: " + sW + ", Height multiplier: " + sH + ", Chosen scale multiplier: " + scale + ", new Width: " + (int)Math.Max (w / scale, ANDROID_OPTIMUM_WIDTH) + ", New height: " + (int)Math.Max(h / scale, ANDROID_OPTIMUM_HEIGHT);

				Screen.SetResolution( (int)Math.Max (w / scale, ANDROID_OPTIMUM_WIDTH), (int)Math.Max (h / scale, ANDROID_OPTIMUM_HEIGHT), true);
			}

			// The JNI thread must be attached before the Java calls below; the info string is
			// passed to the current activity's infoFromUnity method whether or not the resolution
			// was changed.
			AndroidJNI.AttachCurrentThread ();
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

			obj_Activity.Call("infoFromUnity", new object[]{info});
		}
	}

	/// <summary>
	/// Static initialisers, so these values are already set when Start reads them.
	/// </summary>
	private static int ANDROID_OPTIMUM_WIDTH = 480;
	private static int ANDROID_OPTIMUM_HEIGHT = 320;

	void Update () {
	}

	/// <summary>
	/// The top bar is drawn on every pass; fullscreen mode only hides the bottom bar and, through
	/// the narrow top group, clips the top bar down to its toggle.
	/// </summary>
	void OnGUI() {
		//Top controls
		TopControls();

		//Bottom controls
		if (!fullScreenMode) {
			BottomControls();
		}
	}

	/**
	**	Top Controls
	 **/
	private void TopControls() {
		int height = 33;
		// In fullscreen the outer group is only 40 wide, so the background, timeline and time
		// display drawn inside it are clipped away and only the exit-fullscreen button and divider
		// remain visible.
		int width = fullScreenMode ? 40 : Screen.width + 1;

		GUI.BeginGroup (new Rect (0, 0, width, DipUtil.Dip (height)));
			//background
			GUI.DrawTexture( new Rect (0, 0,Screen.width + 1,DipUtil.Dip (height)), styleTopBg);

			//fullscreen switch
			if (GUI.Button (DipUtil.CreateRect (11, 8, 18, 18), string.Empty, (fullScreenMode) ? styleFullScreenExit : styleFullScreen)) {
				fullScreenMode = !fullScreenMode;
			}

			//divider
			GUI.DrawTexture( DipUtil.CreateRect (40, 0, 2, height), styleTopDivider);


			// The timeline fills whatever width is left after the 55-unit left offset and the
			// 200-unit right-hand display, both scaled through DipUtil.Dip.
			int timelineWidth = Screen.width - DipUtil.Dip(265);
			float maxTime = ObjectManager.pitchManager.TimelineMaxLength();
			// Fraction of the timeline already played, from 0 at the start to 1 at the maximum
			// length; it drives both the blue fill and the padding below.
			float propTime = ObjectManager.pitchManager.timeLine / maxTime;

			//Action line
				styleTimelineSlider.padding.left = (int)Math.Round(-7f * (1 - propTime));
				styleTimelineSlider.padding.right = (int)Math.Round(-7f * propTime);
			GUI.BeginGroup(new Rect (DipUtil.Dip(55), DipUtil.Dip(-3), timelineWidth, DipUtil.Dip(37)));
				GUI.DrawTexture( DipUtil.CreateRect(0, 0, 4, 37), styleTimelineSliderGrayStart);
				GUI.DrawTexture( new Rect(DipUtil.Dip(4), 0, timelineWidth - DipUtil.Dip(8), DipUtil.Dip(37)), styleTimelineSliderGrayMiddle);
				GUI.DrawTexture( new Rect(timelineWidth - DipUtil.Dip(4), 0, DipUtil.Dip(4), DipUtil.Dip(37)), styleTimelineSliderGrayEnd);

				// The blue textures are drawn at full timeline width, but this group clips them to
				// the played fraction. Example: timelineWidth 400 and propTime 0.5 give 200 - 1.5
				// = 198.5.
				float blueWidth = (propTime) * timelineWidth - (propTime * 3);
				GUI.BeginGroup (new Rect (0, 0, blueWidth, DipUtil.Dip(37)));
					GUI.DrawTexture( DipUtil.CreateRect(0, 0, 4, 37), styleTimelineSliderBlueStart);
					GUI.DrawTexture( new Rect(DipUtil.Dip(4), 0, timelineWidth - DipUtil.Dip(8), DipUtil.Dip(37)), styleTimelineSliderBlueMiddle);
					GUI.DrawTexture( new Rect(timelineWidth - DipUtil.Dip(4), 0, DipUtil.Dip(4), DipUtil.Dip(37)), styleTimelineSliderBlueEnd);
				GUI.EndGroup ();

				// Dragging writes timeLineGoTo, a requested position in the range 0 to maxTime,
				// while the blue fill follows the current timeLine, so the two can differ until
				// the pitch manager catches up.
				ObjectManager.pitchManager.timeLineGoTo = GUI.HorizontalSlider(new Rect(0, DipUtil.Dip(2), timelineWidth, DipUtil.Dip(37)), ObjectManager.pitchManager.timeLineGoTo, 0.00f,maxTime, styleTimelineSlider, styleTimelineSliderThumb);
			GUI.EndGroup ();

			//Timeline display
		GUI.BeginGroup(new Rect (Screen.width - DipUtil.Dip(200), 0, DipUtil.Dip(200), DipUtil.Dip(height)));
			// Shows the slider's target time, not the current playback time. Only the Minutes and
			// Seconds components are used, so 75.6 s shows "01 : 15" and 3700 s shows "01 : 40"
			// because the hour is dropped.
			TimeSpan time = TimeSpan.FromSeconds (ObjectManager.pitchManager.timeLineGoTo);
			string timeText = string.Format ("{0:D2} : {1:D2}", time.Minutes, time.Seconds);
			GUI.Label( DipUtil.CreateRect(0, 9, 100, 100), timeText, styleTimelineTime);

			//Slow option
			GUI.DrawTexture(DipUtil.CreateRect(55, 0, 2, height), styleTopDivider);
			// Each toggle flips a flag directly on the pitch manager; the button style shows the
			// flag's current value.
			if (GUI.Button(DipUtil.CreateRect(67, 9, 18, 17), string.Empty, (ObjectManager.pitchManager.slowMotion) ? styleTimelinePlaySlowOn : styleTimelinePlaySlow)) {
				ObjectManager.pitchManager.slowMotion = !ObjectManager.pitchManager.slowMotion;
			}

			//Repeat option
			GUI.DrawTexture(DipUtil.CreateRect(95, 0, 2, height), styleTopDivider);

			if (GUI.Button (DipUtil.CreateRect (108, 8, 17, 18), string.Empty, (ObjectManager.pitchManager.repeatPlay) ? styleTimelineRepeatOn : styleTimelineRepeat)) {
				ObjectManager.pitchManager.repeatPlay = !ObjectManager.pitchManager.repeatPlay;
			}

			GUI.DrawTexture (DipUtil.CreateRect (135, 0, 2, height), styleTopDivider);
		GUI.EndGroup();

		GUI.EndGroup ();
	}

	/**
	**	Bottom Controls
	 **/
	private void BottomControls() {
		int height = 48;

		// Bottom bar sizes are raw pixels, not DipUtil-scaled, and the bar sits flush with the
		// screen bottom.
		GUI.BeginGroup( new Rect(0, Screen.height - height, Screen.width + 1, height));
			//background
			GUI.DrawTexture( new Rect(0, 0, Screen.width + 1, height), styleBottomBg);

			//Playback controls
		GUI.BeginGroup( new Rect(6, 4, 250, 43));
			// The five playback buttons sit side by side, each moving buttonX on by 44.
			int buttonWidth = 44;
			int buttonX = 0;

			if (GUI.Button (new Rect(buttonX, 0, buttonWidth, 43), string.Empty, styleBottomSkipBack)) {
				ObjectManager.pitchManager.ReturnToInitial ();
			}
			buttonX += buttonWidth;

			if (GUI.Button (new Rect(buttonX, 0, buttonWidth, 43), string.Empty, styleBottomStepBack)) {
				ObjectManager.pitchManager.StepBack ();
			}
			buttonX += buttonWidth;

			// The pause style shows whenever playing is true, even while paused. A tap resumes if
			// paused, pauses if playing, and otherwise starts playback with PlayActions(false,
			// true).
			if (GUI.Button (new Rect(buttonX, 0, buttonWidth, 43), string.Empty, (ObjectManager.pitchManager.playing) ? styleBottomPause : styleBottomPlay)) {
				if (ObjectManager.pitchManager.playing) {
					if (ObjectManager.pitchManager.paused) {
						ObjectManager.pitchManager.ResumeState();
					} else {
						ObjectManager.pitchManager.PauseState();
					}
				} else {
					ObjectManager.pitchManager.PlayActions(false, true);
				}
			}
			buttonX += buttonWidth;

			if (GUI.Button (new Rect(buttonX, 0, buttonWidth, 43), string.Empty, styleBottomStepFwd)) {
				// Snaps the current time to the nearest quarter second and sets the stop point 0.2
				// s past it before playing with PlayActions(false, false). Example: timeLine 1.3
				// gives round(5.2)/4 = 1.25, so pauseAt is 1.45.
				ObjectManager.pitchManager.pauseAt = (Mathf.Round (ObjectManager.pitchManager.timeLine * 4f)) / 4f + 0.2f;
				ObjectManager.pitchManager.PlayActions (false, false);
			}
			buttonX += buttonWidth;

			if (GUI.Button (new Rect(buttonX, 0, buttonWidth, 43), string.Empty, styleBottomSkipFwd)) {
				ObjectManager.pitchManager.FastforwardToAction ();
			}

		GUI.EndGroup();

			//Camera control options
			CameraManager.CameraType activeCamera = ObjectManager.cameraManager.GetActiveType ();
		// The four camera-tool buttons sit 50 apart in a 200-wide group at the right edge, each
		// preceded by a divider.
		GUI.BeginGroup( new Rect (Screen.width - 200, 0, 200, height));
			int baseOffset = 50;
			int vOffset = 0;
			int offset = 3;
			int offsetv = 1;

			//Divider
			GUI.DrawTexture( new Rect(vOffset, 0, 2, height), styleBottomDivider);

			//This will affect fixed camera
			if (activeCamera != CameraManager.CameraType.Main) {
				// While a fixed camera (anything but Main) is active, the tool button is drawn
				// with alpha 0.3. The click is still consumed, but the && check stops it changing
				// state.
				GUI.color = new Color(255, 255, 255, 0.3f);
			}

			//Camera Move Controls
			if ( GUI.Button( new Rect(offset, offsetv, 48, 48), string.Empty, (cameraControlState == cameraControlStates.move) ? styleBottomMoveOn : styleBottomMove) && activeCamera == CameraManager.CameraType.Main) {
				// Tapping the open tool again closes it; tapping a different tool replaces it, so
				// only one panel is ever open.
				if (cameraControlState == cameraControlStates.move) {
					cameraControlState = cameraControlStates.none;
				} else {
					cameraControlState = cameraControlStates.move;
				}
			}
			// GUI.color is global, so it is reset after each dimmed button to keep later controls
			// at full opacity.
			GUI.color = Color.white;
			vOffset += baseOffset;
			offset += baseOffset;

			//divider
			GUI.DrawTexture( new Rect(vOffset, 0, 2, height), styleBottomDivider);

			//This will affect fixed camera
			if (activeCamera != CameraManager.CameraType.Main) {
				GUI.color = new Color(255, 255, 255, 0.3f);
			}

			//Camera Rotate Controls
			if (GUI.Button (new Rect(offset, offsetv, 48, 48), string.Empty, (cameraControlState == cameraControlStates.rotate) ? styleBottomRotateOn : styleBottomRotate) && activeCamera == CameraManager.CameraType.Main) {
				if (cameraControlState == cameraControlStates.rotate) {
					cameraControlState = cameraControlStates.none;
				} else {
					cameraControlState = cameraControlStates.rotate;
				}
			}
			GUI.color = Color.white;
			vOffset += baseOffset;
			offset += baseOffset;


			//divider
			GUI.DrawTexture( new Rect(vOffset, 0, 2, height), styleBottomDivider);

			//This will affect fixed camera
			if (activeCamera != CameraManager.CameraType.Main) {
				GUI.color = new Color(255, 255, 255, 0.3f);
			}

			//Camera Zoom Controls
			if (GUI.Button (new Rect(offset, offsetv, 48, 48), string.Empty, (cameraControlState == cameraControlStates.zoom) ? styleBottomZoomOn : styleBottomZoom) && activeCamera == CameraManager.CameraType.Main) {
				if (cameraControlState == cameraControlStates.zoom) {
					cameraControlState = cameraControlStates.none;
				} else {
					cameraControlState = cameraControlStates.zoom;
				}
			}
			GUI.color = Color.white;
			vOffset += baseOffset;
			offset += baseOffset;


			//divider
			GUI.DrawTexture( new Rect(vOffset, 0, 2, height), styleBottomDivider);

			//Camera Type controls
			if (GUI.Button (new Rect(offset, offsetv, 48, 48), string.Empty, (cameraControlState == cameraControlStates.camera) ? styleBottomCameraOn : styleBottomCamera)) {
				if (cameraControlState == cameraControlStates.camera) {
					cameraControlState = cameraControlStates.none;
				} else {
					cameraControlState = cameraControlStates.camera;
				}
			}

		GUI.EndGroup();

		GUI.EndGroup ();


		//Show camera controls if selected
		if (cameraControlState == cameraControlStates.move) {
			CameraMoveControls();
		} else if (cameraControlState == cameraControlStates.rotate) {
			CameraRotateControls();
		} else if (cameraControlState == cameraControlStates.zoom) {
			CameraZoomControls();
		} else if (cameraControlState == cameraControlStates.camera) {
			CameraSelectControls(activeCamera);
		}
	}

	/**
	**	Camera Move Controls
	**/
	private void CameraMoveControls() {
		// Each panel looks up the PitchCamera on the active camera every pass, so it always acts
		// on the camera currently selected.
		PitchCamera pitchCamera = ObjectManager.cameraManager.GetActiveCamera ().GetComponent<PitchCamera> ();
		int backgroundWidth = 140;
		int backgroundHeight = 178;
		GUI.BeginGroup (new Rect (Screen.width - 243, Screen.height - 230, backgroundWidth, backgroundHeight));
			GUI.DrawTexture( new Rect(0, 0, backgroundWidth, backgroundHeight), styleCameraMoveBg);

			//Close panel
			if ( GUI.Button( new Rect(backgroundWidth - 30, 0, 30, 30), string.Empty, styleButtonNone) ) {
				cameraControlState = cameraControlStates.none;
			}

			//Move buttons
			int groupWidth = 125;
			int groupHeight = 125;
			GUI.BeginGroup (new Rect(10, 37, groupWidth, groupWidth));

			// A RepeatButton reports true while held, so panning continues for as long as a
			// direction is pressed. Buttons are centred with integer division: (125 - 47) / 2 =
			// 39.
			if (GUI.RepeatButton (new Rect(0, (groupHeight - 47)/ 2, 55, 47), string.Empty, styleCameraMoveLeft)) {
				pitchCamera.Pan(1, 0);
			}

			if (GUI.RepeatButton (new Rect(groupWidth - 55, (groupHeight - 47)/ 2, 55, 47), string.Empty, styleCameraMoveRight)) {
				pitchCamera.Pan(-1, 0);
			}

			if (GUI.RepeatButton (new Rect((groupWidth - 47)/2, 0, 47, 55), string.Empty, styleCameraMoveUp)) {
				pitchCamera.Pan(0, -1);
			}

			if (GUI.RepeatButton (new Rect((groupWidth - 47)/2, groupHeight - 55, 47, 55), string.Empty, styleCameraMoveDown)) {
				pitchCamera.Pan(0, 1);
			}
			GUI.EndGroup ();
		GUI.EndGroup ();
	}

	/**
	**	Camera Rotate Controls
	**/
	private void CameraRotateControls() {
		PitchCamera pitchCamera = ObjectManager.cameraManager.GetActiveCamera ().GetComponent<PitchCamera> ();
		int backgroundWidth = 140;
		int backgroundHeight = 178;
		// Sits 50 to the right of the move panel, matching the 50-pixel spacing of the tool
		// buttons below.
		GUI.BeginGroup (new Rect (Screen.width - 193, Screen.height - 230, backgroundWidth, backgroundHeight));
			GUI.DrawTexture( new Rect(0, 0, backgroundWidth, backgroundHeight), styleCameraRotateBg);

			//Close rotator
			if ( GUI.Button( new Rect(backgroundWidth - 30, 0, 30, 30), string.Empty, styleButtonNone) ) {
				cameraControlState = cameraControlStates.none;
			}

			//Rotation buttons
			int groupWidth = 125;
			int groupHeight = 125;
			GUI.BeginGroup (new Rect(10, 37, groupWidth, groupHeight));
			// Rotation buttons are 72 long and centred at (125 - 72) / 2 = 26; left and down send
			// negative steps, right and up positive ones.
			if ( GUI.RepeatButton( new Rect(0, (groupHeight - 72) / 2, 38, 72), string.Empty, styleCameraRotateLeft)) {
				pitchCamera.Rotate(-1, 0);
			}
			
			if ( GUI.RepeatButton( new Rect(groupWidth - 38, (groupHeight - 72) / 2, 38, 72), string.Empty, styleCameraRotateRight)) {
				pitchCamera.Rotate(1, 0);
			}
			
			if ( GUI.RepeatButton( new Rect((groupWidth - 72) / 2, 0, 72, 38), string.Empty, styleCameraRotateUp)) {
				pitchCamera.Rotate(0, 1);
			}
			
			if ( GUI.RepeatButton( new Rect((groupWidth - 72) / 2, groupHeight - 38, 72, 38), string.Empty, styleCameraRotateDown)) {
				pitchCamera.Rotate(0, -1);
			}
			GUI.EndGroup ();
		GUI.EndGroup ();
	}

	/**
	**	Camera Zoom Controls
	 **/
	private void CameraZoomControls() {
		PitchCamera pitchCamera = ObjectManager.cameraManager.GetActiveCamera ().GetComponent<PitchCamera> ();
		//Define width/height of whole controls
		int backgroundWidth = 306;
		int backgroundHeight = 100;

		//Group all controls together
		GUI.BeginGroup (new Rect(Screen.width - 313, Screen.height - 152, backgroundWidth, backgroundHeight));
			GUI.DrawTexture( new Rect(0, 0, backgroundWidth, backgroundHeight), styleCameraZoomBg);

			//Close panel
			if ( GUI.Button( new Rect(backgroundWidth - 30, 0, 30, 30), string.Empty, styleButtonNone) ) {
				cameraControlState = cameraControlStates.none;
			}

			//Define widht and height of the inner controls of zoom
			int groupWidth = 300;
			int groupHeight = 50;

			//Define zoom in / out buttons and slider
			GUI.BeginGroup (new Rect(0, 40, groupWidth, groupHeight));

			//Zoom out button
			if (GUI.RepeatButton(new Rect(10, 0, 40, 41), string.Empty, styleCameraZoomOut))
			{
				// The zoom-out button on the left sends +1 and the zoom-in button on the right
				// sends -1.
				pitchCamera.Zoom(1);
			}

			int zoomHeight = 39;
			int zoomWidth = 199;

			//Horiztonal slider
			pitchCamera.zoom = GUI.HorizontalSlider(new Rect (41 + 11, 0, zoomWidth, zoomHeight), pitchCamera.zoom, pitchCamera.zoomMax, pitchCamera.zoomMin, styleCameraZoomSlider, styleCameraZoomSliderThumb);

			//Zoom in button
			if (GUI.RepeatButton(new Rect(groupWidth - 41, 0, 40, 41), string.Empty, styleCameraZoomIn))
			{
				pitchCamera.Zoom(-1);
			}
			GUI.EndGroup ();
		GUI.EndGroup ();
	}

	/**
	**	Camera Select Controls
	 **/
	private void CameraSelectControls(CameraManager.CameraType activeCamera) {
		// activeCamera is read once in BottomControls, so a SetCamera call here only shows in the
		// panel on the next GUI pass.
		PitchCamera pitchCamera = ObjectManager.cameraManager.GetActiveCamera ().GetComponent<PitchCamera> ();

		int backgroundWidth = 186;
		int backgroundHeight = 198;

		GUI.BeginGroup (new Rect (Screen.width - 190, Screen.height - 250, backgroundWidth, backgroundHeight));
		//Group all controls together
			GUI.DrawTexture( new Rect(0, 0, backgroundWidth, backgroundHeight), styleCameraTypeBg);

			//Close panel
			if ( GUI.Button( new Rect(backgroundWidth - 30, 0, 30, 30), string.Empty, styleButtonNone) ) {
				cameraControlState = cameraControlStates.none;
			}

			GUI.BeginGroup (new Rect (17, 65, 183, 200));

			if (activeCamera != CameraManager.CameraType.Main) {
				if (GUI.Button (new Rect (0, 0, 51, 50), string.Empty, styleCameraFree)) {
					ObjectManager.cameraManager.SetCamera (CameraManager.CameraType.Main);
				}
			} else {
				GUI.DrawTexture( new Rect (0, 0, 51, 50), styleCameraFreePressed);
			}

			if (activeCamera != CameraManager.CameraType.Isometric) {
				if (GUI.Button (new Rect (51, 0, 51, 50), string.Empty, styleCamera1)) {
					ObjectManager.cameraManager.SetCamera (CameraManager.CameraType.Isometric);
				}
			} else {
				GUI.DrawTexture( new Rect (51, 0, 51, 50), styleCamera1Pressed);
			}

			if (activeCamera != CameraManager.CameraType.TopDown) {
				if (GUI.Button (new Rect (102, 0, 56, 50), string.Empty, styleCamera2)) {
					ObjectManager.cameraManager.SetCamera (CameraManager.CameraType.TopDown);
				}
			} else {
				GUI.DrawTexture( new Rect (102, 0, 56, 50), styleCamera2Pressed);
			}

			// Reset always selects the Isometric camera, whichever type is active.
			if (GUI.Button (new Rect(0, 73, 159, 40), string.Empty, styleCameraReset)) {
				ObjectManager.cameraManager.SetCamera (CameraManager.CameraType.Isometric);
			}
		GUI.EndGroup ();
		GUI.EndGroup ();
	}
}
