/*
 * Works like the accelerator for reverse: the S key or a held button sets reversing and clears
 * accelerating, and reversing is released only after 0.1 seconds with no input.
 */
using UnityEngine;

public class Brake : MonoBehaviour
{
	private const float BRAKE_WAIT_TIME = 0.1f;
	
	private PlayerVehicle vehicle;
	
	private bool buttonBeingPressed = false;
	
	private float brakeTimer = 0.0f;

	private void Start()
	{
	}
	
	private void OnPress(bool isPressed)
	{
		buttonBeingPressed = isPressed;
	}
	
	private void Update()
	{
		if (Input.GetKey(KeyCode.S) || buttonBeingPressed)
		{
			Singleton<GameManager>.Instance.reversing = true;
			Singleton<GameManager>.Instance.accelerating = false;
			brakeTimer = 0.0f;
		}
		else
		{
			brakeTimer += Time.deltaTime;
			
			// Once reversing is already off, nothing more is written, so the release happens once
			// rather than on each idle frame.
			if(brakeTimer > BRAKE_WAIT_TIME && Singleton<GameManager>.Instance.reversing)
			{
				Singleton<GameManager>.Instance.reversing = false;
			}
		}
	}
}
