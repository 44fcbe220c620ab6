/*
 * Switches between the main, isometric and top-down cameras and remembers which one is active.
 * Whenever it switches, it also points the Vector library at the matching 2D camera and keeps
 * top-down as its 3D camera. Each frame it sets the pitch manager's object scale from the active
 * camera type. LoadCamera can place the main camera before switching to it. The ball camera is
 * held here but no method uses it.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{

    public enum CameraType
    {
        Isometric,
        Main,
        TopDown
    }

    public Camera main;
    public Camera isometric;
    public Camera topDown;
    public Camera ball;
    /// <summary>
    /// Start sets this to Isometric, which matches the isometric camera it hands to Vector.
    /// </summary>
    private CameraType active;
    // Use this for initialization
    void Start()
    {
        active = CameraType.Isometric;
        Vector.SetCamera(isometric);
        Vector.SetCamera3D(topDown);
    }

    // Update is called once per frame
    void Update()
    {
        var yAxis = GetActiveCamera().transform.position.y;

        // The main camera uses an object scale of 1, and isometric and top-down use 2.
        ObjectManager.pitchManager.objectScale = ((active==CameraType.Main)) ? 1 : 2;
    }

    /// <summary>
    /// Enables exactly one of the three cameras and disables the other two. Only the Main case
    /// calls CameraMain.Init. An unlisted value is handled like Main, but it is still stored in
    /// active.
    /// </summary>
    public void SetCamera(CameraType cameraType)
    {
        switch (cameraType)
        {
            case CameraType.Main:
                main.camera.enabled = true;
                isometric.camera.enabled = false;
                topDown.camera.enabled = false;
                main.camera.GetComponent<CameraMain>().Init();
                Vector.SetCamera(main);
                Vector.SetCamera3D(topDown);
                break;
            case CameraType.Isometric:
                main.camera.enabled = false;
                isometric.camera.enabled = true;
                topDown.camera.enabled = false;
                Vector.SetCamera(isometric);
                Vector.SetCamera3D(topDown);
                break;
            case CameraType.TopDown:
                main.camera.enabled = false;
                isometric.camera.enabled = false;
                topDown.camera.enabled = true;
                Vector.SetCamera(topDown);
                Vector.SetCamera3D(topDown);
                break;
            default:
                main.camera.enabled = true;
                isometric.camera.enabled = false;
                topDown.camera.enabled = false;
                Vector.SetCamera(main);
                Vector.SetCamera3D(topDown);
                break;
        }
        active = cameraType;
    }

    public Camera GetActiveCamera()
    {
        switch (active)
        {
            case CameraType.Main:
                return main;
            case CameraType.Isometric:
                return isometric;
            case CameraType.TopDown:
                return topDown;
            // An unknown stored type is reset to Main here, so later calls stay consistent.
            default:
                active = CameraType.Main;
                return main;
        }
    }

    public CameraType GetActiveType()
    {
        return active;
    }

    public void LoadCamera(CameraType type, Vector3 position, Quaternion rotation)
    {
        // Only the main camera takes the given pose, and the other types ignore position and
        // rotation. The pose is set before SetCamera, so Init runs once the camera is already
        // moved.
        if (type == CameraType.Main)
        {
            main.transform.rotation = rotation;
            main.transform.position = position;
        }
        SetCamera(type);
    }
}
