/*
 * Builds a flat four-cornered mesh from the inherited vertices, hands it to the mesh filter and
 * collider, then outlines it with a line from the drawing manager. Create must run before
 * CreateOutline, because it fills the sorted corner array the outline reads. Destory removes the
 * shape from the manager's list and frees its grabbers and line.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class Quadrilateral : PitchDrawing {

	/// <summary>
	/// Corners in the order Create sorted them; null until Create has run, so CreateOutline does
	/// nothing before then.
	/// </summary>
	private Vector3[] outlinePoints;

	void Start(){
		Mesh mesh = Create();
		GetComponent<MeshFilter>().mesh = mesh;
		GetComponent<MeshCollider>().sharedMesh = mesh;
		CreateOutline();
	}

	public override Mesh Create(){

		//generate a plane mesh with 4 points
		Mesh mesh = new Mesh ();
		Vector3[] newVertices = new Vector3[]{ vertices[0], vertices[1], vertices[2], vertices[3]};

		//convert all vertices to flat planar representation
		for (int i = 0; i < 4; i++) {
			newVertices[i] = new Vector3(newVertices[i].x, 0, newVertices[i].z);
		}

		//sort vertices and update start
		bool swapped;
		// Bubble sort by descending x, so x values 1,3,2,0 become 3,2,1,0; slots 0 and 1 then hold
		// the right-hand pair and slots 2 and 3 the left-hand pair.
		do{
			swapped = false;

			//sort left to right
			for (int i = 1; i < 4; i++){
				if (newVertices[i-1].x < newVertices[i].x){
					Vector3 temp = newVertices[i-1];
					newVertices[i-1] = newVertices[i];
					newVertices[i] = temp;
					swapped = true;
				}
			}
		}while(swapped);

		// Within each pair the larger z goes first, so triangles 0,1,2 and 2,1,3 split the shape
		// along the 1 to 2 diagonal.
		if (newVertices[0].z < newVertices[1].z){
			Vector3 temp = newVertices[1];
			newVertices[1] = newVertices[0];
			newVertices[0] = temp;
		}

		if (newVertices[2].z < newVertices[3].z){
			Vector3 temp = newVertices[3];
			newVertices[3] = newVertices[2];
			newVertices[2] = temp;
		}

		//set vertices and triangle array indexes
		int[] newTriangles = new int[]{ 0, 1, 2, 2, 1, 3};
		mesh.vertices = newVertices;

		//store new vertices to use in outline
		outlinePoints = newVertices;

		mesh.triangles = newTriangles;

		return mesh;
	}

	public override void CreateOutline(){

		if (outlinePoints == null) return;

		bool lineCreated = false;
		// Visiting 0,1,3,2 and back to 0 walks the perimeter instead of crossing the diagonal.
		Vector3[] verts = new Vector3[] {outlinePoints[0], outlinePoints[1], outlinePoints[3], outlinePoints[2], outlinePoints[0]};
		VectorLine line = ObjectManager.drawingManager.GetLine(DrawingManager.DrawingType.line, verts, out lineCreated, outlineColor, false);
		Vector.DrawLine3DAuto(line);
		outline = line;
	}

	public override void Destory(){
		ObjectManager.drawingManager.quadrilaterals.Remove(this);
		Destroy(gameObject);

		if (grabbers != null) {
			foreach (Grabber grabber in grabbers) {
				Destroy(grabber.gameObject);
			}

			grabbers = null;
		}

		if (outline != null){
			Vector.DestroyLine(ref outline);
			outline = null;
		}
	}

}
