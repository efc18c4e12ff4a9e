/*
 * Opens the link string set on this button with the platform's URL handler.
 */
using UnityEngine;

public class ButtonOpenLink : MonoBehaviour 
{
 	public string link;
	
	void OnClick()
	{
		Application.OpenURL(link);
	}
}
