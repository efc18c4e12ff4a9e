/*
 * A level-select button for the 1-based levelIndex. Start shows either a lock or the three medal
 * slots, depending on whether the level is unlocked, and marks the medals earned. A click loads
 * the level and destroys the selection window only when the level is unlocked.
 */
using UnityEngine;

public class ButtonPlay : MonoBehaviour 
{
	public GameObject parentWindow;
	public int levelIndex;
	
	public GameObject lockedSprite;

	public UISprite medalSprite01;
	public UISprite medalSprite02;
	public UISprite medalSprite03;

	// Use this for initialization
	void Start () 
	{
		if(PlayerInfo.currentUnlockedLevel < levelIndex)
		{
			lockedSprite.SetActive(true);
			
			medalSprite01.gameObject.SetActive(false);
			medalSprite02.gameObject.SetActive(false);
			medalSprite03.gameObject.SetActive(false);
		}
		else
		{
			lockedSprite.SetActive(false);		

			medalSprite01.gameObject.SetActive(true);
			medalSprite02.gameObject.SetActive(true);
			medalSprite03.gameObject.SetActive(true);
		}
		
		// levelScore is indexed from zero, so level 1 reads entry 0. A score of 2 switches only
		// the first two sprites and leaves the third with its scene sprite. Any score other than 1
		// to 3 changes none of them.
		if(PlayerInfo.levelScore[levelIndex-1] == 3)
		{
			medalSprite01.spriteName = "medalSmall";
			medalSprite02.spriteName = "medalSmall";
			medalSprite03.spriteName = "medalSmall";
		}
		else if(PlayerInfo.levelScore[levelIndex-1] == 2)
		{
			medalSprite01.spriteName = "medalSmall";
			medalSprite02.spriteName = "medalSmall";
		}
		else if(PlayerInfo.levelScore[levelIndex-1] == 1)
		{
			medalSprite01.spriteName = "medalSmall";
		}
	}

	void OnClick()
	{
		
		if(PlayerInfo.currentUnlockedLevel >= levelIndex)
		{
			GameManager.Instance.LoadLevel(levelIndex);
			// destroy current window
			Destroy(parentWindow);
		}
	}
}
