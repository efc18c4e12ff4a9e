/*
 * Switches the main camera between a chase view driven by SmoothFollow (index 0) and a view fixed
 * to the vehicle at cameraTransform2 (index 1). The index lives on GameManager, so Start reapplies
 * the stored view in a new scene and OnClick toggles it. Both use the vehicle reference that Start
 * finds by the VEHICLE tag.
 */
using UnityEngine;

public class ButtonSwitchCamera : MonoBehaviour 
{
	private Vehicle vehicle;
	
	// Use this for initialization
	void Start () 
	{
		vehicle = GameObject.FindGameObjectWithTag("VEHICLE").GetComponent<Vehicle>();
		
		if(GameManager.Instance.GetCurrentCameraIndex() == 1)
		{
			// Clearing the follow target makes SmoothFollow's chase step do nothing. Parenting to
			// the vehicle then keeps the camera at cameraTransform2 as the vehicle moves.
			Camera.main.GetComponent<SmoothFollow>().target = null;
			Camera.main.transform.position = vehicle.cameraTransform2.position;
			Camera.main.transform.rotation = vehicle.cameraTransform2.rotation;
			
			Camera.main.transform.parent = vehicle.transform;
		}
		else if(GameManager.Instance.GetCurrentCameraIndex() == 0)
		{				
			Camera.main.GetComponent<SmoothFollow>().target = vehicle.cameraTarget.transform;
			// The per-level distance and height tables are indexed from zero, so level 1 uses
			// entry 0.
			Camera.main.GetComponent<SmoothFollow>().distance = Constants.CAMERA_DISTANCE_PER_LEVEL[GameManager.Instance.currentLevelIndex-1];             
			Camera.main.GetComponent<SmoothFollow>().height = Constants.CAMERA_HEIGHT_PER_LEVEL[GameManager.Instance.currentLevelIndex-1];
			
			Camera.main.transform.parent = null;
			Camera.main.transform.position = vehicle.cameraTransform1.position;
			Camera.main.transform.rotation = vehicle.cameraTransform1.rotation;
		}
	}
	
	void OnClick()
	{
		if(GameManager.Instance.GetCurrentCameraIndex() == 0)
		{
			GameManager.Instance.SetCurrentCameraIndex(1);
		
			Camera.main.GetComponent<SmoothFollow>().target = null;
			Camera.main.transform.position = vehicle.cameraTransform2.position;
			Camera.main.transform.rotation = vehicle.cameraTransform2.rotation;
			
			Camera.main.transform.parent = vehicle.transform;
		}
		else if(GameManager.Instance.GetCurrentCameraIndex() == 1)
		{
			GameManager.Instance.SetCurrentCameraIndex(0);
			
			Camera.main.GetComponent<SmoothFollow>().target = vehicle.cameraTarget.transform;
			Camera.main.GetComponent<SmoothFollow>().distance = Constants.CAMERA_DISTANCE_PER_LEVEL[GameManager.Instance.currentLevelIndex-1];             
			Camera.main.GetComponent<SmoothFollow>().height = Constants.CAMERA_HEIGHT_PER_LEVEL[GameManager.Instance.currentLevelIndex-1];
			
			Camera.main.transform.parent = null;
			Camera.main.transform.position = vehicle.cameraTransform1.position;
			Camera.main.transform.rotation = vehicle.cameraTransform1.rotation;
		}
	}
}
