/*
 * Drives the camera through a timed intro and then a chase view. It snaps to the vehicle's
 * open-door shot until elapsed game time reaches 1.01 seconds, then to the load-patient shot until
 * 4.51, and after that follows target from behind. CameraShake adds a decaying random wobble to
 * the chase rotation.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {	
	public Transform target;	
	public float distance = 10.0f;	
	public float height = 5.0f;	
	public float heightDamping = 2.0f;	
	public float rotationDamping = 3.0f;	
	private float shakeInt;
	private float decrease = 5f;
	private float magnitude = 0.025f;
	
	private CameraModes currentCameraMode;
	
	private Vector3 startPos;
	private Vector3 targetPos;
	
	private Quaternion startRotation;
	private Quaternion targetRotation;
	
	private Vehicle vehicle;
	
	public LayerMask layerToCheck;
	
	void Start()
	{
		currentCameraMode = CameraModes.OpenDoor;
		vehicle = FindObjectOfType(typeof(Vehicle)) as Vehicle;
		
		Vector3 pos = vehicle.cameraTransform1.position;
		startPos = new Vector3(pos.x,pos.y + 5, pos.z);
		
		startRotation = vehicle.cameraTransform1.rotation;
		startRotation.SetLookRotation(vehicle.transform.position - startPos, Vector3.up);
	}
	
	void FixedUpdate()
	{
		switch(currentCameraMode)
		{
			case CameraModes.OpenDoor:
				transform.position = vehicle.cameraTransformOpenDoor.position;
				transform.rotation = vehicle.cameraTransformOpenDoor.rotation;
				
				if(GameManager.Instance.GetElapsedTime() >= 1.01f)
				{
					currentCameraMode = CameraModes.LoadPatient;
				}
			break;
			
			case CameraModes.LoadPatient:
				transform.position = vehicle.cameraTransformLoadPatient.position;
				transform.rotation = vehicle.cameraTransformLoadPatient.rotation;
				
				if(GameManager.Instance.GetElapsedTime() >= 4.51f)
				{
					currentCameraMode = CameraModes.Normal;
				}
			break;
			
			case CameraModes.Normal:
				// With no target, such as when the camera switch has cleared it, the chase step
				// does nothing.
				if (!target)
				{
					return;
				}
				float wantedRotationAngle = target.eulerAngles.y;
				float wantedHeight = target.position.y + height;
				
				float currentRotationAngle = transform.eulerAngles.y;
				float currentHeight = transform.position.y;
				
				currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
				currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
				
				Quaternion currentRotation = Quaternion.Euler(target.transform.eulerAngles.x, currentRotationAngle, target.transform.eulerAngles.z);
				
				// The camera is placed distance behind the target along the damped yaw and aimed
				// at the target. It is then lifted by height along its own up axis.
				transform.position = target.position;
				
				transform.position -= currentRotation * Vector3.forward * distance;
				
				transform.LookAt(target);
				transform.position += transform.up * height;
				
				if(shakeInt < 0)
				{
					shakeInt = 0f;
				}
	
				// The shake decays exponentially: each step removes 5 × deltaTime of it. At 0.02
				// seconds per step, 0.25 becomes 0.225, then 0.2025.
				if(shakeInt != 0)
				{
					shakeInt -= decrease*shakeInt*Time.deltaTime;
				}
	
				Quaternion tempSmoothQuat = transform.rotation;
					
	
				if(shakeInt > 0)
				{
					// Each quaternion component is nudged by up to magnitude × intensity, which is
					// 0.00625 right after CameraShake.
					tempSmoothQuat.x += Random.Range(-magnitude*shakeInt,magnitude*shakeInt);
					tempSmoothQuat.y += Random.Range(-magnitude*shakeInt,magnitude*shakeInt);
					tempSmoothQuat.z += Random.Range(-magnitude*shakeInt,magnitude*shakeInt);
				}
				
				transform.rotation = tempSmoothQuat;
			break;
		}
	}
	
	public void CameraShake()
	{
		shakeInt = 0.25f;
	}
}
