using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Player car: wheel-collider drive with gear shifting based on RPM, steering from an accumulated
/// input, and a stack of passengers.
/// </summary>
public class PlayerVehicle : MonoBehaviour {
	
	const float MaxWheelRPM = 1500.0f;
	const float LOOP_SOUND_TIME = 2.7f; // in seconds - used to check when the vehicle's engine is idle
	const float DEFAULT_BRAKE_TORQUE = 10.0f;
	const float ACTIVE_BRAKE_TORQUE = 40.0f;
	const float MAX_STEER_ANG = 2800.0f;
	const float STEER_ADJUSTMENT_FACTOR = 0.025f;
	const float BRAKE_TIME = 1.0f;
	
	// The wheel collision prefabs
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;
	
	// List to store the passengers
	private List<GameObject> passengers;
	
	// Torque/Power definitions
	public float EngineTorque = 90.0f;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	
	private float MinWheelRPMForSound = 5.0f;
	
	// Factors for the gear ratios
	public float[] GearRatio;
	
	// Current gear for shifting
	public int CurrentGear = 0;
	
	// The engine RPM
	private float EngineRPM = 0.0f;
	
	// Time used to calculate when the vehicle's engine is idle
	float soundTimer;
	bool playingSound;
	bool startSoundPlayed;
	
	// Use this for initialization
	void Start () {
		passengers = new List<GameObject>();
		
		FrontLeftWheel.brakeTorque = DEFAULT_BRAKE_TORQUE;
		FrontRightWheel.brakeTorque = DEFAULT_BRAKE_TORQUE; 
		RearLeftWheel.brakeTorque = DEFAULT_BRAKE_TORQUE; 
		RearRightWheel.brakeTorque = DEFAULT_BRAKE_TORQUE; 
		
		soundTimer = LOOP_SOUND_TIME; // play start sound
		playingSound = false;
	}
	
	void Update()
	{
		// Driving begins only in the action phase, after the 4.01 s intro.
		if(Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase &&
		   Singleton<GameManager>.Instance.GetElapsedTime () >= 4.01f)
		{
			if(!startSoundPlayed)
			{
				SoundManager.Instance.PlaySound("sfx_engineStart",this.gameObject);
				SoundManager.Instance.PlayLoopedSound("sfx_running", Singleton<GameManager>.Instance.soundVolume);
				startSoundPlayed = true;
			}
			
			// Calculate the RPM using the rotation speed of the wheels. multiple by the gear ratio for the current gear
			EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm)/2 * GearRatio[CurrentGear];			
			
			
			// Shift the gears
			ShiftGears();
			
			soundTimer += Time.deltaTime;
			
			// Accelerate if the player hit gas
			if(Singleton<GameManager>.Instance.accelerating || Singleton<GameManager>.Instance.reversing)
			{
				if(Singleton<GameManager>.Instance.accelerating)
				{
					// Torque is divided by the ratio, so higher ratios give less torque.
					FrontLeftWheel.motorTorque 	= EngineTorque / GearRatio[CurrentGear];
					FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear];
					
					if(playingSound)
					{
						SoundManager.Instance.StopLoopedSound("sfx_reverse");
						playingSound = false;
					}
				}
				else if (Singleton<GameManager>.Instance.reversing)
				{
					if(!playingSound)
					{
						SoundManager.Instance.PlayLoopedSound("sfx_reverse", Singleton<GameManager>.Instance.soundVolume);
						playingSound = true;
					}
					FrontLeftWheel.motorTorque 	= EngineTorque / GearRatio[CurrentGear] * -1;
					FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -1;
				}
				
				// Above 1500 wheel RPM the torque is cut, which caps top speed.
				if(Mathf.Abs(FrontLeftWheel.rpm) > MaxWheelRPM || Mathf.Abs(FrontRightWheel.rpm) > MaxWheelRPM)  
				{
					FrontLeftWheel.motorTorque = 0;
					FrontRightWheel.motorTorque = 0;
				}
			}
			else // idle state, calculate start sound looping;
			{
				if(FrontLeftWheel.rpm < MinWheelRPMForSound)
				{				
					SoundManager.Instance.StopLoopedSound("sfx_reverse");
					playingSound = false;
				}
				// Set the motor torque to 0 since we aren't accelerating
				FrontLeftWheel.motorTorque = 0;
				FrontRightWheel.motorTorque = 0;
			}
			
			// Calculate the sign of the wheel rotation. If it's negative, we are rotating to the right direction.
			float signWheelRotationAngle = Mathf.Sign( -Singleton<GameManager>.Instance.acumWheelRotation );
			// Calculate the abs value of the wheel rotation. This will let us clamp the angle of the rotation for steer.
			float wheelRotationAngle = Mathf.Abs (Singleton<GameManager>.Instance.acumWheelRotation);
			
			// Both branches give the same value, so the steer limit does not depend on speed.
			float maxSteerAngle = rigidbody.velocity.magnitude > 5.0f ? MAX_STEER_ANG : MAX_STEER_ANG;
			
			// Get the resulted rotation step
			float rotationStep = signWheelRotationAngle * Mathf.Clamp (wheelRotationAngle, 0, maxSteerAngle);
			
			//Turn normally if moving forward
			if(FrontLeftWheel.rpm >= 0)
			{
				FrontLeftWheel.steerAngle = STEER_ADJUSTMENT_FACTOR * rotationStep;
				FrontRightWheel.steerAngle = STEER_ADJUSTMENT_FACTOR * rotationStep;
				RearLeftWheel.steerAngle = 0;
				RearRightWheel.steerAngle = 0;
			}
			else
			{
				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;
				RearLeftWheel.steerAngle = -(STEER_ADJUSTMENT_FACTOR * rotationStep);
				RearRightWheel.steerAngle = -(STEER_ADJUSTMENT_FACTOR * rotationStep);
			}
		}
	}
	
	void ShiftGears()
	{
		int AppropriateGear = CurrentGear;
		
		// Shifts to the lowest gear whose ratio keeps the RPM under the maximum; if none does, the
		// gear stays as it is.
		if(EngineRPM >= MaxEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
			for (int i = 0; i < GearRatio.Length; i++ ) 
			{
				if(FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		// Shifts to the highest gear whose ratio keeps the RPM above the minimum.
		if(EngineRPM <= MinEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
			for (int j = GearRatio.Length-1; j >=0; j-- ) 
			{
				if(FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM )
				{
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}
	
	public void PressBrake()
	{
		StartCoroutine("BrakeRoutine");
	}
	
	IEnumerator BrakeRoutine()
	{
		float elapsedTime = 0; 
		while(elapsedTime < BRAKE_TIME)
		{
			// The time is divided by BRAKE_TIME, so the loop lasts BRAKE_TIME seconds only when
			// BRAKE_TIME is 1.
			elapsedTime += Time.deltaTime / BRAKE_TIME;  
			FrontLeftWheel.brakeTorque += 0.25f * (Time.deltaTime / BRAKE_TIME);
			FrontRightWheel.brakeTorque += 0.25f * (Time.deltaTime / BRAKE_TIME);
			// Halving the speed every frame makes the stop depend on frame rate.
			rigidbody.velocity *= 0.5f;
			
			yield return null;
		}
		
		rigidbody.velocity = Vector3.zero;
		FrontLeftWheel.brakeTorque = DEFAULT_BRAKE_TORQUE;
		FrontRightWheel.brakeTorque = DEFAULT_BRAKE_TORQUE;
	}
	
	public void FullStop()
	{
		// Only the front wheels are braked; the gear resets to 0.
		FrontLeftWheel.brakeTorque = 1000f;
		FrontRightWheel.brakeTorque = 1000f;
		CurrentGear = 0;
	}
	
	public void ReleaseBrake()
	{
		StopCoroutine("BrakeRoutine");
		FrontLeftWheel.brakeTorque = DEFAULT_BRAKE_TORQUE;
		FrontRightWheel.brakeTorque = DEFAULT_BRAKE_TORQUE;
	}
	
	public float GetRPM()
	{
		return EngineRPM;
	}
	
	public void AddPassenger(GameObject passenger)
	{
		passengers.Add(passenger);
	}
	
	public int GetPassengerCount()
	{
		return passengers.Count;
	}
	
	/// <summary>
	/// Passengers leave last in, first out; returns null when there are none.
	/// </summary>
	public GameObject GetPassenger()
	{
		// If there are passengers, return the last one.
		if(passengers.Count > 0)
		{
			GameObject p = passengers[passengers.Count-1];
			passengers.RemoveAt(passengers.Count-1);
			return p;
		}
		
		return null;
	}
}
