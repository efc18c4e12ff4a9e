/*
 * Drives forward at 1.5 units per second while activated; any collision switches it off.
 */
using UnityEngine;

public class ObstacleVehicle : MonoBehaviour
{
	public bool isActivated;
	
	void FixedUpdate()
	{
		if(isActivated)
		{
			this.rigidbody.velocity = this.transform.forward * 1.5f;
		}
	}
	
	void OnCollisionEnter()
	{
		isActivated = false;
	}
}
