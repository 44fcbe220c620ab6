/*
 * Holds one drawn pitch line: its VectorLine, its control points, an optional arrowhead and the
 * Grabber handles that edit those points. Destroy unregisters the line from the drawing manager
 * and removes the line, the arrowhead and the handles.
 */
using UnityEngine;
using System.Collections.Generic;

public class PitchLine : MonoBehaviour
{
    public VectorLine line;
    public PitchDrawing arrowHead;
    public List<Grabber> grabbers;
    public Vector3[] points;
    public DrawingManager.DrawingColor color;
    public DrawingManager.DrawingType type;

    /// <summary>
    /// Run lines and run arrows repeat their texture four times as densely as other types;
    /// Grabber.SetPoint applies this after it rebuilds the spline.
    /// </summary>
    public float textureScale{
        get{
            if(type==DrawingManager.DrawingType.runLine||type==DrawingManager.DrawingType.runArrow){
                return 4;
            }else
            {
                return 1;
            }
        }
    }

    public void Destroy()
    {
        ObjectManager.drawingManager.lines.Remove(this);
        Vector.DestroyLine(ref line);
        if (arrowHead)
        {
            Destroy(arrowHead.gameObject);
        }
        if (grabbers != null)
        {
            foreach (var grabber in grabbers)
            {
                Destroy(grabber.gameObject);
            }
            // Nulling the list means a second Destroy call skips the handle loop.
            grabbers = null;
        }
    }
}
