using UnityEngine;

// The free camera: moves over the pitch, turns and zooms within limits; the resets go back to where it started
public class CameraMain : PitchCamera
{
	public float panSpeed = 20.0f;
	public float rotateSpeed = 60.0f;
	public float zoomSpeed = 30.0f;
	public float panLimitX = 50.0f;
	public float panLimitZ = 70.0f;
	public float tiltMin = 10.0f;
	public float tiltMax = 89.0f;

	private bool homeSet;
	private Vector3 homePosition;
	private Quaternion homeRotation;
	private float homeZoom;
	private float yaw;
	private float tilt;

	void Start()
	{
		Init();
	}

	// Takes up the camera's current view; the first call also keeps it as the view the resets return to
	public void Init()
	{
		if (!homeSet) {
			homePosition = transform.position;
			homeRotation = transform.rotation;
			homeZoom = camera.fieldOfView;
			homeSet = true;
		}
		Vector3 angles = transform.eulerAngles;
		yaw = angles.y;
		tilt = angles.x > 180.0f ? angles.x - 360.0f : angles.x;
	}

	public override float zoomMin {
		get { return 20.0f; }
	}

	public override float zoomMax {
		get { return 80.0f; }
	}

	public override float zoom {
		get { return camera.fieldOfView; }
		set { camera.fieldOfView = Mathf.Clamp(value, zoomMin, zoomMax); }
	}

	public override void Zoom(float zoom)
	{
		this.zoom += zoom * zoomSpeed * Time.deltaTime;
	}

	public override void ResetZoom()
	{
		zoom = homeZoom;
	}

	// x > 0 moves left, y > 0 moves back
	public override void Pan(float x, float y)
	{
		Vector3 right = transform.right;
		Vector3 forward = Vector3.Cross(right, Vector3.up);
		right.y = 0;
		Vector3 position = transform.position - (right.normalized * x + forward.normalized * y) * panSpeed * Time.deltaTime;
		position.x = Mathf.Clamp(position.x, -panLimitX, panLimitX);
		position.z = Mathf.Clamp(position.z, -panLimitZ, panLimitZ);
		transform.position = position;
	}

	public override void ResetPan()
	{
		transform.position = homePosition;
	}

	// x > 0 turns right, y > 0 looks up
	public override void Rotate(float x, float y)
	{
		yaw += x * rotateSpeed * Time.deltaTime;
		tilt = Mathf.Clamp(tilt - y * rotateSpeed * Time.deltaTime, tiltMin, tiltMax);
		transform.rotation = Quaternion.Euler(tilt, yaw, 0);
	}

	public override void ResetRotate()
	{
		transform.rotation = homeRotation;
		Init();
	}
}
