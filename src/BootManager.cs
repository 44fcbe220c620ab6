/*
 * On start, finds the GuiMan-tagged object and activates its GuiPhone child.
 */
using UnityEngine;

public class BootManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject guiMan = GameObject.FindGameObjectWithTag ("GuiMan");
		guiMan.transform.FindChild ("GuiPhone").gameObject.active = true;
	}

}
