/*
 * Logs a "Yes" event and opens the store URL. If raised from the pre-close window, it also pops
 * the state to resume play before closing that window.
 */
using UnityEngine;

public class ButtonRateMe : MonoBehaviour 
{
	public GameObject parentWindow;
	
	void OnClick()
	{	
		GoogleAnalytics.instance.LogEvent("Rate Screen", "Yes");
		
		string url = "market://details?id=com.example.drivingsim";
		Application.OpenURL(url);
		
		if(parentWindow.name.Contains("WindowPreClose"))
		{
			GameManager.Instance.stateManager.PopState();	
		}
		
		// destroy current window
		Destroy(parentWindow);
	}
}
