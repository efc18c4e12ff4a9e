using UnityEngine;

public class ButtonBack : MonoBehaviour 
{	
	public GameObject parentWindow;
	public GameObject backWindow;

	/// <summary>
	/// backWindow is instantiated as a fresh copy on every click, then the current window is
	/// destroyed.
	/// </summary>
	void OnClick()
	{
		// create new window
		GameObject.Instantiate(backWindow);
		// destroy current window
		Destroy(parentWindow);
	}

}
