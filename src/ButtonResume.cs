/*
 * Pops back to the previous game state and destroys the window holding this button.
 */
using UnityEngine;

public class ButtonResume : MonoBehaviour 
{
	public GameObject parentWindow;

	void OnClick()
	{
		GameManager.Instance.stateManager.PopState();	

		// destroy current window
		Destroy(parentWindow);
	}

}
