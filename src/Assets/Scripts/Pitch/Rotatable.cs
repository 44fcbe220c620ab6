using UnityEngine;

// Lets a placed object turn to face the pitch point under the mouse until a key or a click ends it
public class Rotatable : MonoBehaviour
{
	public bool rotating;

	public void RotateUntilKey()
	{
		rotating = true;
	}

	void Update()
	{
		if (!rotating)
			return;

		if (Input.anyKeyDown)
		{
			rotating = false;
			foreach (PitchObjectInitiliser init in ObjectManager.pitchManager.initilisationObjects) {
				if (init.clone == gameObject) {
					init.rotation = transform.eulerAngles.y;
				}
			}
			return;
		}

		// where the mouse ray meets the ground plane
		Ray ray = ObjectManager.cameraManager.GetActiveCamera().ScreenPointToRay(Input.mousePosition);
		if (ray.direction.y >= 0)
			return;
		Vector3 point = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
		Vector3 direction = new Vector3(point.x - transform.position.x, 0, point.z - transform.position.z);
		if (direction.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation(direction);
	}
}
