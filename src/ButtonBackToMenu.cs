using UnityEngine;

public class ButtonBackToMenu : MonoBehaviour 
{
	void OnClick()
	{
		// Stop driving sounds
		SoundManager.Instance.StopLoopedSound("sfx_running");
		SoundManager.Instance.StopLoopedSound("sfx_reverse");
		
		// Go to menu screen
		GameManager.Instance.skipNextAd = true;
		
		// Pause sets the time scale to 0, so it is restored before leaving the level.
		Time.timeScale = 1;
		
		GameManager.Instance.BackToMenu();
	}
}
