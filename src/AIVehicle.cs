/*
 * Drives a rigidbody around a chain of WayPoint objects. Awake caches a collider, and Start needs
 * that collider from every AIVehicle to make them ignore one another. Start then builds the route
 * and starts a loop that repeats every 0.02 seconds. Each tick aims at the current waypoint and,
 * only while isActivated is set, overwrites velocity and turns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIVehicle : MonoBehaviour
{

	public bool isActivated;
	public float speedModifier = 5.0f;
	
	private Collider myCollider;

	public GameObject waypointContainer;
	private List<Transform> waypoints;
	private int currentWaypoint;

	private float inputSteer;
	private float inputTorque;

	void Awake ()
	{
		if (gameObject.collider != null)
		{
			myCollider = gameObject.collider;
		}
		else
		{
			// Without a collider on this object, the first BoxCollider here or in its children is
			// used.
			myCollider = gameObject.GetComponentInChildren<BoxCollider>();
		}
	}

	void Start ()
	{
		// Make vehicles ignore eachother
		AIVehicle[] vehicles = FindObjectsOfType(typeof(AIVehicle)) as AIVehicle[];

		foreach(AIVehicle v in vehicles)
		{
			if(v != this)
			{
				Physics.IgnoreCollision(GetMyCollider(), v.GetMyCollider());	
			}
		}

		GetWaypoints();
		StartCoroutine(FakeUpdate());
	}

	void GetWaypoints()
	{
		Transform[] potentialWaypoints = waypointContainer.GetComponentsInChildren<Transform>();
		waypoints = new List<Transform>();

		int closestWayPointIndex = 0;
		float minDistance = float.MaxValue;

		for (int i = 0; i < potentialWaypoints.Length; i++)
		{
			// Need to exclude the container waypoint
			if (potentialWaypoints[i] != waypointContainer.transform &&
			    Vector3.Distance(potentialWaypoints[i].position, transform.position) < minDistance)
			{
				closestWayPointIndex = i;
				minDistance = Vector3.Distance(potentialWaypoints[i].position, transform.position);
			}
		}

		// We have a waypoint!
		WayPoint firstWayPoint = potentialWaypoints[closestWayPointIndex].gameObject.GetComponent<WayPoint>();

		WayPoint currentWayPoint = firstWayPoint;
		// Follows next links until a link is missing or the first waypoint comes round again, so
		// both open chains and loops end.
		do
		{
			waypoints.Add(currentWayPoint.transform);
			currentWayPoint = currentWayPoint.next;
		}
		while (currentWayPoint != null && currentWayPoint != firstWayPoint); // This way we can assume it is a circular route
	}

	IEnumerator FakeUpdate()
	{
		while(true)
		{
			NavigateTowardsWaypoint();

			if(isActivated)
			{
				// Example: torque 1 and speedModifier 5 give 5 units per second; steer is in
				// radians and is applied once per tick.
				this.rigidbody.velocity = this.transform.forward * inputTorque * speedModifier;
				transform.Rotate(transform.up, inputSteer * Mathf.Rad2Deg);
			}

			yield return new WaitForSeconds(0.02f);
		}
	}

	void NavigateTowardsWaypoint()
	{
		Vector3 localSpaceOfTarget = this.transform.InverseTransformPoint(
			new Vector3(
				waypoints[currentWaypoint].position.x,
				transform.position.y,
				waypoints[currentWaypoint].position.z
			)
		);

		// A target ahead at local (0,0,10) gives steer 0 and torque 1; one due right at (10,0,0)
		// gives steer 0.1 and torque 0.1, so the vehicle slows while turning.
		inputSteer = localSpaceOfTarget.x / localSpaceOfTarget.magnitude * 0.1f;
		inputTorque = Mathf.Abs(localSpaceOfTarget.z / localSpaceOfTarget.magnitude
		                        - Mathf.Abs(inputSteer));

		if (localSpaceOfTarget.magnitude < 2.0f)
		{
			++currentWaypoint;

			if (currentWaypoint >= waypoints.Count)
				currentWaypoint = 0;
		}
	}

	void OnCollisionEnter(Collision collision)
	{

	}

	public Collider GetMyCollider()
	{
		return myCollider;
	}
}
