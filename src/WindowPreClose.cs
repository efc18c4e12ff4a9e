/*
 * Pressing Escape while this window is open logs a resume choice, destroys the parent window and
 * pops the current game state.
 */
using UnityEngine;

public class WindowPreClose : Window
{
	public GameObject parentWindow;
	
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GoogleAnalytics.instance.LogEvent("Backpage button click", "No (Resume)");
			
			Destroy(parentWindow);
			Singleton<GameManager>.Instance.stateManager.PopState();
		}
	}
}
