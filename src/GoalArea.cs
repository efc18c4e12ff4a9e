using UnityEngine;
using System.Collections;

/// <summary>
/// Win check: the vehicle must cover every sensor point at once and be nearly stopped.
/// </summary>
public class GoalArea : MonoBehaviour {

	// gets its collision detector points.
	public CollisionPoint[] collisionPoints;	// Different points that will detect the vehicle collider.
	
	// Variables for the player/vehicle object.
	GameObject vehicle;
	
	private bool victoryCoroutineStarted;
	
	void Start()
	{
		// Find the player object.
		vehicle = GameObject.FindGameObjectWithTag("VEHICLE");
	}
	
	/// <summary>
	/// Runs every frame; the first frame that the conditions hold starts the victory coroutine.
	/// </summary>
	void Update()
	{
		// Checks to see if all points have detected a vehicle.		
		bool allPointsCovered = true;
		// With an empty array the loop never clears the flag, so an area with no points counts as
		// covered.
		foreach(CollisionPoint col in collisionPoints)
		{
			if (!col.isVehicleOver)
			{
				allPointsCovered = false;
			}
		}
		
		if (allPointsCovered) 
		{
			// Below 5 units per second the vehicle counts as stopped; a faster vehicle can pass
			// over the area without winning.
			if(vehicle.rigidbody.velocity.magnitude < 5.0f)
			{
				// Zeroes the velocity so the vehicle stays on the points during the half-second
				// wait.
				vehicle.gameObject.rigidbody.velocity = Vector3.zero;
				
				// The flag stops the following frames from pushing victory more than once.
				if(!victoryCoroutineStarted)
				{
					StartCoroutine(WaitAndSetVictory());
					victoryCoroutineStarted = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Waits half a second before pushing the victory state.
	/// </summary>
	IEnumerator WaitAndSetVictory()
	{
		yield return new WaitForSeconds(0.5f);
		
		// Trigger a game won event.
		Singleton<GameManager>.Instance.stateManager.PushState(Singleton<GameManager>.Instance.gameStates.victory);
	}
}
