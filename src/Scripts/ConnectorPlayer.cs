/*
 * Each frame, destroys the previous line and draws a new white straight line from this object to
 * toPlayer. It skips the frame when either end is missing.
 */
using UnityEngine;

public class ConnectorPlayer : MonoBehaviour {

	VectorLine line;

	public Player toPlayer;

	void Update () {
		if(transform==null||toPlayer==null){
			return;
		}
		if(line!=null){
			Vector.DestroyLine(ref line);
		}
		bool arrow=false;
		Vector3[] points=new Vector3[2]{transform.position,toPlayer.transform.position};
		line=ObjectManager.drawingManager.GetLine(DrawingManager.DrawingType.line,points,out arrow,DrawingManager.DrawingColor.White);
		if(line!=null){
			Vector.DrawLine3D(line);
		}
	}

	public void Destroy(){
		Vector.DestroyLine(ref line);
	}
}
