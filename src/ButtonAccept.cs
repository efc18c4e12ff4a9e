using UnityEngine;

public class ButtonAccept : MonoBehaviour 
{
	public GameObject parentWindow;
	
	/// <summary>
	/// Level selection is created before this window goes; parentWindow must be assigned.
	/// </summary>
	void OnClick()
	{
		// create new window
		GameObject.Instantiate(GameManager.Instance.prefabs.windowLevelSelection);
		// destroy current window
		Destroy(parentWindow);
	}
}
