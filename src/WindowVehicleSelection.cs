/*
 * A window that logs the bus selection screen to analytics when it starts.
 */
using UnityEngine;

public class WindowVehicleSelection : Window
{
	private void Start ()
	{
		GoogleAnalytics.instance.LogScreen("Bus Selection");
	}
	
	private void Update()
	{
	}
}
