/*
 * Adds nothing to Window; its only behaviour is being reparented under the UI root on Awake.
 */
using UnityEngine;

public class WindowPause : Window
{
	
}
