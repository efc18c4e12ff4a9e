/*
 * Grades a finished level by elapsed time as gold, silver or a single medal, hides the medals not
 * earned, and raises the saved score only when it improves. It then saves and advances the level.
 * The rate prompt appears only once, on finishing level 12, and a banner ad shows while the window
 * exists.
 */
using UnityEngine;

public class WindowVictory : Window
{
	public GameObject medal01;
	public GameObject medal02;
	public GameObject medal03;
	
	private void Start()
	{
		AdMobAndroid.createBanner("ADMOB_AD_UNIT_ID",AdMobAndroidAd.SmartBanner,AdMobAdPlacement.BottomCenter);
		
		if(!PlayerInfo.rateMeShown && Singleton<GameManager>.Instance.currentLevelIndex == 12)
		{
			Instantiate(Singleton<GameManager>.Instance.prefabs.popUpRateMe);
			
			PlayerInfo.rateMeShown = true;
			
			PlayerInfo.SaveValues();
		}
		
		int levelIndex = Singleton<GameManager>.Instance.currentLevelIndex - 1;
		
		// Under the gold time scores 3, under the silver time scores 2, and anything slower scores
		// 1; with gold at 60 and silver at 90, a 75-second run hides the third medal and scores 2.
		if(Singleton<GameManager>.Instance.GetElapsedTime() < Constants.LEVEL_GOLD_TIMES[levelIndex])
		{ 
			// Scores only ever rise, so replaying a level never loses a better result.
			if(PlayerInfo.levelScore[levelIndex] < 3)
			{
				PlayerInfo.levelScore[levelIndex] = 3;
			}
		}
		else if(Singleton<GameManager>.Instance.GetElapsedTime() < Constants.LEVEL_SILVER_TIMES[levelIndex])
		{
			medal03.SetActive(false);
			
			if(PlayerInfo.levelScore[levelIndex] < 2)
			{
				PlayerInfo.levelScore[levelIndex] = 2;
			}
		}
		else
		{
			medal02.SetActive(false);
			medal03.SetActive(false);
			
			if(PlayerInfo.levelScore[levelIndex] < 1)
			{
				PlayerInfo.levelScore[levelIndex] = 1;
			}
		}

		PlayerInfo.SaveValues();
		// levelIndex was read before this call, so the score just saved belongs to the level that
		// was played.
		Singleton<GameManager>.Instance.IncrementLevel();
	}
	
	private void OnDestroy()
	{
		AdMobAndroid.destroyBanner();
	}
}
