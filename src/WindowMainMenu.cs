/*
 * A window that logs a main menu screen view to analytics when it starts.
 */
using UnityEngine;

public class WindowMainMenu : Window
{
	private void Start()
	{
		GoogleAnalytics.instance.LogScreen("Main Menu");
	}
}
