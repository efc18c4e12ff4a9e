/*
 * At start, shows the on or off icon to match the saved music setting. A click flips that setting,
 * sets GameManager's music volume to 0 or 1 and swaps the icons.
 */
using UnityEngine;

public class ButtonMusic : MonoBehaviour 
{
	public UISprite spriteOn;
	public UISprite spriteOff;
	
	// Use this for initialization
	void Start () 
	{
		if(PlayerInfo.musicOn)
		{
			spriteOn.gameObject.SetActive(true);
			spriteOff.gameObject.SetActive(false);
		}
		else
		{	
			spriteOn.gameObject.SetActive(false);
			spriteOff.gameObject.SetActive(true);
		}
	}

	void OnClick()
	{		
		if(PlayerInfo.musicOn)
		{
			GameManager.Instance.musicVolume = 0;
			PlayerInfo.musicOn = false;	
			
			spriteOn.gameObject.SetActive(false);
			spriteOff.gameObject.SetActive(true);
		}
		else
		{
			GameManager.Instance.musicVolume = 1;
			PlayerInfo.musicOn = true;
			
			spriteOn.gameObject.SetActive(true);
			spriteOff.gameObject.SetActive(false);
		}
		
		// Saving persists the toggle, so Start shows the same icon next time.
		PlayerInfo.SaveValues();
	}
}
