using UnityEngine;

// Static access to the managers of the loaded scene; each is looked up when first asked for (and again after a scene change)
public static class ObjectManager
{
	static PitchManager _pitchManager;
	static DrawingManager _drawingManager;
	static ForceTester _forceTester;
	static CameraManager _cameraManager;
	static StripManager _stripManager;
	static GuiMain _guiMain;

	public static PitchManager pitchManager {
		get {
			if (_pitchManager == null) _pitchManager = Object.FindObjectOfType(typeof(PitchManager)) as PitchManager;
			return _pitchManager;
		}
	}

	public static DrawingManager drawingManager {
		get {
			if (_drawingManager == null) _drawingManager = Object.FindObjectOfType(typeof(DrawingManager)) as DrawingManager;
			return _drawingManager;
		}
	}

	public static ForceTester forceTester {
		get {
			if (_forceTester == null) _forceTester = Object.FindObjectOfType(typeof(ForceTester)) as ForceTester;
			return _forceTester;
		}
	}

	public static CameraManager cameraManager {
		get {
			if (_cameraManager == null) _cameraManager = Object.FindObjectOfType(typeof(CameraManager)) as CameraManager;
			return _cameraManager;
		}
	}

	public static StripManager stripManager {
		get {
			if (_stripManager == null) _stripManager = Object.FindObjectOfType(typeof(StripManager)) as StripManager;
			return _stripManager;
		}
	}

	public static GuiMain guiMain {
		get {
			if (_guiMain == null) _guiMain = Object.FindObjectOfType(typeof(GuiMain)) as GuiMain;
			return _guiMain;
		}
	}
}
