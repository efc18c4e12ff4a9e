/*
 * Normally swaps windows by spawning nextWindow and destroying parentWindow, but on the pre-close
 * window the same button logs the choice and quits the application.
 */
using UnityEngine;

public class ButtonNext : MonoBehaviour 
{	
	public GameObject parentWindow;
	public GameObject nextWindow;
	
	void OnClick()
	{
		if(parentWindow.name.Contains("WindowPreClose"))
		{
			GoogleAnalytics.instance.LogEvent("Backpage button click", "Yes (Quit)");
			
			// quit
			Application.Quit();
		}
		else
		{
			// create new window
			GameObject.Instantiate(nextWindow);
			// destroy current window
			Destroy(parentWindow);
		}


	}
}
