/*
 * Each frame, replaces its line with a white touchline line that runs along x from 30 to -30 at
 * this object's z. Destroy removes the current line.
 */
using UnityEngine;

public class ConnectorTouchLine: MonoBehaviour {
	
	VectorLine line;
	
	void Update () {
		if(line!=null){
			Vector.DestroyLine(ref line);
		}
		bool arrow=false;
		Vector3[] points = new Vector3[2]{new Vector3(30,0,transform.position.z),new Vector3(-30,0,transform.position.z)};
		line=ObjectManager.drawingManager.GetLine(DrawingManager.DrawingType.touchlineLine,points,out arrow,DrawingManager.DrawingColor.White);
		if(line!=null){
			Vector.DrawLine3D(line);
		}
	}
	
	public void Destroy(){
		Vector.DestroyLine(ref line);
	}
}
