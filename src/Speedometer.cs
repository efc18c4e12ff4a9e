using UnityEngine;

public class Speedometer : MonoBehaviour
{
	private GameObject vehicleGameObject;
	private UILabel myLabel;
	
	private float speedFactor = 28.5f;
	
	private void Start()
	{
		vehicleGameObject = GameObject.FindGameObjectWithTag("VEHICLE");
		myLabel = gameObject.GetComponent<UILabel>();
	}
	
	private void Update()
	{
		// Squares the speed: 30 m/s gives 900 / 28.5, shown as "32km/h".
		myLabel.text = ((vehicleGameObject.rigidbody.velocity.magnitude * 
			vehicleGameObject.rigidbody.velocity.magnitude
			/ speedFactor)).ToString("F0") + "km/h";
	}
}
