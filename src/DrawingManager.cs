/*
 * Builds and tracks the drawings placed on the pitch: filled triangles, quads and circles made
 * from prefabs, and lines drawn through Vector and VectorLine. CreateDrawing sends shape types to
 * a prefab and every other type to CreateLines. CreateLines flattens the points to lineY, adds
 * midpoints and makes a spline, then stores the line in movementLines or lines. Shapes and
 * non-movement lines get one Grabber per point, carrying that point's index, so the point can
 * later be edited. The selected color, border color and transparency set in Start feed each new
 * drawing through GetMaterial and GetRealColor, and the Destory methods tear the lists down and
 * replace them.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class DrawingManager : MonoBehaviour
{
	/// <summary>
	/// When true, CreateLines keeps the given points as they are instead of inserting a midpoint
	/// between each pair.
	/// </summary>
	public bool Loading;

    /// <summary>
    /// Color choices for drawings; GetRealColor maps each to a Unity Color.
    /// </summary>
    public enum DrawingColor
    {
        White = 0,
        Black= 1,
        Blue=2,
        Orange=3,
        Red=4,
        Yellow=5,
        Green=6
    }

    /// <summary>
    /// Kinds of drawing; tri, quad and circle become prefab shapes in CreateDrawing, and every
    /// other value, none included, is drawn as a line.
    /// </summary>
    public enum DrawingType
    {
        none=0,
        tri=1,
        quad=2,
        circle=3,
        arrow=4,
        dribbleArrow=5,
        dribbleLine=6,
        line=7,
        runArrow=8,
        runLine=9,
        movementLine=10,
        ballMovementLine=11,
        touchlineLine=12
        
    }

    /// <summary>
    /// Selects the texture GetMaterial applies: none for solid, or the dribble or dashed texture.
    /// </summary>
    public enum DrawingMaterialType
    {
        solid,
        dribble,
        dashed
    }

    public Material materialSolidWhite;
    public GameObject prefabGrabber;
    public GameObject quadrilateralPrefab;
    public GameObject trianglePrefab;
    public GameObject circlePrefab;

    /// <summary>
    /// Non-movement lines, each with grabbers; DestoryDrawings clears these along with the shape
    /// lists.
    /// </summary>
    public List<PitchLine> lines;
    public List<Circle> circles;
    public List<Quadrilateral> quadrilaterals;
    public List<Triangle> triangles;

    /// <summary>
    /// Movement and ball movement lines, kept apart from lines, drawn white and given no grabbers.
    /// </summary>
    public List<PitchLine> movementLines;

    private bool _grabbersEnabled;

    /// <summary>
    /// Setting this shows or hides every object tagged DrawingGrabber by toggling its MeshRenderer;
    /// the grabber objects stay active and only their rendering changes.
    /// </summary>
    public bool grabbersEnabled
    {
        get
        {
            return _grabbersEnabled;
        }
        set
        {
            GameObject[] grabbers = GameObject.FindGameObjectsWithTag("DrawingGrabber");
            foreach (GameObject grabber in grabbers)
            {
                grabber.GetComponent<MeshRenderer>().enabled = value;
            }
            _grabbersEnabled = value;
        }
    }

    public DrawingColor selectedColor;
    public DrawingColor selectedBorderColor;
    /// <summary>
    /// Alpha used by GetMaterial when transparency is requested; Start sets it to 1, fully opaque.
    /// </summary>
    public float selectedTransparancy;
    /// <summary>
    /// Y given to every line point and arrow head, so line drawings lie on one horizontal plane
    /// whatever height the input points had.
    /// </summary>
    private float lineY =0.01f;
    /// <summary>
    /// Static, so shared by all instances; CreateLines multiplies it by the point count to get the
    /// spline segment count.
    /// </summary>
    public static int curveSegments=20;//evenly distributed points from start to end, spline segments

    // Use this for initialization
    void Start(){
        // Vector draws its 3D lines against the camera that is active at start.
        Vector.SetCamera3D(ObjectManager.cameraManager.GetActiveCamera());
        lines = new List<PitchLine>();
        circles = new List<Circle>();
        quadrilaterals = new List<Quadrilateral>();
        triangles = new List<Triangle>();

        movementLines = new List<PitchLine>();
        // Defaults: black fill, white border, opaque.
        selectedColor = DrawingColor.Black;
        selectedBorderColor = DrawingColor.White;
        selectedTransparancy = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CreateDrawing(DrawingType type, List<Vector3> points)
    {
        CreateDrawing(type, points.ToArray());
    }

    //Creates a movementLine, arrow, shape etc with passed in points. Updates the appropriate list.
    public void CreateDrawing(DrawingType type, Vector3[] points)
    {
        // Fewer than two points make nothing, which also ensures DrawArrowHead has the last two
        // points it reads.
        if (points.Length < 2)
        {
            return;
        }
        GameObject pitchObj = null;
        switch (type)
        {
            case DrawingType.tri:
                pitchObj = Instantiate(trianglePrefab) as GameObject;
                Triangle tri = pitchObj.GetComponent<Triangle>();
                tri.vertices = points;
                tri.color =selectedColor;
                tri.outlineColor = selectedBorderColor;
                // Each shape gets its own new material, transparent through the two-argument
                // GetMaterial.
                tri.GetComponent<Renderer>().material = GetMaterial(selectedColor, DrawingMaterialType.solid);
                triangles.Add(tri);
                break;
            case DrawingType.quad:
                pitchObj = Instantiate(quadrilateralPrefab) as GameObject;
                Quadrilateral quad = pitchObj.GetComponent<Quadrilateral>();
                quad.vertices = points;
                quad.color =selectedColor;
                quad.outlineColor = selectedBorderColor;
                quad.GetComponent<Renderer>().material = GetMaterial(selectedColor,DrawingMaterialType.solid);
                quadrilaterals.Add(quad);
                break;
            case DrawingType.circle:
                pitchObj = Instantiate(circlePrefab) as GameObject;
                Circle circ = pitchObj.GetComponent<Circle>();
                circ.vertices = points;
                circ.color =selectedColor;
                circ.outlineColor = selectedBorderColor;
                circ.GetComponent<Renderer>().material = GetMaterial(selectedColor,DrawingMaterialType.solid);
                circles.Add(circ);
                break;
            // Every other type, including none, is built as a line by CreateLines.
            default:
                CreateLines(type, points);
                break;
        }
        // Only the shape cases set pitchObj, so lines skip this block; their grabbers are made in
        // CreateLines.
        if (pitchObj != null)
        {
            PitchDrawing draw = pitchObj.GetComponent<PitchDrawing>();
            draw.vertices = points;
            draw.color =selectedColor;
            //create grabbers
            draw.grabbers = new List<Grabber>();
            // One grabber per vertex, placed on it; pointIndex links it back to that vertex and
            // isDrawing marks it as belonging to a shape rather than a line.
            for (var i = 0; i < draw.vertices.Length; i++)
            {
                var grabberObject = Instantiate(prefabGrabber) as GameObject;
                grabberObject.transform.position = draw.vertices[i];
                Grabber grabber = grabberObject.GetComponent<Grabber>();
                grabber.pointIndex = i;
                grabber.pitchDrawing = draw;
                grabber.isDrawing = true;
                draw.grabbers.Add(grabber);
            }
        }


    }

    private void CreateLines(DrawingType type, Vector3[] points)
    {
        var newPoints = new List<Vector3>();
        // With Loading false, n points become 2n - 1, e.g. (0,5,0) and (2,5,4) become (0,0.01,0),
        // (1,0.01,2) and (2,0.01,4).
        for (var i = 0; i < points.Length; i++)
        {
            newPoints.Add(new Vector3(points[i].x, lineY, points[i].z));
            
            if (Loading==false&&i < points.Length - 1)
            {
                //Add Half Point
                newPoints.Add(new Vector3((points[i].x + points[i+1].x)/2, lineY, (points[i].z+points[i+1].z)/2));
            }
        }
        // The enlarged array replaces the parameter, so the spline, grabbers and arrow head all
        // use the midpoints too.
        points = newPoints.ToArray();
        bool arrow = false;
        Vector3 originalTip;
        bool curve = true;
        // arrow reports whether this type needs an arrow head; originalTip is not used here.
        VectorLine vectLine = GetLine(type, points,out arrow,out originalTip,curve);
        PitchLine line = new PitchLine();
        line.line = vectLine;
        line.points = points;
        // Movement lines always draw white; other lines take the selected color.
        line.color = (type==DrawingType.movementLine||type == DrawingType.ballMovementLine)?DrawingColor.White:selectedColor;
        line.type = type;
        

		if(curve){
			// Curves the line through all points with 20 segments per point, e.g. 60 for three
			// points.
			Vector.MakeSplineInLine(vectLine,points,curveSegments*points.Length,false);
		}


		// Applies the line's own texture scale before it is drawn.
		Vector.SetTextureScale(vectLine,line.textureScale);

        Vector.DrawLine3DAuto(vectLine);
        // Grabbers cover every point, the inserted midpoints included, and each knows its index in
        // line.points.
        if (type != DrawingType.movementLine&&type!=DrawingType.ballMovementLine)
        {
            //create grabbers
            line.grabbers = new List<Grabber>();
            for (var i = 0; i < points.Length; i++)
            {
                var grabberObject = Instantiate(prefabGrabber) as GameObject;
                grabberObject.transform.position = points[i];
                Grabber grabber = grabberObject.GetComponent<Grabber>();
                grabber.pointIndex = i;
                grabber.pitchLine = line;
                line.grabbers.Add(grabber);
            }
        }
        if (arrow)
        {
            //Draw Triangle
            DrawArrowHead(line);
        }
        if (type== DrawingType.movementLine||type == DrawingType.ballMovementLine)
        {
            movementLines.Add(line);
        }
        else
        {
            //Create and add line
            lines.Add(line);
        }
    }

    public void DestoryMovementLines()
    {
        // Destroys each movement line's VectorLine and its arrow head, then replaces the list
        // instead of clearing it.
        foreach (var path in movementLines)
        {
            Vector.DestroyLine(ref path.line);
            path.arrowHead.Destory();
        }
        movementLines = new List<PitchLine>();
    }

    //destorys all drawings
    public void DestoryDrawings()
    {
        // Loops over array copies, so a destroy call can change the list without breaking the
        // loop; each list is then replaced with a new empty one.
        foreach (var line in lines.ToArray())
        {
            line.Destroy();
        }
        lines = new List<PitchLine>();
        foreach (var tri in triangles.ToArray())
        {
            tri.Destory();
        }
        triangles = new List<Triangle>();
        foreach (var cir in circles.ToArray())
        {
            cir.Destory();
        }
        circles = new List<Circle>();
        foreach (var quad in quadrilaterals.ToArray())
        {
            quad.Destory();
        }
        quadrilaterals = new List<Quadrilateral>();
    }

    //Creates and returns vectorline, after setting width, spline depending on type and actual color
    public VectorLine GetLine(DrawingType type, Vector3[] points,out bool drawArrow)
    {
        Vector3 tipPoint;
        return GetLine(type, points,out drawArrow,out tipPoint,selectedColor,false);
    }
    /// <summary>
    /// These overloads only forward, defaulting color to selectedColor, useTransparancy to false
    /// and allowCurving to false, and discarding originalTip where the caller does not ask for it.
    /// </summary>
    public VectorLine GetLine(DrawingType type, Vector3[] points, out bool drawArrow, DrawingColor color)
    {
        Vector3 tipPoint;
        return GetLine(type, points, out drawArrow, out tipPoint, color , false);
    }
    public VectorLine GetLine(DrawingType type, Vector3[] points, out bool drawArrow, DrawingColor color , bool useTransparancy)
    {
        Vector3 tipPoint;
        return GetLine(type, points, out drawArrow, out tipPoint, color, useTransparancy, false);
    }
    public VectorLine GetLine(DrawingType type, Vector3[] points,out bool drawArrow,out Vector3 originalTip,bool allowCurving){
        return GetLine(type, points, out drawArrow, out originalTip,selectedColor,allowCurving);
    }
    public VectorLine GetLine(DrawingType type, Vector3[] points, out bool drawArrow, out Vector3 originalTip, DrawingColor color , bool allowCurving)
    {
        return GetLine(type, points, out drawArrow, out originalTip, color, false, allowCurving);
    }

    /// <summary>
    /// Materials default to transparent, so their alpha comes from selectedTransparancy.
    /// </summary>
    public Material GetMaterial(DrawingColor materialColor , DrawingMaterialType type)
    {
        return GetMaterial(materialColor, type, true);
    }

    /// <summary>
    /// Builds a new Material on every call. Example: Orange with transparency and
    /// selectedTransparancy 0.5 gives color (1, 0.6, 0, 0.5); without transparency the alpha stays
    /// at GetRealColor's 1.
    /// </summary>
    public Material GetMaterial(DrawingColor materialColor, DrawingMaterialType type, bool useTransparancy)
    {
        var mat = new Material((useTransparancy) ? Shader.Find("Transparent/Diffuse") : Shader.Find("Transparent/Diffuse"));
        mat.color = GetRealColor(materialColor);
        if (useTransparancy)
        {
            mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, selectedTransparancy);
        }
        // Textured types load their texture from Resources at a scale of 1 by 1; solid keeps the
        // plain color.
        if (type == DrawingMaterialType.dashed)
        {
            mat.mainTexture = Resources.Load("Drawing/dashed") as Texture;
            mat.mainTextureScale = new Vector2(1, 1);
        } else if (type == DrawingMaterialType.dribble)
        {
            mat.mainTexture = Resources.Load("Drawing/dribble") as Texture;
            mat.mainTextureScale = new Vector2(1, 1);
        }
        return mat;
    }

    /// <summary>
    /// Values outside the listed colors fall through to black.
    /// </summary>
    public static Color GetRealColor(DrawingColor color)
    {
        switch (color)
        {
            case DrawingColor.Black:
                return Color.black;
            case DrawingColor.Blue:
                return Color.blue;
            case DrawingColor.Green:
                return Color.green;
            case DrawingColor.Orange:
                return new Color(1, (float).6, 0);
            case DrawingColor.Red:
                return Color.red;
            case DrawingColor.White:
                return Color.white;
            case DrawingColor.Yellow:
                return Color.yellow;
            default:
                return Color.black;
        }
    }

    /// <summary>
    /// Reads the last two points, so the line needs at least two; the head points along the final
    /// segment.
    /// </summary>
    public void DrawArrowHead(PitchLine pitchLine)
    {
        var tipPoint = pitchLine.points[pitchLine.points.Length - 1];
        var otherPoint = pitchLine.points[pitchLine.points.Length - 2];
        float distance = .5f;
        // connection is the unit vector from the tip back along the line; perp is that vector
        // turned 90 degrees in the XZ plane.
        Vector3 connection = (otherPoint - tipPoint).normalized;
        Vector3 perp = new Vector3(connection.z, 0, -connection.x);
        // The apex lies sqrt(3)*0.5, about 0.866, beyond the tip, and the base corners lie 0.5 to
        // each side of it, giving an equilateral triangle of side 1. Example: tip (0,0,0) and
        // previous (-1,0,0) give connection (-1,0,0), perp (0,0,1), apex (0.866,0,0) and corners
        // (0,0,0.5) and (0,0,-0.5).
        Vector3 toPoint = tipPoint - connection * distance * Mathf.Sqrt(3);
        Vector3 fromPointA = tipPoint + perp * distance;
        Vector3 fromPointB = tipPoint - perp * distance;
        Vector3[] points = { toPoint, fromPointA, fromPointB };
        var copyGameObject = Instantiate(trianglePrefab) as GameObject;
        var triangle = copyGameObject.GetComponent<PitchDrawing>();
        triangle.dontDrawOutline = true;
        triangle.vertices = points;
        // Arrow heads use an opaque material in the line's color and draw no outline.
        copyGameObject.GetComponent<Renderer>().material = GetMaterial(pitchLine.color, DrawingMaterialType.solid,false);
        // Lifts the object to lineY, keeping its x and z.
        copyGameObject.transform.position = new Vector3(copyGameObject.transform.position.x, lineY, copyGameObject.transform.position.z);
        // Stored on the line so DestoryMovementLines can destroy it together with the line.
        pitchLine.arrowHead = triangle;
    }
}
