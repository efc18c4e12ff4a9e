using UnityEngine;

/// <summary>
/// A rock carried as a child of another object drops free when it touches terrain.
/// </summary>
public class Rock : MonoBehaviour {

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.layer == LayerMask.NameToLayer("Terrain")
		   && transform.parent != null) // If the rock hits terrain while being carried by the tractor.
		{
			// Unparenting lets the rock fall and move on its own.
			transform.parent = null;
		}
	}
}
