/*
 * Holds inspector settings for an AI car; its Start and trigger handlers do nothing.
 */
using UnityEngine;

public class BrakeZone : MonoBehaviour {

	public GameObject AICar;
	public float brakingPower = 20f;
	public float enginePower = 20f;
	
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) 
	{
	}
	
	void OnTriggerExit(Collider other) 
	{
	}
}
