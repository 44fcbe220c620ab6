using UnityEngine;

public class PlayerCam : MonoBehaviour {

	// Use this for initialization
	void Start(){
	}
	
	// Update is called once per frame
	void Update(){
		transform.Translate(Vector3.forward * -1 * Time.deltaTime*5);
	}
}
