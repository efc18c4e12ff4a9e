using UnityEngine;

/// <summary>
/// Trigger placed along a route; it counts once for the object tagged "VEHICLE" and then removes
/// itself.
/// </summary>
public class CheckPoint : MonoBehaviour
{

	void OnTriggerEnter(Collider other)
	{
		// Are we hitting the player?
		if (other.gameObject.tag == "VEHICLE")
		{
			// Inform the player's script that it passed a checkpoint.
			other.gameObject.GetComponent<Vehicle>().PassCheckPoint();
			
			// Played before the destroy so the sound is requested while this object still exists.
			SoundManager.Instance.PlaySound("sfx_checkpoint");
			
			// Destroy itself from the scene to prevent the player from passing this point again.
			Destroy(this.gameObject);
		}
	}
}
