/*
 * Runs an opening sequence keyed to the game's elapsed time, counts checkpoints, and triggers
 * defeat on hitting an obstacle. Update moves animState from start to loadPatient at 0.01 seconds,
 * opening the doors and spawning the patient. At 4.01 seconds it moves to normal, closing the
 * doors and hiding the patient. Each step runs once because it also advances the state. A crash
 * plays sound and effect every time but pushes defeat only once, half a second later.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Vehicle : MonoBehaviour {

	public GameObject	cameraTarget;
	public Transform	cameraTransform1;
	public Transform	cameraTransform2;
	public Transform	cameraTransformOpenDoor;
	public Transform	cameraTransformLoadPatient;

	public Animator		doorAnim;
	public GameObject	patientPrefab;
	public Transform	patientPositionHolder;
	private GameObject	patient;

	private float		speed;
	enum AnimState{start,loadPatient,normal};
	private	AnimState	animState;
	private int			checkPointCount;
	private bool		crashCoroutineStarted;

	void Start ()
	{
		animState = AnimState.start;
		doorAnim.StopPlayback();
		// Speed 0 holds the door animator still until the opening step sets it back to 1.
		doorAnim.speed = 0;
	}

	void Update()
	{

		if(animState == AnimState.start && Singleton<GameManager>.Instance.GetElapsedTime() >= 0.01f)
		{
			doorAnim.speed = 1;
			doorAnim.Play("DoorsOpen");
			patient = Instantiate(patientPrefab) as GameObject;
			patient.transform.position = patientPositionHolder.position;
				
			animState = AnimState.loadPatient;
		}

		if(animState == AnimState.loadPatient &&
		   Singleton<GameManager>.Instance.GetElapsedTime() >= 4.01f)
		{
			doorAnim.Play("DoorsClose");

			if(patient != null)
				patient.SetActive(false);

			animState = AnimState.normal;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "OBSTACLE")
		{
			SoundManager.Instance.PlaySound("sfx_crash", this.gameObject);
			
			// Use the actual contact point of the collision, since its precision is better.
			EffectManager.PlayUnparentedEffect(Singleton<GameManager>.Instance.prefabs.fxCrash, collision.contacts[0].point);
			
			// Only the first crash starts the defeat coroutine, so defeat is pushed once.
			if(!crashCoroutineStarted)
			{
				StartCoroutine(CrashCoroutine());
				crashCoroutineStarted = true;
			}
		}
	}
	
	IEnumerator CrashCoroutine()
	{
		yield return new WaitForSeconds(0.5f);

		// Trigger a game lost event.
		Singleton<GameManager>.Instance.stateManager.PushState(Singleton<GameManager>.Instance.gameStates.defeat);
	}

	/// <summary>
	/// Called from CheckPoint, which destroys itself afterwards, so each checkpoint counts once.
	/// </summary>
	public void PassCheckPoint()
	{
		checkPointCount++;
	}

	public int GetCheckPointCount()
	{
		return checkPointCount;
	}
}
