using UnityEngine;

public partial class DrawingManager : MonoBehaviour
{
	//Creates the vectorline for a drawing type: arrows and movement lines run to their tip, where DrawArrowHead puts the head's base,
	//dribble and run lines get their textures, a line that may be curved gets room for its spline
	public VectorLine GetLine(DrawingType type, Vector3[] points, out bool drawArrow, out Vector3 originalTip, DrawingColor color, bool useTransparancy, bool allowCurving)
	{
		drawArrow = type == DrawingType.arrow || type == DrawingType.dribbleArrow || type == DrawingType.runArrow
			|| type == DrawingType.movementLine || type == DrawingType.ballMovementLine;
		originalTip = points[points.Length - 1];

		DrawingMaterialType materialType = DrawingMaterialType.solid;
		if (type == DrawingType.dribbleArrow || type == DrawingType.dribbleLine) {
			materialType = DrawingMaterialType.dribble;
		} else if (type == DrawingType.runArrow || type == DrawingType.runLine) {
			materialType = DrawingMaterialType.dashed;
		}
		//movement lines are white, as CreateLines records them
		bool movement = type == DrawingType.movementLine || type == DrawingType.ballMovementLine;
		Material material = GetMaterial(movement ? DrawingColor.White : color, materialType, useTransparancy);
		float width = (type == DrawingType.touchlineLine || movement) ? 2f : 4f;

		Vector3[] linePoints = allowCurving ? new Vector3[curveSegments * points.Length + 1] : (Vector3[])points.Clone();
		return new VectorLine(type.ToString(), linePoints, material, width, LineType.Continuous);
	}
}
