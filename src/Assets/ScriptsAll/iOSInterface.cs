using UnityEngine;
using System.Runtime.InteropServices;

public class iOSInterface : MonoBehaviour 
{
	[DllImport ("PluginName")] 
	public static extern void SendSessionParams();
	
	[DllImport ("PluginName")]
	public static extern void EmptySceneLoaded();
	
	public iOSInterface()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void Switch(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
	
	// automatically called after new level was loaded
	void OnLevelWasLoaded(int level)
	{
	}
}
