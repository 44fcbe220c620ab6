using UnityEngine;

public class BallCam : MonoBehaviour {
	public GameObject ball;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!ball) {
			return;
		}
		var pos = new Vector3(ball.transform.position.x +4, ball.transform.position.y + 3.5f, ball.transform.position.z);
		transform.position =  pos;
	}
}
