using UnityEngine;

public class RotatingTractor : MonoBehaviour {

	/// <summary>
	/// RotationSpeed is in radians, so it is converted to degrees for Rotate.
	/// </summary>
	public float RotationSpeed = -1.0f; // in radians per sec
	
	// Update is called once per frame
	void Update () {
	
		transform.Rotate(Vector3.up, Time.deltaTime * RotationSpeed * Mathf.Rad2Deg);
	}
}
