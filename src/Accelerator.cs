/*
 * Drives the shared accelerating flag from a held on-screen button or the W key; while held it
 * also clears reversing, and accelerating drops only after 0.1 seconds with no input.
 */
using UnityEngine;

public class Accelerator : MonoBehaviour
{
	private const float ACCEL_WAIT_TIME = 0.1f;
	
	private float accelerationTimer = 0.0f;
	
	private bool buttonBeingPressed = false;
	
	private void OnPress(bool isPressed)
	{
		buttonBeingPressed = isPressed;
	}
	
	private void Update()
	{
		if (buttonBeingPressed || Input.GetKey(KeyCode.W))
		{
			Singleton<GameManager>.Instance.accelerating = true;
			Singleton<GameManager>.Instance.reversing = false;
			accelerationTimer = 0.0f;
		}
		else
		{
			accelerationTimer += Time.deltaTime;
			
			// The grace period keeps a brief gap in touch input from cutting acceleration, and the
			// flag check means the release is written once rather than on every idle frame.
			if(accelerationTimer > ACCEL_WAIT_TIME && Singleton<GameManager>.Instance.accelerating)
			{
				Singleton<GameManager>.Instance.accelerating = false;
			}
		}
	}
}
