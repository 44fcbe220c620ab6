/*
 * Represents a circle by two vertices at opposite ends of a diameter. Create moves and scales the
 * object instead of building a mesh. CreateOutline draws a 60-segment VectorLine ring of the same
 * circle.
 */
using UnityEngine;

public class Circle : PitchDrawing
{
	// Use this for initialization
	void Start () {
		Create();
		CreateOutline();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override Mesh Create(){
		// With any count other than two vertices, the transform is left unchanged.
		if(vertices.Length!=2){
			return null;
		}
		Vector3 mid=(vertices[1]+vertices[0])/2;
		transform.position=mid;
		float scale=Vector3.Distance(vertices[0],vertices[1]);
		// The scale is the full diameter. For example, vertices (0,0,0) and (4,0,0) give a
		// midpoint of (2,0,0), a scale of 4 and an outline radius of 2.
		transform.localScale=new Vector3(scale,0,scale);
		return null;
	}

	public override void CreateOutline(){
		int curveLines = 60;
		// A continuous line through curveLines + 1 points has 60 segments.
		Vector3[] points = new Vector3[curveLines + 1];
		Vector3 mid=(vertices[1]+vertices[0])/2;
		
		float r=Vector3.Distance(vertices[1],vertices[0])/2;
		
		Material mat = ObjectManager.drawingManager.GetMaterial(outlineColor,(DrawingManager.DrawingMaterialType.solid),false);
		VectorLine vLine = new VectorLine("CircleOutline", points, mat, 2f, LineType.Continuous);
		Vector.MakeCircleInLine(vLine, mid,Vector3.up, r, curveLines);
		Vector.DrawLine3DAuto (vLine);
		
		outline = vLine;
	}
	public override void Destory(){
		ObjectManager.drawingManager.circles.Remove(this);
		Destroy (gameObject);
		if(grabbers!=null){
			foreach(Grabber g in grabbers){
				Destroy (g.gameObject);
			}
			grabbers=null;
		}
		if(outline!=null){
			Vector.DestroyLine(ref outline);
			outline=null;
		}
	}
}
