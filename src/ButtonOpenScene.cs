/*
 * Loads the scene named by sceneName when clicked.
 */
using UnityEngine;

public class ButtonOpenScene : MonoBehaviour 
{
	public string sceneName;
	
	void OnClick()
	{
		Application.LoadLevel(sceneName);
	}
}
