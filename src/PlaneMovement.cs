using UnityEngine;
using System.Collections;

/// <summary>
/// Plane controller: throttle force, speed-based lift, eased bank, pitch and yaw, and landing gear
/// driven by height.
/// </summary>
public class PlaneMovement : MonoBehaviour {

	private const float maxThrottleSpeed = 75000.0f;
	private const float minAirThrottleSpeed = 5000.0f;
	private const float maxBankingAngle = 40.0f;
	private const float maxPitchAngle = 20.0f;
	private const float maxYawAngle = 0.0f;
	private const float maxPlaneSpeed = 20.0f;
	/// <summary>
	/// Not read by this class.
	/// </summary>
	private const float maxPlaneSpeedForRotation = 100.0f;
	private const float minDrag = 0.0f;
	private const float maxDrag = 5.0f;
	private const float maxVelocity = 200.0f;
	
	public bool startFlying = false;

	public float throttleForce = 1.0f;
	public float liftForce = 1.0f;
	public float bankingForce = 1.0f;
	public float pitchForce = 1.0f;
	public float yawForce = 1.0f;

	public LayerMask colisionLayerMask;
	
	private float throttleSpeed;
	private float planeSpeed;
	private float clampedPlaneSpeed;

	// We use damped speeds in order to 'smooth' the transition between input changes.
	private float dampedthrottleSpeed;

	private float bankingRotation;
	private float dampedRotation;
	private float pitchTorque;
	private float yawTorque;

	// This simulates the realistic concept of lowering speed when yawing to compensate drag inducing banking.
	private float yawFromRotationTorque;
	private float dampedYaw;
	private float dampedPitch;
	
	Rigidbody myRigidBody;
	
	private float distanceFromGround;
	public bool earthbound;
	private bool wheelsUp;

	private bool playingEngineSound;
	public Animation raisedWheelsAnim;	
	/// <summary>
	/// Indexed by currentLevelIndex - 1, so it covers levels 1 to 20; levels 16 to 20 raise the
	/// gear at 6 units instead of 4.
	/// </summary>
	private float[] planeHeightByLevel = {4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 6, 6, 6, 6, 6}; 	// Altura el avión antes de agarrarse a la pista.

	
	void Start()
	{
		myRigidBody = this.rigidbody;
		// The gear check runs for the whole life of the object, airborne or not.
		StartCoroutine(CheckLandingGearRoutine());

		if(startFlying)
		{
			// Half of maxThrottleSpeed (75000), so a plane that starts in the air already has
			// cruising thrust.
			throttleSpeed = 37500.0f;
			dampedthrottleSpeed = throttleSpeed;
			dampedthrottleSpeed = Mathf.Clamp(dampedthrottleSpeed, 0.0f, maxThrottleSpeed);
			myRigidBody.AddForce(transform.forward * dampedthrottleSpeed);
			
			Vector3 adjustedVelocity = new Vector3(myRigidBody.velocity.x, 0, myRigidBody.velocity.z);
			// Drag scales with horizontal speed: 100 units per second out of 200 gives drag 2.5.
			myRigidBody.drag = Mathf.Lerp(minDrag, maxDrag, adjustedVelocity.magnitude / maxVelocity);
			myRigidBody.AddForce(transform.up * liftForce * Mathf.Clamp(
				Vector3.Project(myRigidBody.velocity, transform.forward).magnitude, 0.0f, 50.0f
				));
			
			earthbound = false;
			StartCoroutine(WaitAndPlaySounds());
		}
		else
		{
			// A plane on the ground starts with no thrust; the throttle builds from user input.
			earthbound = true;
			throttleSpeed = 0.0f;
			myRigidBody.velocity = Vector3.zero;
		}
	}

	void FixedUpdate()
	{		
		// Cache speed & direction variables.
		planeSpeed = myRigidBody.velocity.magnitude;

		// It will be used to simulate a more conservative plane when it reaches certain high enough speed.
		clampedPlaneSpeed = Mathf.Clamp(planeSpeed, 0.0f, maxPlaneSpeed);

		// Adjust current throttle speed.
		// This can be substituted to a force-based input method.
		if (Input.GetKey(KeyCode.UpArrow))
		{
			throttleSpeed += throttleForce * 5;
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			throttleSpeed -= throttleForce * 5;
		}
		
		if (earthbound)
		{
			// On the ground the throttle eases in 0.1 × deltaTime of the gap per step, slower than
			// the 0.25 used in the air.
			dampedthrottleSpeed = Mathf.Lerp(dampedthrottleSpeed, throttleSpeed, Time.deltaTime * 0.1f);
		}
		else
		{
			dampedthrottleSpeed = Mathf.Lerp(dampedthrottleSpeed, throttleSpeed, Time.deltaTime * 0.25f);
		}
		
		// Make sure it doesn't overflow it's maximum value.
		dampedthrottleSpeed = Mathf.Clamp(dampedthrottleSpeed, earthbound ? 0.0f : minAirThrottleSpeed, maxThrottleSpeed);
		
		// Apply the velocity to the forward of the plane.
		myRigidBody.AddForce(transform.forward * dampedthrottleSpeed);

		// The take-off sound begins only for a ground start, on the first step with a non-zero
		// throttle.
		if (!startFlying && throttleSpeed != 0.0f && !playingEngineSound)
		{
			SoundManager.Instance.PlaySound("sfx_takeOffStart", this.gameObject);
			StartCoroutine(StartTakeOffLoop());
			playingEngineSound = true;
		}
		
		// Artifically add drag to simulate plane speeds while not flying.
		Vector3 adjustedVelocity = new Vector3(myRigidBody.velocity.x, 0, myRigidBody.velocity.z);
		// Drag rises with horizontal speed, up to 5 at 200 units per second, which caps top speed
		// without a hard limit.
		myRigidBody.drag = Mathf.Lerp(minDrag, maxDrag, adjustedVelocity.magnitude / maxVelocity);
		
		// Apply the lift on the plane.
		if (earthbound)
		{
			// Lift grows with forward speed but is capped at 30; on the ground the factor is 0.1,
			// so only 300 units per second reaches the cap.
			myRigidBody.AddForce(transform.up * liftForce * Mathf.Clamp(
				Vector3.Project(myRigidBody.velocity, transform.forward).magnitude * 0.1f, 0.0f, 30.0f
				));
		}
		else
		{
			// In the air the factor of 1.25 reaches the cap of 30 at 24 units per second.
			myRigidBody.AddForce(transform.up * liftForce * Mathf.Clamp(
				Vector3.Project(myRigidBody.velocity, transform.forward).magnitude * 1.25f, 0.0f, 30.0f
				));
		}

		// Maps a roll angle from 0..360 to -180..180, so a roll of 350 reads as -10.
		float currentAngle = 
			transform.rotation.eulerAngles.z > 180? transform.rotation.eulerAngles.z - 360 : transform.rotation.eulerAngles.z;
		
		dampedRotation = Mathf.Lerp(dampedRotation, bankingRotation, Time.deltaTime * 2.0f);

		// Writing the Euler angles directly overrides any roll the physics gave the body.
		transform.eulerAngles = 
			new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, dampedRotation);

		// Apply banking paramenters.
		if (bankingRotation >= 0)
		{
			if (currentAngle > 0)
			{
				// Yaw from banking grows with the square of the angle: at 20 degrees and speed 20,
				// it is -yawForce × 20 × 400 × 0.0025 = -20 × yawForce.
				yawFromRotationTorque = -yawForce * clampedPlaneSpeed * currentAngle * currentAngle *  0.0025f;
			}
			else
			{
				// While the bank is on the other side of the target, the yaw from banking fades
				// out instead of reversing at once.
				yawFromRotationTorque = Mathf.Lerp(yawFromRotationTorque, 0, Time.deltaTime * 5.0f);
			}
		}
		else if (bankingRotation < 0)
		{
			if (currentAngle < 0)
			{
				yawFromRotationTorque = yawForce * clampedPlaneSpeed * -currentAngle * -currentAngle *  0.0025f;
			}
			else
			{
				yawFromRotationTorque = Mathf.Lerp(yawFromRotationTorque, 0, Time.deltaTime * 5.0f);
			}
		}
		
		// Rotate on the pitch.
		if (Input.GetKey(KeyCode.W))
		{
			// Pitch is set to an absolute angle rather than added; the key sets the target and
			// dampedPitch eases toward it.
			pitchTorque = pitchForce * clampedPlaneSpeed * clampedPlaneSpeed * 0.02f;
		}
		else if(Input.GetKey(KeyCode.S))
		{
			pitchTorque = -pitchForce * clampedPlaneSpeed * clampedPlaneSpeed * 0.02f;
		}
		dampedPitch = Mathf.Lerp(dampedPitch, pitchTorque, Time.deltaTime * 2.0f);
		// Pitch is written as an absolute X angle, so a keyboard target of 0.02 × speed² (8 at
		// speed 20) is an angle in degrees.
		transform.eulerAngles = new Vector3(dampedPitch, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);

		// Rotate on the yaw, while conserving the momentum created from banking.
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			yawTorque = -yawForce * clampedPlaneSpeed;
		}
		else if(Input.GetKey(KeyCode.RightArrow))
		{
			yawTorque = yawForce * clampedPlaneSpeed;
		}
		
		// The yaw target is the sum of the yaw from banking and the direct yaw input, so both
		// effects add together.
		dampedYaw = Mathf.Lerp(dampedYaw, yawFromRotationTorque + yawTorque, Time.deltaTime * 5.0f);
		// The factor of 0.0001 keeps the turn per physics step small.
		transform.Rotate(Vector3.up, dampedYaw * 0.0001f * Mathf.Rad2Deg);
	}

	public void SetThrottleSpeed(float percentage)
	{
		// percentage is expected to be between 0 and 1; 0.5 gives 37500.
		throttleSpeed = maxThrottleSpeed * percentage;
	}

	/// <summary>
	/// percentage is expected to be between -1 and 1; 0 also clears the yaw from banking so the
	/// turn stops at once.
	/// </summary>
	public void SetBankingRotation(float percentage)
	{
		if(percentage != 0)
		{
			// Note: this is a 'weak' implementation, currently if the plane is at low to the ground(plane height) is clamped
			// only by the distance between then ground and the plane.
			if(distanceFromGround < 10.0f)
			{
				// Close to the ground the bank also scales with speed: at 150 units per second,
				// full input gives 40 × 0.5 = 20 degrees.
				bankingRotation = percentage * maxBankingAngle * (myRigidBody.velocity.magnitude / 300.0f);
			}
			else
			{
				bankingRotation = percentage * maxBankingAngle;
			}
		}
		else
		{
			yawFromRotationTorque = 0;
			bankingRotation = 0;
		}
	}

	public void SetPitchTorque(float percentage)
	{
		// Reduce the pitch input based on how close it is to the ground. But be kind with it.
		if(distanceFromGround < 30.0f)
		{
			// Levels from 10 on divide by 15.5 instead of 7.5, so pitch near the ground is weaker
			// there.
			if(Singleton<GameManager>.Instance.currentLevelIndex < 10)
			{
				// At a height of 0 the pitch is 20% of full; at 7.5 units it is 40%.
				pitchTorque = percentage * maxPitchAngle * 0.2f * (1 + distanceFromGround / 7.5f);
			}
			else
			{
				pitchTorque = percentage * maxPitchAngle * 0.2f * (1 + distanceFromGround / 15.5f);
			}
		}
		else
		{
			pitchTorque = percentage * maxPitchAngle;
		}
	}

	public void SetYawTorque(float torque)
	{
		// Filtering mouse movement.
		if( torque < -0.015f || torque > 0.015f)
		{
			yawTorque = yawForce * clampedPlaneSpeed * Mathf.Sign(torque) * 0.5f;
		}
		else
		{
			yawTorque = 0.0f;
		}
	}

	/// <summary>
	/// Touching an obstacle marks the plane as on the ground, which changes how throttle and lift
	/// behave.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "OBSTACLE")
		{
			earthbound = true;
			StartCoroutine(ShakeRoutine());
		}
	}
	
	void OnCollisionExit(Collision collision)
	{
		if(collision.gameObject.tag == "OBSTACLE")
		{
			earthbound = false;
		}
	}
	
	IEnumerator ShakeRoutine()
	{
		// The shake fires only if the plane is still touching something after 0.1 s, so brief
		// contacts do not shake the camera.
		yield return new WaitForSeconds(0.1f);
		if(earthbound)
			Camera.main.GetComponent<SmoothFollow>().CameraShake();
	}
	
	IEnumerator CheckLandingGearRoutine()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.1f);

			// The ray starts 0.1 above the origin and points along the plane's down axis, so the
			// measured height follows the plane's tilt.
			var ray = new Ray(transform.position + new Vector3(0, 0.1f, 0), transform.up * -1);
			
			RaycastHit hitInfo;
			if(Physics.Raycast(
				ray,
				out hitInfo,
				10.0f,
				colisionLayerMask))
			{
				distanceFromGround = hitInfo.distance;
			}
			else
			{
				// A miss within 10 units is treated as 30, which is above every gear height and
				// the pitch limit.
				distanceFromGround = 30;
			}
			// currentLevelIndex is expected to be 1-based; 0 or more than 20 is out of range.
			if(distanceFromGround > planeHeightByLevel[Singleton<GameManager>.Instance.currentLevelIndex-1])
			{
				if(!wheelsUp)
				{
					raisedWheelsAnim["subidaDeRuedas"].speed = 1.0f;
					raisedWheelsAnim.Play();
					wheelsUp = true;
				}
			}
			else if(wheelsUp)
			{
				wheelsUp = false;
				// Playing the clip at speed -1 runs it backward, which lowers the gear.
				raisedWheelsAnim["subidaDeRuedas"].speed = -1.0f;
				raisedWheelsAnim.Play();
			}
		}
	}
	
	IEnumerator WaitAndPlaySounds()
	{		
		yield return new WaitForSeconds(2.0f);
		playingEngineSound = true;
		SoundManager.Instance.PlayLoopedSound("sfx_takeOffLoop");
	}

	IEnumerator StartTakeOffLoop()
	{
		
		// Waits 6.59 s before starting the loop sound.
		yield return new WaitForSeconds(6.59f);
		SoundManager.Instance.PlayLoopedSound("sfx_takeOffLoop");
		playingEngineSound = true;
	}
}
