/*
 * Exercises the drawing tools and text boxes through GUI commands, then calls DrawingManager
 * directly to check point, curve and mesh layout. Shapes take the fill, border and transparency
 * chosen before them. Grabbers move a shape's points, and the arrow head is rebuilt along the new
 * end direction. Text boxes keep their own fill, font colour, size and opacity. Gui returns a dump
 * of the controls drawn in a fresh pass.
 */
using UnityEngine;
using Xunit;

public class DrawingTests
{
	const string Draw = "click Add draw shapes and lines to the pitch";
	const string Text = "click Create textboxes to add commentary to your session";

	[Fact]
	public void DrawsLinesAndShapesInTheChosenColoursThatFollowTheirGrabbers()
	{
		Board board = new Board();
		// A double-click ends an arrow, and Return ends the dribble line.
		board.Do(Draw, "click Arrow", "pitch 0 0", "dblpitch 10 0", Draw, "click Dribble Line", "pitch 0 5", "pitch 6 5", "key Return",
			Draw, "click Run Arrow", "pitch 0 10", "dblpitch 6 10");
		// The colours and the Full transparency are set before the triangle and circle, so both
		// take them, with a fill alpha of 0.
		string show = board.Do(Draw, "click Select fill colour", "click Red", "click Select border colour", "click Blue", "click Select transparency", "click Full",
			"click Triangle", "pitch -20 0", "pitch -10 0", "pitch -15 8", Draw, "click Circle", "pitch 20 20", "pitch 24 20");
		// A halfway point is added between the two clicks. The head tip lies 0.87 past the end,
		// and its sides lie 0.5 to each side.
		Assert.Contains("drawing arrow colour=Black arrow=True points=(0.00,0.01,0.00) (5.00,0.01,0.00) (10.00,0.01,0.00) look=(0.00,0.00,0.00,1.00) head=(10.87,0.01,0.00) (10.00,0.01,0.50) (10.00,0.01,-0.50)", show);
		Assert.Contains("drawing dribbleLine colour=Black arrow=False points=(0.00,0.01,5.00) (3.00,0.01,5.00) (6.00,0.01,5.00) look=Drawing/dribble head=-", show);
		Assert.Contains("drawing runArrow colour=Black arrow=True points=(0.00,0.01,10.00) (3.00,0.01,10.00) (6.00,0.01,10.00) look=Drawing/dashed", show);
		Assert.Contains("drawing Triangle colour=Red border=Blue fill=(1.00,0.00,0.00,0.00) points=(-20.00,0.00,0.00) (-10.00,0.00,0.00) (-15.00,0.00,8.00) mesh=(-15.00,0.00,8.00) (-10.00,0.00,0.00) (-20.00,0.00,0.00)", show);
		Assert.Contains("drawing Circle colour=Red border=Blue fill=(1.00,0.00,0.00,0.00) points=(20.00,0.00,20.00) (24.00,0.00,20.00)", show);

		// Dragging the grabbers moves the triangle's apex to (-15, 14) and the arrow's end to (10,
		// -4).
		show = board.Do(Draw, "drag -15 8 -15 14", "drag 10 0 10 -4");
		Assert.Contains("points=(-20.00,0.00,0.00) (-10.00,0.00,0.00) (-15.00,0.00,14.00) mesh=(-15.00,0.00,14.00) (-10.00,0.00,0.00) (-20.00,0.00,0.00)", show);
		// From (5, 0) to (10, -4) the length is √41 ≈ 6.40, so the tip is the end plus 0.87 × (5,
		// -4) / 6.40 ≈ (0.68, -0.54).
		Assert.Contains("drawing arrow colour=Black arrow=True points=(0.00,0.01,0.00) (5.00,0.01,0.00) (10.00,0.00,-4.00) look=(0.00,0.00,0.00,1.00) head=(10.68,0.00,-4.54)", show);

		// A right-click inside each shape opens its menu with Delete.
		show = board.Do("rpitch -15 3", "click Delete", "rpitch 24 20", "click Delete");
		Assert.DoesNotContain("drawing Triangle", show);
		Assert.DoesNotContain("drawing Circle", show);
		// Clear session asks for confirmation before it removes every drawing.
		show = board.Do("click Edit", "click Clear session", "click Sure?");
		Assert.DoesNotContain("drawing ", show);
	}

	[Fact]
	public void TextBoxesTakeTextSettingsAndSizeOfTheirOwnThenCloseOrDelete()
	{
		Board board = new Board();
		// a choice in a drop-down leaves the text box unselected (the frame's later GUI passes see the mouse up outside the menus)
		string show = board.Do(Text, "click Enter text...", "type Press high", "click Select fill colour", "click Red", "click Press high", "click Select transparency", "click Semi",
			"click Press high", "click Select font colour", "click White", "click Press high", "click Select font size", "click 24", "click Press high", "drag styleTextAreaResizeButton 100 40");
		Assert.Contains("textbox \"Press high\" rect=540.00,310.00,292.00,131.50 fill=(1.00,0.00,0.00,0.50) font=(1.00,1.00,1.00,1.00) opacity=0.50 size=24", show);
		// The large shrink drag stops at 100 × 50. The new box opens at the same spot with the
		// defaults: 200 × 100, black and opaque, size 12.
		show = board.Do("click Press high", "drag styleTextAreaResizeButton -250 -200", Text, "click Enter text...", "type Second");
		Assert.Contains("textbox \"Press high\" rect=540.00,310.00,100.00,50.00 fill=(1.00,0.00,0.00,0.50) font=(1.00,1.00,1.00,1.00) opacity=0.50 size=24", show);
		Assert.Contains("textbox \"Second\" rect=540.00,310.00,200.00,100.00 fill=(0.00,0.00,0.00,1.00) font=(0.00,0.00,0.00,1.00) opacity=1.00 size=12", show);
		// The suffix 2 picks the second close button, which closes the Second box.
		show = board.Do("click styleTextAreaCloseButton 2");
		Assert.DoesNotContain("textbox \"Second\"", show);
		show = board.Do("click Press high", "click styleSubMenuBarDeleteButton");
		Assert.DoesNotContain("textbox", show);
	}

	[Fact]
	public void ALineKeepsItsPointsWithAHalfPointBetweenEachPairUnlessLoaded()
	{
		new Board();
		DrawingManager drawing = ObjectManager.drawingManager;
		Vector3[] clicks = { new Vector3(0, 0, 0), new Vector3(4, 0, 2), new Vector3(4, 0, 10) };
		drawing.CreateDrawing(DrawingManager.DrawingType.line, clicks);
		PitchLine line = drawing.lines[0];
		// Halfway points are added, (2, 1) and (4, 6), and every point is lifted to y = 0.01.
		Assert.Equal(new[] { new Vector3(0, .01f, 0), new Vector3(2, .01f, 1), new Vector3(4, .01f, 2), new Vector3(4, .01f, 6), new Vector3(4, .01f, 10) }, line.points);
		Assert.Equal(5, line.grabbers.Count);
		// There are curveSegments samples per point plus one, so 5 points give curveSegments × 5 +
		// 1.
		Assert.Equal(DrawingManager.curveSegments * 5 + 1, line.line.points3.Length);
		Assert.True(line.points[4] == line.line.points3[DrawingManager.curveSegments * 5]);
		Assert.Null(line.arrowHead);

		// With Loading set, the clicks are kept as given, with no halfway points.
		drawing.Loading = true;
		drawing.CreateDrawing(DrawingManager.DrawingType.arrow, clicks);
		Assert.Equal(new[] { new Vector3(0, .01f, 0), new Vector3(4, .01f, 2), new Vector3(4, .01f, 10) }, drawing.lines[1].points);
		Assert.NotNull(drawing.lines[1].arrowHead);
	}

	[Fact]
	public void TriangleAndSquareBuildTheirMeshRightToLeftWithTheFarPointFirst()
	{
		Board board = new Board();
		DrawingManager drawing = ObjectManager.drawingManager;
		drawing.CreateDrawing(DrawingManager.DrawingType.tri, new[] { new Vector3(0, 0, 0), new Vector3(5, 0, 8), new Vector3(10, 0, 0) });
		drawing.CreateDrawing(DrawingManager.DrawingType.quad, new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) });
		string show = board.Do("wait 0.05");
		// The far point (5, 8) comes first, then the points run from right to left.
		Assert.Contains("mesh=(5.00,0.00,8.00) (10.00,0.00,0.00) (0.00,0.00,0.00)", show);
		Assert.Contains("mesh=(10.00,0.00,10.00) (10.00,0.00,0.00) (0.00,0.00,10.00) (0.00,0.00,0.00)", show);
		Assert.Equal(new[] { 0, 1, 2 }, drawing.triangles[0].GetComponent<MeshFilter>().mesh.triangles);
		Quadrilateral quad = drawing.quadrilaterals[0];
		// The quad is two triangles that share vertices 1 and 2.
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, quad.GetComponent<MeshFilter>().mesh.triangles);
		// The outline goes back to its first corner, so it has five points.
		Assert.Equal(new[] { new Vector3(10, 0, 10), new Vector3(10, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10) }, quad.outline.points3);
	}

	[Fact]
	public void TextBoxTransparencyKeepsItsFillColourAndAColourKeepsTheTransparency()
	{
		Board board = new Board();
		string show = board.Do(Text, "click Enter text...", "click Select fill colour", "click Blue", "click Enter text...", "click Select transparency", "click Full", "click Enter text...");
		// Full transparency sets alpha to 0 and keeps the blue fill.
		Assert.Contains("fill=(0.00,0.00,1.00,0.00) font=(0.00,0.00,0.00,1.00) opacity=0.00", show);
		Assert.Contains("Button text=\"Full\" tooltip=\"Select transparency\"", Gui(board));
		show = board.Do("click Enter text...", "click Select fill colour", "click Green", "click Enter text...", "click Select font colour", "click Yellow");
		// A new fill colour keeps alpha at 0.
		Assert.Contains("fill=(0.00,1.00,0.00,0.00) font=(1.00,0.92,0.02,1.00) opacity=0.00", show);
		show = board.Do("click Enter text...", "click Select transparency", "click Slight", "click Enter text...");
		// Slight gives an alpha and opacity of 1.
		Assert.Contains("fill=(0.00,1.00,0.00,1.00) font=(1.00,0.92,0.02,1.00) opacity=1.00", show);
		Assert.Contains("Button text=\"Slight\" tooltip=\"Select transparency\"", Gui(board));
	}

	static string Gui(Board board)
	{
		// Running a GUI pass and clearing the output first makes the returned text only this dump.
		board.Runner.Run("wait 0.05");
		board.Output.GetStringBuilder().Clear();
		board.Runner.Run("gui");
		return board.Output.ToString();
	}
}
