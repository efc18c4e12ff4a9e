/*
 * Turns an on-screen steering wheel by touch drags or the A and D keys, keeping a shared total of
 * degrees turned within ±720 on the game manager. Each input records the wheel's angle and that
 * total at that moment. While the wheel isn't held, Update eases both back to zero over half a
 * second. The keys and the return swing act only during the action phase; drags apply at any time.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
	private const float TIME_TO_RESET_ANGLE = 0.5f;
	private const float TIME_TO_START_LERP = 0.1f;
	private const float TOTAL_LERP_TIME = 0.5f;
	
	public float speed = 0.25f;
	private const float MAX_ACUM_ANGLE = 720.0f;

	private bool isPressed = false;
	
	private bool lerpToZero = false;
	private float timeToLerp = 0.0f;
	private float lerpStartAngle = 0.0f;
	private float lerpStartAcum = 0.0f;
	
	private void OnDrag(Vector2 delta)
	{
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		
		//Change direction if the world position of the screen space point
		//is right or left relative to our GameObject
		if(UICamera.lastHit.point.x < transform.position.x)
		{
			delta.y = -delta.y;
		}
		if(UICamera.lastHit.point.y > transform.position.y)
		{
			delta.x = -delta.x;
		}
		
		// Both drag axes add to one turn amount, and the flips above make circling the wheel count
		// the same way on every side; with speed 0.25, a drag of (8, 4) turns it 3 degrees.
		float velocity =  delta.x * speed + delta.y * speed;
		
		// A turn that would bring the total to 720 degrees or beyond in either direction is
		// dropped whole rather than clipped.
		if(Mathf.Abs(Singleton<GameManager>.Instance.acumWheelRotation + velocity) < MAX_ACUM_ANGLE)
		{
			transform.localRotation = Quaternion.Euler(0.0f, 0.0f, velocity) * transform.localRotation;
			
			Singleton<GameManager>.Instance.acumWheelRotation += velocity;
		}
		
		// Dragging cancels any return swing; releasing the wheel restarts it from the pose
		// recorded here.
		lerpToZero = false;
		timeToLerp = 0.0f;
		
		lerpStartAngle = transform.localRotation.eulerAngles.z;
		lerpStartAcum = Singleton<GameManager>.Instance.acumWheelRotation;
	}
	
	private void OnPress(bool isPressed)
	{
		if(!isPressed)
		{
			lerpToZero = true;
		}
		
		this.isPressed = isPressed;
	}
	
	private void Update()
	{
		if(Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
		{
			if(Input.GetKey(KeyCode.A))
			{
				// A fixed step per frame, 37.5 degrees at the default speed of 0.25.
				float velocity = 150.0f * speed;
				
				if(Mathf.Abs(Singleton<GameManager>.Instance.acumWheelRotation + velocity) < MAX_ACUM_ANGLE)
				{
					transform.localRotation = Quaternion.Euler(0.0f, 0.0f, velocity) 
																			* transform.localRotation;
					
					Singleton<GameManager>.Instance.acumWheelRotation += velocity;
				}
				
				// Arms the return swing so the wheel recentres as soon as the key is let go.
				lerpToZero = true;
				timeToLerp = 0.0f;
				
				lerpStartAngle = transform.localRotation.eulerAngles.z;
				lerpStartAcum = Singleton<GameManager>.Instance.acumWheelRotation;
			}
			else if(Input.GetKey(KeyCode.D))
			{
				float velocity =  -150.0f * speed;
				
				if(Mathf.Abs(Singleton<GameManager>.Instance.acumWheelRotation + velocity) < MAX_ACUM_ANGLE)
				{
					transform.localRotation = Quaternion.Euler(0.0f, 0.0f, velocity) 
																			* transform.localRotation;
					
					Singleton<GameManager>.Instance.acumWheelRotation += velocity;
				}
				
				lerpToZero = true;
				timeToLerp = 0.0f;
				
				lerpStartAngle = transform.localRotation.eulerAngles.z;
				lerpStartAcum = Singleton<GameManager>.Instance.acumWheelRotation;
			}
			else if(!isPressed && lerpToZero && timeToLerp <= 1.0f)
			{
				// timeToLerp climbs from 0 to 1 over TOTAL_LERP_TIME, so the swing takes 0.5
				// seconds, and the check above stops it once the value passes 1.
				timeToLerp += (Time.deltaTime / TOTAL_LERP_TIME);
				
				float z = transform.localRotation.eulerAngles.z;
				
				// eulerAngles.z lies in 0..360, so the sign of the total picks the target: a
				// positive total swings the angle down to 0, and a negative one swings, for
				// example, 330 up to 360.
				if(lerpStartAcum > 0.0f)
				{
					z = Mathf.Lerp(lerpStartAngle, 0.0f, timeToLerp);
				}
				else
				{
					z = Mathf.Lerp(lerpStartAngle, 360.0f, timeToLerp);
				}
				
				transform.localRotation = Quaternion.Euler(0.0f, 0.0f, z);
				
				// The total eases to zero by the same fraction, so the wheel and the total reach
				// rest together.
				Singleton<GameManager>.Instance.acumWheelRotation 
						= Mathf.Lerp(lerpStartAcum, 0.0f, timeToLerp);
			}
		}
	}
}
