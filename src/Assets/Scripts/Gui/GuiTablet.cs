/*
 * Draws a playback bar along the bottom of the screen and a collapsible camera panel at the right
 * edge, using Unity's immediate-mode GUI. OnGUI rebuilds both every pass, the bar first. Buttons
 * call methods on ObjectManager.pitchManager, ObjectManager.cameraManager and the active camera's
 * PitchCamera directly. The timeline and zoom sliders write their values straight back into those
 * objects on every pass. The only state this component keeps is cameraControlsHeight, which
 * records whether the camera panel is expanded or collapsed.
 */
using UnityEngine;
using System;

public class GuiTablet : MonoBehaviour
{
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
    /// <summary>
    /// Zero means not yet set: the first CameraControls pass sets it to the full height of 580. The
    /// hide/expand button then switches it between 580 and 50.
    /// </summary>
    private float cameraControlsHeight = 0;

    public GUIStyle styleCameraReset;

    // playback
    public Texture styleTimelineBg;

    public GUIStyle styleTimelinePlay;
    public GUIStyle styleTimelinePause;
    public GUIStyle styleTimelineSkipBack;
    public GUIStyle styleTimelineStepBack;
    public GUIStyle styleTimelineSkipFwd;
    public GUIStyle styleTimelineStepFwd;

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
    
	void Start () {

    }
	
	void Update () {
    }

    /// <summary>
    /// OnGUI can run more than once per frame, once for each GUI event, so every control here is
    /// declared again on each call rather than stored.
    /// </summary>
    void OnGUI() {
        PlaybackControls();
        CameraControls();
    }

    void PlaybackControls() {
        // The bar is a fixed 1024 wide whatever the screen width. Subtracting its 60-pixel height
        // from Screen.height pins it to the bottom edge.
        int windowWidth = 1024;
        int windowHeight = 60;

        int x = 0;
        int y = (Screen.height - windowHeight);

        Rect windowRect = new Rect(x, y, windowWidth, windowHeight);
        GUI.BeginGroup(windowRect);
        {
            GUI.DrawTexture(new Rect(0, 0, windowWidth, windowHeight), styleTimelineBg);

            // Each later button advances controlX by 50 inside its own Rect, so the five transport
            // buttons sit at x 10, 60, 110, 160 and 210.
            int controlX = 10;
            // skip back
            if (GUI.Button(new Rect(controlX, 8, 50, 50), "", styleTimelineSkipBack)) {
                ObjectManager.pitchManager.ReturnToInitial();
            }

            // step back
            if (GUI.Button(new Rect(controlX += 50, 8, 50, 50), "", styleTimelineStepBack)) {
                ObjectManager.pitchManager.StepBack();
            }

            // play
            if (GUI.Button(new Rect(controlX += 50, 8, 50, 50), "", 
                ObjectManager.pitchManager.playing ? styleTimelinePause : styleTimelinePlay)) {

                // The button shows the pause style while playing. A click then toggles between
                // paused and resumed; when not playing, it starts playback with PlayActions(false,
                // true).
                if (ObjectManager.pitchManager.playing) {
                    if (ObjectManager.pitchManager.paused) {
                        ObjectManager.pitchManager.ResumeState();
                    }
                    else {
                        ObjectManager.pitchManager.PauseState();
                    }
                }
                else {
                    ObjectManager.pitchManager.PlayActions(false, true);
                }
            }

            // step fwd
            if (GUI.Button(new Rect(controlX += 50, 8, 50, 50), "", styleTimelineStepFwd)) {
                // Snaps the current time to the nearest quarter second, then adds 0.2. For
                // example, a timeLine of 1.1 gives 4.4, which rounds to 4, then 1.0, so pauseAt is
                // 1.2. This is set before PlayActions is called with both flags false.
                ObjectManager.pitchManager.pauseAt = Mathf.Round(ObjectManager.pitchManager.timeLine * 4) / 4 + 0.2f;
                ObjectManager.pitchManager.PlayActions(false, false);
            }
            // skip fwd
            if (GUI.Button(new Rect(controlX += 50, 8, 50, 50), "", styleTimelineSkipFwd)) {
                ObjectManager.pitchManager.FastforwardToAction();
            }

            int sliderWidth = 545;
            // sliderValue is the playhead position as a fraction of the full timeline.
            float max = ObjectManager.pitchManager.TimelineMaxLength();
            float sliderValue = ObjectManager.pitchManager.timeLine / max;
            // These lines change the shared slider style on every pass, so the padding tracks the
            // playhead. Left padding runs from -6 at the start to 0 at the end, and right padding
            // from 0 to -7. At 0.5, left is round(-3) = -3 and right is round(-3.5) = -4, because
            // Math.Round rounds halves to even.
            styleTimelineSlider.padding.left = (int)Math.Round((-6) * (1 - sliderValue));
            styleTimelineSlider.padding.right = (int)Math.Round((-7) * (sliderValue));
            GUI.BeginGroup(new Rect(275, 7, sliderWidth, 46));
            {
                // The gray track is drawn 50 pixels wider than the enclosing 545-wide group, which
                // clips it to the group's width.
                GUI.DrawTexture(new Rect(0, 21, sliderWidth + 50, 4), styleTimelineSliderGray);

                // Works out to sliderValue * 542. For example, at 0.5 the blue fill is 271 pixels
                // wide. The inner group clips the full-width blue texture to that width.
                float blueWidth = sliderValue * sliderWidth - (sliderValue * 3);
                GUI.BeginGroup(new Rect(0, 21, blueWidth, 4));
                {
                    GUI.DrawTexture(new Rect(0, 0, sliderWidth, 4), styleTimelineSliderBlue);
                }
                GUI.EndGroup();

                // The thumb reads and writes timeLineGoTo, while the blue fill above follows
                // timeLine, so the two can differ.
                ObjectManager.pitchManager.timeLineGoTo = GUI.HorizontalSlider(new Rect(0, 8, sliderWidth, 46),
                    ObjectManager.pitchManager.timeLineGoTo, 0, max, styleTimelineSlider, styleTimelineSliderThumb);
            }
            GUI.EndGroup();

            // Only the Minutes and Seconds parts are shown: 75.4 seconds reads 1:15, and hours are
            // dropped, so 3675 seconds also reads 1:15.
            TimeSpan currentTime = TimeSpan.FromSeconds(ObjectManager.pitchManager.timeLineGoTo);
            string time = string.Format("{0}:{1:D2}", currentTime.Minutes, currentTime.Seconds);
            GUI.Label(new Rect(windowWidth - 180, 20, 100, 100), time, styleTimelineTime);

            // playback speed
            if (GUI.Button(new Rect(windowWidth - 106, (windowHeight - 23) / 2, 27, 23), "",
                ObjectManager.pitchManager.slowMotion ? styleTimelinePlaySlowOn : styleTimelinePlaySlow)) {
                // Both toggles only flip a flag on pitchManager. Their vertical offset (60 - 23) /
                // 2 is 18 with integer division.
                ObjectManager.pitchManager.slowMotion = !ObjectManager.pitchManager.slowMotion;
            }
            // repeat
            if (GUI.Button(new Rect(windowWidth - 48, (windowHeight - 23) / 2, 22, 23), "",
                ObjectManager.pitchManager.repeatPlay ? styleTimelineRepeatOn : styleTimelineRepeat)) {
                ObjectManager.pitchManager.repeatPlay = !ObjectManager.pitchManager.repeatPlay;
            }

        }
        GUI.EndGroup();

        // The arrow keys pause playback and then nudge timeLineGoTo by a quarter second. Going
        // left clamps at zero, so 0.2 becomes 0 rather than -0.05. Going right has no upper clamp
        // here.
        if (Input.GetKeyUp(KeyCode.LeftArrow)) {
            ObjectManager.pitchManager.PauseState();
            ObjectManager.pitchManager.timeLineGoTo =
                ObjectManager.pitchManager.timeLineGoTo > 0.25f ?
                ObjectManager.pitchManager.timeLineGoTo - 0.25f : 0;
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow)) {
            ObjectManager.pitchManager.PauseState();
            ObjectManager.pitchManager.timeLineGoTo += 0.25f;
        }
    }

    void CameraControls() {
        // The PitchCamera is fetched from whichever camera is currently active on every pass, so
        // the pan, rotate and zoom controls always act on the current view.
        PitchCamera pitchCamera = ObjectManager.cameraManager.GetActiveCamera().GetComponent<PitchCamera>();

        int windowWidth = 237;
        int windowHeight = 580;

        int collapsedWindowHeight = 50;

        // The panel hugs the right screen edge, 80 pixels from the top.
        int x = Screen.width - windowWidth;
        int y = 80;

        if (cameraControlsHeight == 0) {
            cameraControlsHeight = windowHeight;
        }

        // The group's height is cameraControlsHeight. When collapsed to 50, the group clips away
        // everything below the top strip, including the full-height background.
        Rect windowRect = new Rect(x, y, windowWidth, cameraControlsHeight);
        GUI.BeginGroup(windowRect);
        {
            GUI.DrawTexture(new Rect(0, 0, windowWidth, windowHeight), styleCameraControlsBg);

            // The style and the toggle both compare the current height against the full
            // windowHeight, so only the 580 value counts as expanded.
            if (GUI.Button(new Rect(windowWidth - 50, 10, 29, 29), "",
                cameraControlsHeight == windowHeight ? styleCameraHide : styleCameraExpand)) {
                if (cameraControlsHeight == windowHeight) {
                    cameraControlsHeight = collapsedWindowHeight;
                }
                else {
                    cameraControlsHeight = windowHeight;
                }
            }

            // move
            int moveGroupWidth = 125;
            int moveGroupHeight = 125;
            // The four arrows sit on the edges of a 125 square and are centred on the other axis:
            // (125 - 47) / 2 = 39. RepeatButton reports true on every pass while held, so panning
            // continues while the button stays pressed.
            GUI.BeginGroup(new Rect(19, 90, moveGroupWidth, moveGroupHeight));
            {
                if (GUI.RepeatButton(new Rect(0, (moveGroupHeight - 47) / 2, 55, 47), "", styleCameraMoveLeft)) {
                    pitchCamera.Pan(1, 0);
                }
                if (GUI.RepeatButton(new Rect(moveGroupWidth - 55, (moveGroupHeight - 47) / 2, 55, 47), "", styleCameraMoveRight)) {
                    pitchCamera.Pan(-1, 0);
                }
                if (GUI.RepeatButton(new Rect((moveGroupWidth - 47) / 2, 0, 47, 55), "", styleCameraMoveUp)) {
                    pitchCamera.Pan(0, -1);
                }
                if (GUI.RepeatButton(new Rect((moveGroupWidth - 47) / 2, moveGroupHeight - 55, 47, 55), "", styleCameraMoveDown)) {
                    pitchCamera.Pan(0, 1);
                }
            }
            GUI.EndGroup();

            // rotate
            int rotateGroupWidth = 125;
            int rotateGroupHeight = 125;
            GUI.BeginGroup(new Rect(17, 250, rotateGroupWidth, rotateGroupHeight));
            {
                // Some of these positions use the move group's sizes. Both groups are 125 square,
                // so the centring offset is (125 - 72) / 2 = 26 either way.
                if (GUI.RepeatButton(new Rect(0, (moveGroupHeight - 72) / 2, 38, 72), "", styleCameraRotateLeft)) {
                    pitchCamera.Rotate(-1, 0);
                }
                if (GUI.RepeatButton(new Rect(moveGroupWidth - 38, (moveGroupHeight - 72) / 2, 38, 72), "", styleCameraRotateRight)) {
                    pitchCamera.Rotate(1, 0);
                }
                if (GUI.RepeatButton(new Rect((rotateGroupWidth - 72) / 2, 0, 72, 38), "", styleCameraRotateUp)) {
                    pitchCamera.Rotate(0, 1);
                }
                if (GUI.RepeatButton(new Rect((rotateGroupWidth - 72) / 2, moveGroupHeight - 38, 72, 38), "", styleCameraRotateDown)) {
                    pitchCamera.Rotate(0, -1);
                }
            }
            GUI.EndGroup();

            // zoom
            int zoomGroupWidth = 40;
            int zoomGroupHeight = 286;
            GUI.BeginGroup(new Rect(windowWidth - 66, 90, zoomGroupWidth, zoomGroupHeight));
            {
                if (GUI.RepeatButton(new Rect(0, 0, 40, 41), "", styleCameraZoomIn)) {
                    // Zoom in passes -1 and zoom out passes 1. Between them, the vertical slider
                    // is bound to pitchCamera.zoom over zoomMin to zoomMax and centred at (1, 43)
                    // within the 40 by 286 group.
                    pitchCamera.Zoom(-1);
                }

                pitchCamera.zoom = GUI.VerticalSlider(new Rect((zoomGroupWidth - 37) / 2, (zoomGroupHeight - 199) / 2, 37, 199), 
                    pitchCamera.zoom, pitchCamera.zoomMin, pitchCamera.zoomMax,
                    styleCameraZoomSlider, styleCameraZoomSliderThumb);

				if (GUI.RepeatButton(new Rect(0, zoomGroupHeight - 41, 40, 41), "", styleCameraZoomOut)) {
                    pitchCamera.Zoom(1);
                }
            }
            GUI.EndGroup();

			// camera angles
			GUI.BeginGroup(new Rect((windowWidth - 183) / 2, windowHeight - 148, 183, 61));
            {

                // The active camera type is drawn as a pressed texture instead of a button, so it
                // cannot be clicked again. The other two buttons switch to their type via
                // SetCamera. The group sits at x (237 - 183) / 2 = 27 and y 580 - 148 = 432.
                CameraManager.CameraType cameraType = ObjectManager.cameraManager.GetActiveType();
				if (cameraType != CameraManager.CameraType.Main) {
					if (GUI.Button(new Rect(0, 0, 61, 50), "", styleCameraFree)) {
                        ObjectManager.cameraManager.SetCamera(CameraManager.CameraType.Main);
					}
				}
				else {
					GUI.DrawTexture(new Rect(0, 0, 61, 50), styleCameraFreePressed);
				}

				if (cameraType != CameraManager.CameraType.Isometric) {
					if (GUI.Button(new Rect(61, 0, 61, 50), "", styleCamera1)) {
                        ObjectManager.cameraManager.SetCamera(CameraManager.CameraType.Isometric);
					}
				}
				else {
					GUI.DrawTexture(new Rect(61, 0, 61, 50), styleCamera1Pressed);
				}

				if (cameraType != CameraManager.CameraType.TopDown) {
					if (GUI.Button(new Rect(122, 0, 61, 50), "", styleCamera2)) {
                        ObjectManager.cameraManager.SetCamera(CameraManager.CameraType.TopDown);
					}
				}
				else {
					GUI.DrawTexture(new Rect(122, 0, 61, 50), styleCamera2Pressed);
				}
			}
			GUI.EndGroup();

            // reset
			if (GUI.Button(new Rect((windowWidth - 189) / 2, windowHeight - 65, 189, 50), "", styleCameraReset)) {
                // Reset selects the Isometric camera, the same call the second angle button makes.
                ObjectManager.cameraManager.SetCamera(CameraManager.CameraType.Isometric);
			}
		}
        GUI.EndGroup();
    }
}
