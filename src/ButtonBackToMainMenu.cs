/*
 * Hands the click to GameManager to return to the main menu.
 */
using UnityEngine;

public class ButtonBackToMainMenu : MonoBehaviour 
{
	void OnClick()
	{
		GameManager.Instance.BackToMainMenu();
	}
}
