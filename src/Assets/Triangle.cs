/*
 * Builds a flat three-cornered mesh from the inherited vertices and, unless dontDrawOutline is
 * set, draws an outline and gives the mesh to the collider. Destory removes the shape from the
 * manager's triangle list and frees its grabbers and line.
 */
using UnityEngine;
using Pathfinding;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class Triangle : PitchDrawing {

	void Start(){
		Mesh mesh = Create();
		GetComponent<MeshFilter>().mesh = mesh;

		if (!dontDrawOutline){
			CreateOutline();
			GetComponent<MeshCollider>().sharedMesh = mesh;
		}
	}

	public override Mesh Create(){

		//generate a plane mesh with 3 points
		Mesh mesh = new Mesh ();
		Vector3[] newVertices = new Vector3[]{ vertices[0], vertices[1], vertices[2]};

		//convert all vertices to flat planar representation
		for (int i = 0; i < 3; i++) {
			newVertices[i] = new Vector3(newVertices[i].x, 0, newVertices[i].z);
		}
		
		//sort vertices and update start
		bool swapped;
		// Sorts by descending x, then swaps the first two so the larger z leads; for example x
		// values 0,2,1 become 2,1,0.
		do{
			swapped = false;
			
			//sort left to right
			for (int i = 1; i < 3; i++){
				if (newVertices[i-1].x < newVertices[i].x){
					Vector3 temp = newVertices[i-1];
					newVertices[i-1] = newVertices[i];
					newVertices[i] = temp;
					swapped = true;
				}
			}
		}while(swapped);
		
		if (newVertices[0].z < newVertices[1].z){
			Vector3 temp = newVertices[1];
			newVertices[1] = newVertices[0];
			newVertices[0] = temp;
		}

		//set vertices and triangle array indexes
		int[] newTriangles = new int[]{ 0, 1, 2};
		mesh.vertices = newVertices;

		mesh.triangles = newTriangles;

		return mesh;
	}

	public override void CreateOutline(){
		bool lineCreated = false;
		// Uses the raw vertices rather than the sorted, flattened copy, and repeats the first
		// corner to close the loop.
		Vector3[] verts = new Vector3[] {vertices[0], vertices[1], vertices[2], vertices[0]};
		VectorLine line = ObjectManager.drawingManager.GetLine(DrawingManager.DrawingType.line, verts, out lineCreated, outlineColor, false);
		Vector.DrawLine3DAuto(line);
		outline = line;
	}

	public override void Destory(){
		ObjectManager.drawingManager.triangles.Remove(this);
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
