// Stand-in for the Vectrosity plug-in: lines keep their name, points and settings; nothing is drawn.
using UnityEngine;

/// <summary>
/// Lines hold their points and settings in plain fields, and the Vector helpers only record
/// cameras, texture scale and a drawn flag. The Make...InLine methods compute spline, circle or
/// rectangle points into a line's arrays. Only circles and rectangles replace a missing or
/// too-short array, writing discrete lines as pairs of segment ends.
/// </summary>
public enum LineType { Continuous, Discrete }

public class VectorLine
{
	public string name;
	public Vector3[] points3;
	public Vector2[] points2;
	public Material material;
	public float lineWidth;
	public LineType lineType;
	public float textureScale = 1f;
	public bool drawn;

	public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType)
	{
		this.name = name; points3 = points; this.material = material; lineWidth = width; this.lineType = lineType;
	}

	public VectorLine(string name, Vector2[] points, Material material, float width)
	{
		this.name = name; points2 = points; this.material = material; lineWidth = width; lineType = LineType.Discrete;
	}
}

public static class Vector
{
	public static Camera camera;
	public static Camera camera3D;

	public static void SetCamera(Camera cam) { camera = cam; }
	public static void SetCamera3D(Camera cam) { camera3D = cam; }

	public static void DrawLine(VectorLine line) { line.drawn = true; }
	public static void DrawLine3D(VectorLine line) { line.drawn = true; }
	public static void DrawLine3DAuto(VectorLine line) { line.drawn = true; }

	public static void DestroyLine(ref VectorLine line)
	{
		if (line != null) line.drawn = false;
		line = null;
	}

	public static void SetTextureScale(VectorLine line, float scale) { line.textureScale = scale; }

	// Catmull-Rom spline through the points, segments+1 points evenly spread over the sections
	public static void MakeSplineInLine(VectorLine line, Vector3[] splinePoints, int segments, bool loop)
	{
		int n = splinePoints.Length;
		int sections = loop ? n : n - 1;
		for (int i = 0; i <= segments; i++)
		{
			float t = (float)i / segments * sections;
			int s = Mathf.Min((int)t, sections - 1);
			float u = t - s;
			Vector3 p0 = splinePoints[Index(s - 1, n, loop)], p1 = splinePoints[Index(s, n, loop)];
			Vector3 p2 = splinePoints[Index(s + 1, n, loop)], p3 = splinePoints[Index(s + 2, n, loop)];
			line.points3[i] = 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
		}
	}

	static int Index(int i, int n, bool loop)
	{
		if (loop) return ((i % n) + n) % n;
		return i < 0 ? 0 : (i >= n ? n - 1 : i);
	}

	public static void MakeCircleInLine(VectorLine line, Vector3 origin, Vector3 upVector, float radius, int segments)
	{
		Vector3 up = upVector.normalized;
		Vector3 a = Vector3.Cross(up, Vector3.forward);
		if (a.sqrMagnitude < 1e-6f) a = Vector3.Cross(up, Vector3.right);
		a = a.normalized;
		Vector3 b = Vector3.Cross(up, a);
		Vector3[] ring = new Vector3[segments + 1];
		for (int i = 0; i <= segments; i++)
		{
			float angle = 2f * Mathf.PI * i / segments;
			ring[i] = origin + (a * Mathf.Cos(angle) + b * Mathf.Sin(angle)) * radius;
		}
		line.points3 = Fill(line.points3, ring, line.lineType);
	}

	// Rect from its top-left corner (x, y) to (x + width, y - height), screen coordinates
	public static void MakeRectInLine(VectorLine line, Rect rect)
	{
		Vector2 tl = new Vector2(rect.x, rect.y), br = new Vector2(rect.x + rect.width, rect.y - rect.height);
		Vector2[] corners = { tl, new Vector2(br.x, tl.y), br, new Vector2(tl.x, br.y), tl };
		line.points2 = Fill(line.points2, corners, line.lineType);
	}

	// A path into a line's points: as is for a continuous line, as pairs of segment ends for a discrete one
	static T[] Fill<T>(T[] points, T[] path, LineType type)
	{
		int count = type == LineType.Continuous ? path.Length : (path.Length - 1) * 2;
		if (points == null || points.Length < count) points = new T[count];
		for (int i = 0; i < count; i++)
			points[i] = type == LineType.Continuous ? path[i] : path[(i + 1) / 2];
		return points;
	}
}
