/*
 * Steers and propels a ship toward targetPosition during each physics step. FixedUpdate calls
 * MoveShip with a multiplier of 3.5 right after StartSprint, falling linearly to 1 over
 * sprintDuration. It then feeds the turning speed and any speed gain into ShipRebound as tilt.
 * MoveShip eases the heading toward the target and accelerates harder the more directly the ship
 * faces it. Within minDistanceToTarget the ship coasts to a stop instead. SetSpeedAndTurning lets
 * received network state overwrite speed and turning.
 */
using UnityEngine;

public class ShipMovement : MonoBehaviour {

	private void Start ()
	{
		// Shop and menu scenes only display the ship; disabling the component stops FixedUpdate.
		if (Application.loadedLevelName == "ShipShop" || Application.loadedLevelName == "MainMenu")
			this.enabled = false;
		
		shipRebound = GetComponent<ShipRebound>();
	}
	
	public float speedByMaxSpeed
	{
		// The speed cap is maxSpeed times collisionMultiplier times the sprint multiplier, so this
		// ratio can exceed 1 while sprinting.
		get { return this.currentSpeed / this.maxSpeed; }
	}
	
	public float currentDeltaSpeed
	{
		// This is the speed change made by the last MoveShip call, times 10. It is positive while
		// accelerating.
		get { return (this.currentSpeed - this.oldSpeed) * 10; }
	}
	
	public float[] speedAndTurning
	{
		get 
		{ 
			float[] speedAndTurning = new float[2];
			speedAndTurning[0] = this.currentSpeed;
			speedAndTurning[1] = this.currentTurningSpeed;
			return speedAndTurning;
		}
	}
	
	void FixedUpdate () {
		Transform movedShip;
		if (Time.time < sprintUntillTime)
		{
			float multiplier = 1 + sprintMultiplier * ((sprintUntillTime - Time.time) / sprintDuration);
			movedShip = MoveShip(transform, Time.deltaTime, multiplier);
		}
		else
		{
			movedShip = MoveShip(transform, Time.deltaTime, 1);
		}
		transform.position = movedShip.position;
		transform.rotation = movedShip.rotation;
		
		shipRebound.AddForce(Vector3.left * this.currentTurningSpeed * sidewaysForce * Time.deltaTime);
		// The clamp keeps braking from tilting the visuals; only acceleration does.
		shipRebound.AddForce(-Vector3.forward * Time.deltaTime * Mathf.Clamp(this.currentDeltaSpeed, 0, 10000) * forwardForce);
	}
	
	public float currentSpeed;
	public float currentTurningSpeed;
	
	public Vector3 targetPosition;
	public float speed;
	public float maxSpeed;
	public float waterResistance;
	public float turningSpeed;
	public float minDistanceToTarget;

	[HideInInspector] public bool moving;
	
	private Vector3 destination;
	private Quaternion compass;
	private float oldSpeed;
	private float angleDelta;
	private float angleDotProduct;
	public bool visualDebug;
	
	private ShipRebound shipRebound;
	
	public float sidewaysForce;
	public float forwardForce;
	
	public float sprintUntillTime = 0.0f;
	[HideInInspector] public float nextSprintTime = 0.0f;
	private float sprintMultiplier = 2.5f;
	private float sprintDuration = 1f;
	public float sprintCoolDown = 5f;
	
	public void StartSprint ()
	{
		// Requests during cooldown are ignored. For example, a sprint at time 10 with a cooldown
		// of 5 blocks the next one until after 15.
		if (Time.time > this.nextSprintTime)
		{
			this.sprintUntillTime = Time.time + this.sprintDuration;
			this.nextSprintTime = Time.time + this.sprintCoolDown;
		}
	}
	
	[HideInInspector] public float collisionMultiplier = 1f;
	
	Transform MoveShip(Transform origin,float delta, float multiplier)
	{
		oldSpeed = currentSpeed;
		Vector3 from = origin.position;
		bool moveShip = Vector3.Distance(from, targetPosition) > minDistanceToTarget;
		if (moveShip) {
			moving = true;
			compass.SetLookRotation(targetPosition-from);
			
			Vector3 originEulerAngle = origin.eulerAngles; //From this
			
			float originAngle = originEulerAngle.y; //To this that we can use
			float destinationOfPointAngle = compass.eulerAngles.y;
			// Raw Euler difference with no wrapping: 350 against 10 gives 340, but the Abs below
			// turns 340 into the same 0.889 as 20.
			float deltaAngle = Mathf.Abs(originAngle - destinationOfPointAngle);
			// Alignment factor: a difference of 0 gives 1, 90 gives 0.5, and 180 gives 0.
			angleDotProduct = Mathf.Abs(1f - deltaAngle/180); 
			// currentTurningSpeed is the damper's velocity, updated by reference. The smoothing
			// time is 0.5 seconds and turningSpeed caps the rate.
			angleDelta = Mathf.SmoothDampAngle(originAngle, destinationOfPointAngle, ref currentTurningSpeed,0.5f,turningSpeed, delta);
			origin.rotation = Quaternion.Euler(0,angleDelta,0);
			currentSpeed += speed * multiplier * angleDotProduct * delta;
			currentSpeed = Mathf.Clamp(currentSpeed,0f, maxSpeed * collisionMultiplier * multiplier);
		}
		else {
			moving = false;
			// Snapping the target to the current position keeps the ship in this branch until a
			// new target is set.
			targetPosition = origin.position;
			currentSpeed -= waterResistance * delta;
			currentSpeed = Mathf.Clamp(currentSpeed, 0f, maxSpeed * collisionMultiplier * multiplier);
			currentTurningSpeed = 0f;
		}
			
		Vector3 originPosition = origin.position;
		originPosition.y = 0f;
		// Height is flattened to 0 and the ship then steps along its new forward. The passed
		// transform is moved directly and then returned.
		origin.position = originPosition + origin.forward * currentSpeed * delta;
		
		return origin;
	}
	
	public void SetSpeedAndTurning (float newSpeed, float newTurningSpeed)
	{
		currentSpeed = newSpeed;
		currentTurningSpeed = newTurningSpeed;
	}
}
