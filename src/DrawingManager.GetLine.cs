using UnityEngine;

public partial class DrawingManager : MonoBehaviour
{
	//Creates the vectorline for a drawing type: arrows and movement lines end short of their tip to leave room for the arrow head,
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
		Material material = GetMaterial(color, materialType, useTransparancy);
		float width = (type == DrawingType.touchlineLine || type == DrawingType.movementLine || type == DrawingType.ballMovementLine) ? 2f : 4f;

		Vector3[] linePoints;
		if (allowCurving) {
			linePoints = new Vector3[curveSegments * points.Length + 1];
		} else {
			linePoints = (Vector3[])points.Clone();
			if (drawArrow && points.Length > 1) {
				Vector3 back = points[points.Length - 2] - originalTip;
				float headLength = Mathf.Min(.5f * Mathf.Sqrt(3), back.magnitude);
				linePoints[linePoints.Length - 1] = originalTip + back.normalized * headLength;
			}
		}
		return new VectorLine(type.ToString(), linePoints, material, width, LineType.Continuous);
	}
}
