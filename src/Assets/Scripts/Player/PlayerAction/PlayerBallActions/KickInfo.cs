using UnityEngine;

// How a ball is kicked: the animation, the kick's aim and force as found by the ForceTester
public class KickInfo
{
	public enum AnimationType {pass, kick, header, throw1h, throw2h}

	public enum KickType {pass, hoof, intercepted}

	public AnimationType animation;
	public KickType kickType;
	public Vector3 target;
	public Vector3 direction;
	public float force;
	public int curve;
	public float targetDistance;
	public int expectedBounces;
}
