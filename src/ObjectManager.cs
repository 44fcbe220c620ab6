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

	public static PitchManager pitchManager { get { return Find(ref _pitchManager); } }

	public static DrawingManager drawingManager { get { return Find(ref _drawingManager); } }

	public static ForceTester forceTester { get { return Find(ref _forceTester); } }

	public static CameraManager cameraManager { get { return Find(ref _cameraManager); } }

	public static StripManager stripManager { get { return Find(ref _stripManager); } }

	public static GuiMain guiMain { get { return Find(ref _guiMain); } }

	static T Find<T>(ref T manager) where T : Object
	{
		if (manager == null) manager = Object.FindObjectOfType(typeof(T)) as T;
		return manager;
	}
}
