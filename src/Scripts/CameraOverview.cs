/*
 * Implements PitchCamera with no behaviour: the zoom, zoomMin and zoomMax properties all read as
 * zero, and writes to zoom are ignored. Every pan, zoom and rotate call and each of their resets
 * returns without doing anything, so this camera stays wherever it was placed.
 */
using UnityEngine;

public class CameraOverview : PitchCamera
{
    // Use this for initialization	
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override float zoomMin
    {
        get
        {
            return 0;
        }
    }

    public override float zoomMax
    {
        get
        {
            return 0;
        }
    }

    public override float zoom
    {
        get
        {
            return 0;
        }
        set
        {

        }
    }

    public override void Pan(float x, float y)
    {

    }

    public override void ResetPan()
    {

    }

    public override void Zoom(float zoom)
    {

    }

    public override void ResetZoom()
    {

    }

    public override void Rotate(float x, float y)
    {

    }

    public override void ResetRotate()
    {

    }


}
