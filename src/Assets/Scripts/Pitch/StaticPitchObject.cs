/*
 * Stationary pitch object: its pause, resume, reset and state hooks do nothing, and only
 * visibility is handled, by switching every mesh renderer beneath it.
 */
using UnityEngine;

public class StaticPitchObject : PitchObject
{
	public override void Pause ()
	{
	}

	public override void Resume ()
	{
	}

	public override void Reset ()
	{
	}

	public override void SaveState ()
	{
	}

	public override void RestoreStateLast ()
	{
	}

	public override void show ()
	{
		// GetComponentsInChildren also returns the object's own renderer, so the root and all
		// children switch together.
		foreach (MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>()) {
			renderer.enabled = true;
		}
	}

	public override void hide ()
	{
		foreach (MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>()) {
			renderer.enabled = false;
		}
	}

}
