/*
 * Shows the tagged vehicle's rigidbody speed each frame as a whole number of km/h.
 */
using UnityEngine;

public class Speedometer : MonoBehaviour
{
	private GameObject vehicleGameObject;
	private UILabel myLabel;
	
	private float speedFactor = 3.6f;
	
	private void Start()
	{
		// The vehicle is looked up by tag only once, so it must already exist when this starts.
		vehicleGameObject = GameObject.FindGameObjectWithTag("VEHICLE");
		myLabel = gameObject.GetComponent<UILabel>();
	}
	
	private void Update()
	{
		// Converts m/s to km/h: 30 m/s is shown as "108km/h".
		myLabel.text = (vehicleGameObject.rigidbody.velocity.magnitude * speedFactor).ToString("F0") + "km/h";
	}
}
