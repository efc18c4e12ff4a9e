/*
 * While the current level index is at most 20 it loads that index; otherwise it returns to the
 * menu.
 */
using UnityEngine;

public class ButtonNextLevel : MonoBehaviour 
{	
	void OnClick()
	{
		if(GameManager.Instance.currentLevelIndex <= 20)
			GameManager.Instance.LoadLevel(GameManager.Instance.currentLevelIndex);
		else
			GameManager.Instance.BackToMenu();
	}
}
