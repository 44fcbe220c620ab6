using UnityEngine;

public class BootManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject isoMan = GameObject.FindGameObjectWithTag ("GuiMan");
		isoMan.transform.FindChild ("GuiPhone").gameObject.active = true;
	}

}
