/*
 * Moves each window under the object tagged UIROOT when it wakes, places it at the world origin,
 * and restores the local scale that reparenting would otherwise adjust.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
	private void Awake()
	{
		Vector3 oldScale = transform.localScale;
		transform.parent = GameObject.FindGameObjectWithTag("UIROOT").transform;
		
		transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		transform.localScale = oldScale;
	}
}
