/*
 * A draggable handle tied to one point of either a PitchDrawing or a PitchLine, chosen by
 * isDrawing, with pointIndex picking the point. SetPoint copies the handle's position into that
 * point and rebuilds the shape. Destory passes removal on to the owner. RedrawArrow rebuilds an
 * arrowhead only after SetPoint has removed one.
 */
using UnityEngine;

public class Grabber : MonoBehaviour {

    public bool isDrawing; //pitch drawing
    public int pointIndex;
    public PitchLine pitchLine;
    public PitchDrawing pitchDrawing;
    private bool hasArrowhead; // false if none

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetPoint()
    {
        if (isDrawing)
        {
            pitchDrawing.vertices[pointIndex] = transform.position;
            if (pitchDrawing is Circle)
            {
                // Circle.Create returns null and only moves and rescales the object, so no mesh is
                // assigned for circles.
                pitchDrawing.Create();
            }
            else
            {
                //update vertice data
                pitchDrawing.GetComponent<MeshFilter>().mesh = pitchDrawing.Create();
            }
            // The old outline is destroyed first, so repeated moves do not leave stacked outlines.
            Vector.DestroyLine(ref pitchDrawing.outline);
            pitchDrawing.CreateOutline();
        }
        else
        {
            pitchLine.points[pointIndex] = transform.position;
            // The segment count grows with the number of points; for example, 3 points give 3 ×
            // curveSegments segments.
            Vector.MakeSplineInLine(pitchLine.line, pitchLine.points,DrawingManager.curveSegments*(pitchLine.points.Length),false);
			Vector.SetTextureScale(pitchLine.line,pitchLine.textureScale);
			if(pitchLine.arrowHead)
			{
				GameObject.DestroyObject(pitchLine.arrowHead.gameObject);
				// Records that an arrowhead existed, so RedrawArrow will rebuild it.
				hasArrowhead=true;
			}
            Vector.DrawLine3D(pitchLine.line);
        }
    }

    public void Destory()
    {
        if (isDrawing)
        {
            pitchDrawing.Destory();
        }
        else
        {
            pitchLine.Destroy();
        }
    }

    public void RedrawArrow()
    {
        if (hasArrowhead)
        {
            ObjectManager.drawingManager.DrawArrowHead(pitchLine);
        }
    }
}
