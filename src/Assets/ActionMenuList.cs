using UnityEngine;

public static class ActionMenuList {

	public static void GetActionMenuItems(){
		
	}

	//Add a new ball action to list here before adding to Pitch Manager
	public enum ballActionMenuTypes {
		pass		= 0,
		shoot		= 1,
		head		= 2,
		throw1h 	= 3,
		throw2h		= 4,
	}

}
