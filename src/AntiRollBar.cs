/*
 * Moves force between the two wheels of one axle each physics step to resist body roll; travel is
 * the fraction of suspension extended, 1.0 when airborne.
 */
using UnityEngine;

public class AntiRollBar : MonoBehaviour {

	public WheelCollider WheelL,WheelR;
	public float AntiRoll = 5000.0f;
	
	void FixedUpdate ()
	{
		WheelHit hit = new WheelHit();
		
		float travelL = 1.0f;
        float travelR = 1.0f;
		
		var groundedL = WheelL.GetGroundHit(out hit);
		if(groundedL) 
			travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y - WheelL.radius) / WheelL.suspensionDistance; 
		
		var groundedR = WheelR.GetGroundHit(out hit); 
		if(groundedR) 
			travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y - WheelR.radius) / WheelR.suspensionDistance; 
		
		// Example: travel 0.3 left and 0.5 right with AntiRoll 5000 gives -1000, pushing the left
		// wheel up and the right down.
		var antiRollForce = (travelL- travelR) * AntiRoll;
		
		if(groundedL) 
			rigidbody.AddForceAtPosition(WheelL.transform.up * -antiRollForce, WheelL.transform.position);
		
		if(groundedR) 
			rigidbody.AddForceAtPosition(WheelR.transform.up * antiRollForce, WheelR.transform.position);
	}
}
