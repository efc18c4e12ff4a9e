/*
 * Chooses the failure message: crash text if time was still left, time-out text once the level's
 * limit was used up.
 */
using UnityEngine;

public class WindowFailure : Window
{
	public GameObject textCrash;
	public GameObject textTimeOut;
	
	private void Start ()
	{
		float diff = Constants.LEVEL_TIMES[Singleton<GameManager>.Instance.currentLevelIndex - 1] -
			Singleton<GameManager>.Instance.GetElapsedTime();
		
		// Any time remaining means the run ended some other way, which is shown as a crash.
		if(diff > 0.0f)
		{
			textCrash.SetActive(true);
			textTimeOut.SetActive(false);
		}
		else
		{
			textCrash.SetActive(false);
			textTimeOut.SetActive(true);
		}
	}
	
	private void Update ()
	{
	
	}
}
