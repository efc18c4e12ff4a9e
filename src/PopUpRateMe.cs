/*
 * Adds nothing to Window, so its only behaviour is being reparented under the UI root on Awake.
 */
using UnityEngine;

public class PopUpRateMe : Window
{
	
}
