/*
 * Places a blip on a circular radar to show where the goal lies relative to the vehicle, scaled
 * and clamped to the rim, and turns the radar's parent with the vehicle's heading.
 */
using UnityEngine;

public class Radar : MonoBehaviour
{
	public float startRotY = 120.0f;
	private const float RADIUS = 60.0f;

	private const float REFERENCE_DISTANCE = 2500.0f;
	
	private GameObject vehicle;
	private GameObject goal;

	private void Start()
	{
		vehicle = GameObject.FindGameObjectWithTag("VEHICLE");
		goal = GameObject.FindGameObjectWithTag("GOAL");
	}
	
	private void FixedUpdate()
	{
		Vector3 diff = goal.transform.position - vehicle.transform.position;
		diff = new Vector3(diff.x, 0.0f, diff.z);
		
		// With the 0.024 scale, a goal 2500 units away lands at 60, which is exactly the radar
		// radius.
		diff = diff * 0.024f;
		
		transform.parent.eulerAngles = new Vector3(0.0f, 0.0f, vehicle.transform.eulerAngles.y);
		
		if(Vector3.Distance(Vector3.zero, diff) > RADIUS)
		{
			// Farther goals are pinned to the rim in their own direction, so a scaled offset of
			// 120 becomes 60 along the same line.
			diff = new Ray(Vector3.zero, diff).GetPoint(RADIUS);
		}
		
		// World z becomes the radar's local y, because the radar is drawn flat on the screen.
		transform.localPosition = new Vector3(diff.x, diff.z, 0.0f);
	}
}
