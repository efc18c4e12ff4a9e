/*
 * Counts down the current level's time limit on a label during play and switches to the defeat
 * state when it runs out. Start registers the limit with the game manager, and Update reads the
 * elapsed time back from it.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	private UILabel myLabel;
	
	private void Start ()
	{
		myLabel = GetComponent<UILabel>();
	
		// Level indices start at 1, so level 1 reads entry 0 of the times table.
		Singleton<GameManager>.Instance.SetCurrentTime(
			Constants.LEVEL_TIMES[Singleton<GameManager>.Instance.currentLevelIndex - 1]);
	}
	
	private void Update()
	{
		//Only when in game, it should stop when paused
		if(Singleton<GameManager>.Instance.stateManager.GetCurrentState() 
			== Singleton<GameManager>.Instance.gameStates.actionPhase)
		{
			float time = Constants.LEVEL_TIMES[Singleton<GameManager>.Instance.currentLevelIndex - 1] 
				- Singleton<GameManager>.Instance.GetElapsedTime();
			
			if(time <= 0.0f)
			{
				// Clamped so the label never shows negative time.
				time = 0.0f;
				
				Singleton<GameManager>.Instance.stateManager.PushState(
					Singleton<GameManager>.Instance.gameStates.defeat);
			}
			
			// With 125.7 seconds left, the label shows "TIME 02:05".
			string sMins = Mathf.Floor(time / 60.0f).ToString("00");
			string sSecs = Mathf.Floor(time % 60.0f).ToString("00");
			
			myLabel.text = "TIME " + sMins + ":" + sSecs;
		}
	}
}
