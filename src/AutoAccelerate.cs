/*
 * Each click toggles a mode that forces the shared accelerating flag on every frame while active.
 */
using UnityEngine;

public class AutoAccelerate : MonoBehaviour
{
	private bool isActive = false;
	
	private void OnClick()
	{
		isActive = !isActive;
	}
	
	private void Update()
	{
		if(isActive)
		{
			Singleton<GameManager>.Instance.accelerating = true;
		}
	}
}
