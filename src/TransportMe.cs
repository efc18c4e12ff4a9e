using UnityEngine;
using System.Collections;

/// <summary>
/// Cargo that loses the level once it touches the ground.
/// </summary>
public class TransportMe : MonoBehaviour {

	private bool defeatCoroutineStarted;
	
	void OnCollisionEnter(Collision collision)
	{
		// Losing the cargo on the ground ends the level, but only once.
		if(collision.gameObject.tag == "GROUND" && !defeatCoroutineStarted)
		{
			StartCoroutine(DefeatCoroutine());
			// The flag stops repeated ground contacts from pushing defeat more than once.
			defeatCoroutineStarted = true;
		}
	}
	
	IEnumerator DefeatCoroutine()
	{
		yield return new WaitForSeconds(0.5f);
		
		// Trigger a game lost event.
		Singleton<GameManager>.Instance.stateManager.PushState(Singleton<GameManager>.Instance.gameStates.defeat);
	}
}
