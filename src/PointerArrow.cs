/*
 * Points the arrow along the line from the main camera to the tagged goal, then counter-rotates by
 * the camera root's yaw so the direction reads relative to the view.
 */
using UnityEngine;

public class PointerArrow : MonoBehaviour
{
	private GameObject goal;
	
	private void Start()
	{
		goal = GameObject.FindGameObjectWithTag("GOAL");
	}
	
	private void Update()
	{
		gameObject.transform.forward = goal.transform.position - Camera.main.transform.position;
		gameObject.transform.Rotate(Vector3.up * -Camera.main.transform.root.eulerAngles.y);
	}
}
