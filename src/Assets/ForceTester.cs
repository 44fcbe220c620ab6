using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Pathfinding;

//Tester for the physics of each kick type
public class ForceTester : MonoBehaviour {

	public GameObject playerPrefab;
	public GameObject ballPrefab;
	private float testSpeed = 5.0f;
	private float timingSpeed = 5.0f;
	/// <summary>
	/// Rows of ForceDistances are the heights 0..4 that RangeFinder fires at with y = j /
	/// heightMod.
	/// </summary>
	public readonly float heightMod = 4.0f;

	//the ranges a player can pass at based on a salvo test of various forces
	public readonly List<float[]> ForceDistances = new List<float[]>
	{
		new float[]{0.09081624f,0.1121394f,0.2908171f,0.6007679f,0.9714217f,1.392458f,1.862823f,2.379582f,2.944393f,3.555758f,4.208198f,4.817672f,5.479165f,6.18565f,6.952062f,7.77282f,8.646454f,9.564575f,10.54359f,11.57638f,12.66201f,13.79154f,14.98312f,16.22787f,17.52483f,18.86658f,20.27036f,21.72691f,23.23504f,24.78934f,26.40493f,28.07327f,29.79237f,31.55924f,33.37659f,35.25631f,37.18528f,39.1651f,41.2037f,43.29502f,45.43461f,47.62702f,49.87715f,52.17999f,54.51431f,56.92266f,59.38393f,61.89683f,64.45539f,67.07536f,69.748f,72.45502f,75.22659f,78.05752f,80.94112f,83.87323f,86.85746f,89.88746f,92.982f,96.12032f,99.32041f,102.5735f,105.878f,109.2284f,112.6399f,116.1041f,119.6181f,123.1813f,126.8038f,130.4789f},
		new float[]{0.09101068f,0.08715964f,0.08715964f,0.08731481f,0.1079641f,0.3188807f,0.7559957f,1.296073f,1.927147f,2.601799f,3.349316f,4.184929f,5.083202f,5.948446f,6.900831f,7.936261f,9.062354f,10.27106f,11.55494f,12.93357f,14.39753f,15.94662f,17.58097f,19.30051f,21.10525f,22.99517f,24.97029f,27.03056f,29.17601f,31.4066f,33.631f,35.76883f,37.97492f,40.25788f,42.59965f,45.01638f,47.49708f,50.04287f,52.66646f,55.34841f,58.09878f,60.92605f,63.81178f,66.77257f,69.79724f,72.88691f,76.0546f,79.2803f,82.57686f,85.9454f,89.3747f,92.87868f,96.44761f,100.0804f,103.7908f,107.5605f,111.3972f,115.3123f,119.2847f,123.3308f},
		new float[]{0.08715964f,0.08715964f,0.09071048f,0.1145402f,0.3372449f,0.8701928f,1.513665f,2.253222f,3.185422f,4.175507f,5.180996f,6.426968f,7.643539f,8.989744f,10.46164f,11.85601f,13.25654f,14.74229f,16.3132f,17.96948f,19.71095f,21.53759f,23.44931f,25.44632f,27.52849f,29.69584f,31.94815f,34.28579f,36.70853f,39.21638f,41.80917f,44.48724f,47.25036f,50.09918f,53.03245f,56.05148f,59.1548f,62.34306f,65.62011f,68.97844f,72.42173f,75.95079f,79.56403f,83.26315f,87.04623f,90.91428f,94.86823f,98.90603f,103.029f,107.2376f,111.53f,115.9087f,120.3709f,124.918f,129.5513f},
		new float[]{0.08715964f,0.09071048f,0.09165459f,0.2337087f,0.7450458f,1.505414f,2.479875f,3.544695f,4.730543f,6.037134f,7.181821f,8.372139f,9.64149f,10.93174f,12.62024f,14.07988f,15.54357f,17.69511f,19.63538f,21.64793f,23.74516f,26.07635f,28.07051f,30.40788f,33.27455f,35.93583f,38.82162f,41.27518f,44.00079f,47.56766f,50.66771f,54.13286f,57.07043f,60.04562f,64.33443f,68.02964f,71.49003f,75.59814f,79.83215f,83.95134f,87.30312f,91.78564f,97.01631f,101.163f,105.2817f,110.2867f,115.5927f,120.4244f,125.3268f,130.4415f},
		new float[]{0.08715964f,0.09102063f,0.1142618f,0.4224388f,1.203509f,2.2446f,3.059973f,4.387793f,5.670752f,7.066358f,7.594713f,9.202357f,10.94594f,12.80528f,14.65938f,16.99703f,18.90013f,20.14019f,22.39974f,25.03723f,27.45495f,30.15663f,33.96068f,36.47488f,39.02053f,42.44634f,45.40073f,48.70995f,52.89627f,56.07988f,59.73364f,64.78385f,68.02377f,71.95115f,76.83014f,80.65197f,85.14368f,90.25126f,94.59048f,99.53056f,104.9267f,109.7149f,115.0995f,120.9602f,125.9648f},
	};

	PitchManager pitchManager {get; set;}
	PlayerBallAction ballAction {get; set;}
	Player player {get; set;}
	List<Ball> balls {get; set;}

	public bool testing {
		get;
		set;
	}

	bool timing {
		get;
		set;
	}

	void Start(){
		pitchManager = ObjectManager.pitchManager;
	}

	void Update(){

		if (testing) {
			// Reapplied every frame during a test, which overrides any other change to timeScale.
			Time.timeScale = timing ? timingSpeed : (testing ? testSpeed : 1.0f);
		}
	}

	//gets the appropriate kcking info to recreate an action
	public void GetKickInfo(PlayerBallAction ballAction){
		GetKickInfo(ballAction, false, 0.0f);
	}
	public void GetKickInfo(PlayerBallAction ballAction, bool stopShort){
		GetKickInfo(ballAction, stopShort, 0.0f);
	}
	public void GetKickInfo(PlayerBallAction ballAction, bool stopShort, float targetDuration){
		// Set before the coroutine starts so Update holds the faster timeScale for the whole
		// search.
		testing = true;

		KickInfo kickInfo = new KickInfo ();

		this.ballAction = ballAction;
		this.ballAction.kickInfo = kickInfo;
		player = ballAction.player;
		kickInfo.animation = ballAction.animationType;

		if (ballAction.receiver != null){
			//aim for where the player will be facing, not where they are - gets overidden by results of actionTiming if the action is the kick
			Quaternion rotation = ballAction.receiver.transform.rotation;
			// Aims 0.2 ahead along the receiver's facing, flattened to the ground.
			Vector3 groundTarget = new Vector3(0, 0, 0.2f);
			Vector3 playerGround = new Vector3(ballAction.receiver.transform.position.x, 0, ballAction.receiver.transform.position.z);
			kickInfo.target = playerGround + rotation * groundTarget;
		} else {
			kickInfo.target = new Vector3(ballAction.target.x, 0, ballAction.target.z);
		}

		Vector3 direction = kickInfo.target - ballAction.player.transform.position;
		direction = direction.normalized;

		// Any speed above 1 is kicked as a hoof.
		kickInfo.kickType = ballAction.speed > 1 ? KickInfo.KickType.hoof : KickInfo.KickType.pass;
		kickInfo.targetDistance = Vector3.Distance(ballAction.player.transform.position, kickInfo.target);
		int index = 0;

		// Scans from entry 1 for the first recorded distance at or beyond the target. Height must
		// round to 0..4 and the target must be shorter than the row's last entry, or the index
		// runs off the array.
		do index++;
		while  (ForceDistances[Mathf.RoundToInt(ballAction.height)][index] < kickInfo.targetDistance);

		index++;
		// Entry k of a row was measured with force 0.5 + 0.5k, so after the extra increment
		// index/2 is the force of the first entry reaching the target. At height 0, a target of 5
		// stops at entry 12 (5.48), so index becomes 13 and the force is 6.5.
		float rangeModifier = index / 2.0f;

		int expectedBounces = -1;

		if (stopShort && ballAction.height != 0) {

			if (ballAction.speed == 2){
				ballAction.kickInfo.expectedBounces = 2;
			} else if (ballAction.speed == 3){
				ballAction.kickInfo.expectedBounces = 1;
			} else if (ballAction.speed == 4){
				ballAction.kickInfo.expectedBounces = 1;

				//this is for long ranged passes
				//mainly stopShort and cross passes
				//need to ensure require height
				float targetDistance = Vector3.Distance(ballAction.origin, ballAction.target);
				//distances get longer as the pass travels over a long distance.
				//to counter the long distance travelled,
				//compensate if the distance is short
				if (targetDistance <= 5){
					// These overrides apply after the table lookup, so they change only the
					// direction's lift and the starting force.
					ballAction.height = 10;
					rangeModifier = 5;
				} else if (targetDistance <= 10){
					ballAction.height = 6;
					rangeModifier = 7;
				} else {
					ballAction.height = ballAction.height < 3 ? 3 : ballAction.height;
				}
			}
		} else {
			rangeModifier *= ballAction.speed > 0 ? 1 + (ballAction.speed / 4) : 1;
		}


		// Height is scaled by heightMod, so height 4 gives a y of 1 before any normalization.
		kickInfo.direction = new Vector3(direction.x, ballAction.height / heightMod, direction.z);
		Time.timeScale = testSpeed;

		StartCoroutine (GetForceAndDuration (kickInfo.direction, kickInfo.targetDistance, rangeModifier, stopShort, targetDuration, ballAction.speed, ballAction.height, ballAction.kickInfo.expectedBounces));
	}

	public void GetDistanceArrays(){

		//player on the pitch top right
		GameObject kicker;
		kicker = Instantiate(playerPrefab) as GameObject;
		kicker.transform.parent = pitchManager.transform;
		// The kicker replaces player. GetKickInfo later sets player from the action again.
		kicker.transform.position = new Vector3(30, 0, 50);
		player = kicker.GetComponent<Player>();

		StartCoroutine (RangeFinder ());
	}

	private IEnumerator RangeFinder(){

		float force = 0.5f;

		// Each row is one height. Salvos of five forces 0.5 apart, with the next salvo starting
		// 2.5 higher, give a continuous 0.5 step from 0.5 upward.
		for (int j = 0; j <= 4; j++){
			
			force = 0.5f;
			
			List<float> distances = new List<float>();
			
			do {
				
				//fire a salvo of balls with increasing forces at this height
				FireTestSalvo(new Vector3(-0.5f, j / heightMod, -1.0f), new float[]{ force, force + 0.5f, force + 1.0f, force + 1.5f, force + 2.0f}, 0, false, -1, false);
				
				//while the speed is higher than 0 then the ball is still moving
				while (!IsSalvoComplete()){ yield return new WaitForSeconds(0.1f); }
				
				//once the ball is inert stop the timer and add the distance travelled to the distances array
				GetSalvoDistances(distances);
				
				force += 2.5f;
				
			} while (distances.Last () <= 120);
			
			string[] stringDistances = new string[distances.Count];
			
			for (int i = 0; i <= distances.Count - 1; i++){
				stringDistances[i] = distances[i].ToString();
			}
			
			// Logged in the same comma-separated form as the ForceDistances rows.
			Debug.Log (string.Join(",", stringDistances));

		}
	}

	private IEnumerator GetForceAndDuration(Vector3 targetVector, float targetDistance, float startingForce, bool stopShort, float targetDuration, float passSpeed, float passHeight, int expectedBounces){

		float force = startingForce;
		int attempts = 0;

		// Speed exactly 4 with height takes this branch. A stopShort pass with height below 1
		// takes neither branch and keeps the starting force unchanged.
		if (!stopShort || (passHeight >= 1 && passSpeed <= 4)) {
			float forceMod = 0.5f;
			float errorMargin = 0.05f;

			//remove one iteration
			force -= forceMod * 2;

			do {
				
				//get distances of salvo
				FireTestSalvo (targetVector, new float[]{force, force + forceMod, force + (forceMod * 2), force + (forceMod * 3), force + (forceMod * 4) }, targetDistance, stopShort, expectedBounces, passHeight >= 1 && passSpeed >= 4);
				
				//when all balls finish their trip
				while (!IsSalvoComplete()) { yield return new WaitForSeconds(0.1f); }
				
				//find ball closest to the target distance
				int ballIndex = 0;
				float ballDistance;
				float distanceDifference;
				
				do {
					
					//the distance travelled is found via getting the difference between the origin of the ball, and its current open position
					ballDistance = Vector3.Distance (balls[ballIndex].transform.position, balls[ballIndex].origin);
					distanceDifference = Mathf.Abs(ballDistance - targetDistance);
					
					Debug.Log (string.Format("Ball Distance {0}", ballDistance));
					Debug.Log (string.Format("Ball Bounces {0}", balls[ballIndex].bounces.Count));
					
					ballIndex++;
					//iterate through the list until the force is large enough to get the ball over the target but no lager so as to get the ball to the same position as the target
				} while (ballIndex < balls.Count && ballDistance < targetDistance && distanceDifference > errorMargin);
				
				//go back one ball if the precise distance was not achieved
				ballIndex--;
				
				foreach (Ball ball in balls) {  Destroy (ball.gameObject); }
				
				//after enough attempts, accept a ball that is on target
				if (attempts > 5 && distanceDifference < errorMargin) {
					force += forceMod * ballIndex;
					break;
				}
				
				//reset the force to a lower one because balls hit target too soon
				if (ballIndex == 0) {
					// The first ball already reached the target, so the window moves down three
					// steps when five balls are fired.
					force -= forceMod * (balls.Count - 2);
				} 
				//up the force because an ideal force was not found within the range tested
				else if (ballIndex == balls.Count - 1) {
					force += forceMod * (balls.Count - 2);
				} 
				//refine the distance and try again to find an optimal force and distance
				else {
					// The ball before ballIndex fell short and ballIndex reached the target, so
					// that gap is split into five steps. With force 4, step 0.5 and ballIndex 2,
					// the next salvo covers 4.5 to 4.9 in steps of 0.1.
					float lowerForce = force + (forceMod * (ballIndex - 1));
					float upperForce = force + (forceMod * ballIndex);
					
					force = lowerForce;
					
					forceMod = (upperForce - lowerForce) / 5.0f; 
				}
				
				Debug.Log (string.Format("Attempt {0}", attempts));
				
				attempts++;
				
			} while(attempts < 10);
		} 

		//high powered passes need to be tested for height as a long thing in the air
		else if (passHeight >= 1 && passSpeed >= 4){
			
			float height = 0.5f;
			// This local shadows the field and is the step between salvo heights. Here the
			// direction's y is the height itself, not height / heightMod.
			float heightMod = 0.1f;
			double targetHeight = 1.5f;
			
			do {
				
				//fire a salvo at a fixed force with increasing heights
				FireTestSalvo (force, new Vector3[]{ new Vector3(targetVector.x, height, targetVector.z).normalized, new Vector3(targetVector.x, height + (heightMod * 1), targetVector.z).normalized, new Vector3(targetVector.x, height + (heightMod * 2), targetVector.z).normalized, new Vector3(targetVector.x, height + (heightMod * 3), targetVector.z).normalized, new Vector3(targetVector.x, height + (heightMod * 4), targetVector.z).normalized}, targetDistance);
				
				while (!IsSalvoComplete()) { yield return new WaitForSeconds(0.1f); }
				
				int ballIndex = 0;
				
				//get the height the ball is at when it passes the target range
				while (ballIndex < (balls.Count - 1) && balls[ballIndex].transform.position.y < 1.8) { Debug.Log (string.Format("Ball Height {0}", balls[ballIndex].transform.position.y)); ballIndex++; }
				
				//step back one ball if it went above the height limit
				if (ballIndex > 0 && balls[ballIndex].transform.position.y > 1.8) { ballIndex--; }
				
				Debug.Log("Using ball height at index: " + ballIndex);
				float ballHeight = balls[ballIndex].transform.position.y;
				
				foreach (Ball ball in balls) { Destroy (ball.gameObject); }
				
				Debug.Log(string.Format("Final Ball Height {0}", ballHeight));
				
				//when ball is at right height, form approx has been found, break
				if (ballHeight > 1 && ballHeight < 2){
					Debug.Log("Ball correct height");
					height += heightMod * ballIndex;
					Debug.Log("Height is: " + height);
					break;
				}
				
				Debug.Log("Adjusting heght");
				//lower the height because the ball crossed the target too soon
				if (ballIndex == 0){
					height -= heightMod * (balls.Count - 2);
				} 
				//raise the height because an ideal height was not found
				else if (ballIndex == balls.Count - 1){
					height += heightMod * (balls.Count - 2);
				} 
				//refine the height range and try again
				else {
					float lowerHeight = height + (heightMod * (ballIndex - 1));
					float upperHeight = height + (heightMod * ballIndex);
					
					height = lowerHeight;
					heightMod = (upperHeight - (lowerHeight)) / 5.0f;
				}
				
				attempts ++;
				
			} while (attempts < 10);
			
			ballAction.kickInfo.direction = new Vector3(targetVector.x, height, targetVector.z).normalized;
			
		}
		
		ballAction.kickInfo.force = force;

		bool adjustForceForDuration = false;

		// After the first pass, each pass adds 5 to the force until the measured duration drops
		// below targetDuration - 0.05. For a target of 2.0 it stops once the duration is under
		// 1.95. This only ends if more force shortens the trip.
		do {

			if (adjustForceForDuration){
				ballAction.kickInfo.force += 5.0f;
			}

			//to get an accurate duration time, have a test ball  travel the required path at decent speed, calculate the duration when the ball has stopped
			timing = true;
			Time.timeScale = timingSpeed;
			Ball timerBall = player.DoKick(ballAction.kickInfo, true);
		
			//length of action determines height and speed which determines time
			//length of time does not equate to force linearly
			while (!timerBall.inert) { yield return null; }
		
			ballAction.duration = timerBall.timer;
			Debug.Log ("Ball Duration: " + timerBall.timer);

			//add the duration of the associated player animation to the length of the kick
			if (ballAction.kickInfo.animation == KickInfo.AnimationType.throw2h || ballAction.kickInfo.animation == KickInfo.AnimationType.header) {
				// Headers and two-handed throws use the head animation length; every other
				// animation uses the kick length.
				ballAction.duration += Player.headAnimationDuration;

			} else {
				ballAction.duration += Player.kickAnimationDuration;
			}

			// Set on every pass, so the last measured duration decides the pause.
			ObjectManager.pitchManager.pauseAt = ObjectManager.pitchManager.timeLine + ballAction.duration;
			Destroy (timerBall.gameObject);

			adjustForceForDuration = true;
		
		} while (stopShort && targetDuration != 0.0f && targetDuration - 0.05 <= ballAction.duration);

		// Update only touches timeScale while testing, so it has to be reset here.
		Time.timeScale = 1.0f;
		timing = false;
		testing = false;
	}

	//SALVO METHODS
	private void FireTestSalvo(Vector3 direction, float[] forces, float targetDistance, bool stopShort, int expectedBounces, bool heightTest){
		// Replaces the list, so the previous salvo's balls must already be destroyed.
		balls = new List<Ball>();
		foreach(float force in forces){
			// Balls are added in the order of forces, which the index arithmetic in
			// GetForceAndDuration relies on.
			balls.Add(player.DoKick(new KickInfo(){force = force, direction = direction, kickType = stopShort ? KickInfo.KickType.hoof : KickInfo.KickType.pass, targetDistance = targetDistance, expectedBounces = expectedBounces}, true, heightTest));
		}
	}

	private void FireTestSalvo(float force, Vector3[] directions, float targetDistance){
		balls = new List<Ball>();
		foreach(Vector3 direction in directions){
			balls.Add(player.DoKick(new KickInfo(){force = force, direction = direction, targetDistance = targetDistance}, true, true));
		}
	}
	
	private bool IsSalvoComplete(){
		bool result = true;
		// An empty salvo counts as complete.
		foreach (Ball ball in balls) { result &= ball.inert; }
		return result;
	}
	
	private List<float> GetSalvoDistances(List<float> distances){
		foreach (Ball ball in balls) {
			float distance = Vector3.Distance (ball.origin, ball.transform.position);
			distances.Add(distance);
			// Distances are appended in firing order before each ball is destroyed.
			Destroy(ball.gameObject);
		}
		return distances;
	}
}
