/*
 * Restores normal time, which pausing sets to zero, then reloads the current level.
 */
using UnityEngine;

public class ButtonRetry : MonoBehaviour 
{	
	void OnClick()
	{
		Time.timeScale = 1f;
		
		GameManager.Instance.LoadLevel(GameManager.Instance.currentLevelIndex);
	}

}
