/*
 * Works only in the action phase: it freezes time, pushes the pause state and spawns pauseWindow.
 * Clicks in any other state do nothing.
 */
using UnityEngine;

public class ButtonPause : MonoBehaviour 
{
	public GameObject pauseWindow;
	
	void OnClick()
	{
		if(GameManager.Instance.stateManager.GetCurrentState() == GameManager.Instance.gameStates.actionPhase)
		{	
			Time.timeScale = 0f;
			GameManager.Instance.stateManager.PushState(GameManager.Instance.gameStates.pause);

			GameObject.Instantiate(pauseWindow);
		}
	}

}
