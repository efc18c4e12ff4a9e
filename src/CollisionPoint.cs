using UnityEngine;

/// <summary>
/// One of the sensor points a goal area polls; it only tracks whether a "VEHICLE_COLLIDER"
/// currently overlaps it.
/// </summary>
public class CollisionPoint : MonoBehaviour {
	
	// Returns true if the vehicle collider is over this point.
	public bool isVehicleOver;
	
	void OnTriggerEnter(Collider other)
	{
		// Is this collider on the list?
		if(other.gameObject.tag == "VEHICLE_COLLIDER")
		{
			// Stays true until the matching exit event, so two overlapping vehicle colliders
			// leaving one at a time clear it early.
			isVehicleOver = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		// Is this collider on the list?
		if(other.gameObject.tag == "VEHICLE_COLLIDER")
		{
			isVehicleOver = false;
		}
	}
}
