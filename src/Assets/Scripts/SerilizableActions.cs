/*
 * Plain data classes carry a pitch session to and from XML. SerilizableContainer holds the pitch
 * objects, player actions, drawings and textboxes, plus camera, team strip, pitch type and save
 * version. StoreDrawings and StoreTextboxes copy the current scene state out of the managers into
 * its lists. ReloadDrawings and ReloadTextboxes push those lists back into the managers.
 * SerilizablePitchDrawing records one shape, and SerilizableDrawings keeps point arrays grouped by
 * drawing type and recreates each of them.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class SerilizableContainer
{
	/// <summary>
	/// Every list starts empty rather than null, so the Store methods and the save code can call
	/// Add on a fresh container straight away.
	/// </summary>
	public SerilizableContainer()
	{
		this.Objects = new List<SerilizablePitchObject>();
		this.Actions = new List<SerilizablePlayerAction>();
		this.Drawings = new List<SerilizablePitchDrawing>();
		this.Textboxes = new List<SerilizableTextbox>();
        this.IsImport = false;
	}
    
    /// <summary>
    /// XmlIgnore keeps this out of the XML in both directions, and the private setter means only
    /// this class can change it.
    /// </summary>
    [XmlIgnore] public bool IsImport { get; private set; }

	public List<SerilizablePitchObject> Objects { get; set; }

	public List<SerilizablePlayerAction> Actions { get; set; }

	public List<SerilizablePitchDrawing> Drawings { get; set; }

	public List<SerilizableTextbox> Textboxes { get; set; }

	public CameraManager.CameraType CameraType { get; set; }

	public Vector3 CameraPosition { get; set; }

	public Quaternion CameraRotation { get; set; }

	public StripManager.StripColor Team1Color { get; set; }

	public StripManager.StripType Team1StripType { get; set; }

	public StripManager.StripColor Team2Color { get; set; }

	public StripManager.StripType Team2StripType { get; set; }

	public bool ShowPitchLines { get; set; }

	public PitchManager.PitchTypes PitchType { get; set; }

	/// <summary>
	/// Loaders compare this number with their current version to decide which compatibility
	/// adjustments to apply to older actions.
	/// </summary>
	public int SaveVersion { get; set; }

	/// <summary>
	/// Entries are appended without clearing Drawings first, so each extra call on the same
	/// container adds the scene's shapes again.
	/// </summary>
	public void StoreDrawings()
	{
		
		foreach (PitchLine line in ObjectManager.drawingManager.lines)
		{
			// Lines keep their own type and are given Black as border colour, while circles, quads
			// and triangles record their outline colour and a fixed type.
			Drawings.Add(new SerilizablePitchDrawing(line.points, line.color, DrawingManager.DrawingColor.Black, line.type));
		}

		foreach (Circle circle in ObjectManager.drawingManager.circles)
		{
			Drawings.Add(new SerilizablePitchDrawing(circle.vertices, circle.color, circle.outlineColor, DrawingManager.DrawingType.circle));
		}

		foreach (Quadrilateral quadrilateral in ObjectManager.drawingManager.quadrilaterals)
		{
			Drawings.Add(new SerilizablePitchDrawing(quadrilateral.vertices, quadrilateral.color, quadrilateral.outlineColor, DrawingManager.DrawingType.quad));
		}

		foreach (Triangle triangle in ObjectManager.drawingManager.triangles)
		{
			Drawings.Add(new SerilizablePitchDrawing(triangle.vertices, triangle.color, triangle.outlineColor, DrawingManager.DrawingType.tri));
		}
	}

	/// <summary>
	/// Loading is set to true only around the loop. If CreateDrawing throws, it is never reset to
	/// false.
	/// </summary>
	public void ReloadDrawings()
	{
		ObjectManager.drawingManager.Loading = true;
		foreach (SerilizablePitchDrawing drawing in Drawings)
		{
			// Colours go in through the manager's selected-colour fields, so after the loop those
			// fields hold the last drawing's colours.
			ObjectManager.drawingManager.selectedColor = drawing.color;
			ObjectManager.drawingManager.selectedBorderColor = drawing.borderColor;
			ObjectManager.drawingManager.CreateDrawing(drawing.type, drawing.points);
		}
		ObjectManager.drawingManager.Loading = false;
	}

	public void StoreTextboxes()
	{
		foreach (TextBoxDetails textBox in ObjectManager.guiMain.textAreas)
	        {
                        Textboxes.Add(new SerilizableTextbox(textBox));
		}
	}

	/// <summary>
	/// Restored boxes are appended to the existing textAreas, which are not cleared first.
	/// </summary>
	public void ReloadTextboxes()
	{
		foreach (SerilizableTextbox textBox in Textboxes)
		{
			ObjectManager.guiMain.textAreas.Add(textBox.Restore());
		}
	}
}

/// <summary>
/// None of these lists is initialised here, so every one must be assigned before Reload is called.
/// </summary>
public class SerilizableDrawings
{
	public List<Vector3[]> arrows;

	public List<Vector3[]> circles;

	public List<Vector3[]> dribbleArrows;

	public List<Vector3[]> dribbleLines;

	public List<Vector3[]> lines;

	public List<Vector3[]> runArrows;

	public List<Vector3[]> runLines;

	public List<Vector3[]> quadrilaterals;

	public List<Vector3[]> triangles;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Shapes are recreated type by type, in this order: arrows, circles, dribble arrows, dribble
	/// lines, lines, quads, triangles, run lines, then run arrows.
	/// </summary>
	public void Reload()
	{

		foreach (Vector3[] v in arrows)
		{
			ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.arrow, v);
		}

		foreach (Vector3[] v in circles)
		{
			ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.circle, v);
		}

		foreach (Vector3[] v in dribbleArrows)
		{
			ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.dribbleArrow, v);
		}

		foreach (Vector3[] v in dribbleLines)
		{
			ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.dribbleLine, v);
		}

		foreach (Vector3[] v in lines)
		{
			ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.line, v);
		}

		foreach (Vector3[] v in quadrilaterals)
		{
			ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.quad, v);
		}

		foreach (Vector3[] v in triangles)
		{
			ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.tri, v);
		}

		foreach (Vector3[] v in runLines)
		{
			ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.runLine, v);
		}

		foreach (Vector3[] v in runArrows)
		{
			ObjectManager.drawingManager.CreateDrawing(DrawingManager.DrawingType.runArrow, v);
		}
	}
}

public class SerilizablePitchDrawing
{
	public Vector3[] points;

	public DrawingManager.DrawingColor color;

	public DrawingManager.DrawingColor borderColor;

	public DrawingManager.DrawingType type;

	/// <summary>
	/// XmlSerializer needs this public parameterless constructor to create instances while
	/// deserializing.
	/// </summary>
	public SerilizablePitchDrawing()
	{
	}

	public SerilizablePitchDrawing(Vector3[] points, DrawingManager.DrawingColor color, DrawingManager.DrawingColor borderColor, DrawingManager.DrawingType type)
	{
		this.points = points;
		this.color = color;
		this.type = type;
		this.borderColor = borderColor;
	}
}
