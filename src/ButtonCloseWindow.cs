/*
 * Closes parentWindow on click, branching by its name: a rate popup logs a "No" analytics event,
 * and the pre-close window logs its resume choice and pops the game state back to gameplay first.
 */
using UnityEngine;

public class ButtonCloseWindow : MonoBehaviour 
{
	public GameObject parentWindow;
	
	void OnClick()
	{
		if(parentWindow.name.Contains("PopupRateMe"))
		{
			GoogleAnalytics.instance.LogEvent("Rate Screen", "No");
		}
		else if(parentWindow.name.Contains("WindowPreClose"))
		{
			GoogleAnalytics.instance.LogEvent("Backpage button click", "No (Resume)");
			
			// Go back to gameplay
			GameManager.Instance.stateManager.PopState();
		}
		// destroy current window
		Destroy(parentWindow);
	}
}
