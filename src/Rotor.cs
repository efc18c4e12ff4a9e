/*
 * Spins about its local forward axis by the VEHICLE-tagged object's speed times speedFactor
 * radians per second.
 */
using UnityEngine;

public class Rotor : MonoBehaviour {

	GameObject	parentVehicle;
	private float speedFactor = -0.25f;
	
	void Start()
	{
		parentVehicle = GameObject.FindGameObjectWithTag("VEHICLE");
	}

	void Update () 
	{
		transform.Rotate( Vector3.forward , Time.deltaTime * parentVehicle.rigidbody.velocity.magnitude * speedFactor * Mathf.Rad2Deg );
	}
}
