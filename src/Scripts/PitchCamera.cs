/*
 * Abstract camera controller contract: a settable zoom with read-only bounds, plus zoom, pan and
 * rotate operations, each paired with a reset.
 */
using UnityEngine;

public abstract class PitchCamera : MonoBehaviour
{
    public abstract float zoom { get; set; }
    public abstract float zoomMin { get; }
    public abstract float zoomMax { get; }
    public abstract void Zoom(float zoom);
    public abstract void ResetZoom();
    public abstract void Pan(float x, float y);
    public abstract void ResetPan();
    public abstract void Rotate(float x, float y);
    public abstract void ResetRotate();
}
