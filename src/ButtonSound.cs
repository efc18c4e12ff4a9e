/*
 * Mirrors the saved sound setting in its icons at start. A click flips the setting and sets both
 * GameManager's sound volume and NGUI's interface sound volume to 0 or 1, so game and UI sounds
 * mute or unmute together. It then saves the setting.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour 
{
	public UISprite spriteOn;
	public UISprite spriteOff;
	
	// Use this for initialization
	void Start () 
	{
		if(PlayerInfo.soundOn)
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
		if(PlayerInfo.soundOn)
		{
			GameManager.Instance.soundVolume = 0;
			NGUITools.soundVolume = 0;
			
			PlayerInfo.soundOn = false;
			
			spriteOn.gameObject.SetActive(false);
			spriteOff.gameObject.SetActive(true);
		}
		else
		{
			GameManager.Instance.soundVolume = 1;
			NGUITools.soundVolume = 1;
			
			PlayerInfo.soundOn = true;
			
			spriteOn.gameObject.SetActive(true);
			spriteOff.gameObject.SetActive(false);
		}
		
		PlayerInfo.SaveValues();
	}
}
