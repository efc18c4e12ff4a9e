/*
 * When a VEHICLE_COLLIDER-tagged collider enters, every listed ObstacleVehicle is activated; a
 * later entry simply sets the same flags again.
 */
using UnityEngine;

public class StartVehiclesTrigger : MonoBehaviour {

	public GameObject[] vehiclesToStart;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "VEHICLE_COLLIDER")
		{
			foreach(GameObject vehicle in vehiclesToStart)
			{
				vehicle.GetComponent<ObstacleVehicle>().isActivated = true;
			}
		}
	}
}
