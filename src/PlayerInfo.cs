/*
 * Keeps progress and settings in static fields: LoadValues fills them from PlayerPrefs, and
 * SaveValues writes every one back and then flushes with Save. Until LoadValues runs, the
 * initialisers stand, and missing keys load as those same defaults.
 */
using UnityEngine;

/// <summary>
/// Saved player progress and settings. Bools are stored as 0/1 and each level score has its own key.
/// </summary>
public static class PlayerInfo
{
	public static bool musicOn = true;
	public static bool soundOn = true;
	public static int currentUnlockedLevel = 1;
	/// <summary>
	/// Twenty slots, keyed levelScore0 to levelScore19; both loops follow Length, so resizing the
	/// array changes the set of keys.
	/// </summary>
	public static int[] levelScore = new int[20];
	public static bool rateMeShown = false;
	
	public static void LoadValues()
	{
		musicOn = PlayerPrefs.GetInt("musicOn", 1) == 1;
		soundOn = PlayerPrefs.GetInt("soundOn", 1) == 1;
		currentUnlockedLevel = PlayerPrefs.GetInt("currentUnlockedLevel", 1);
		rateMeShown = PlayerPrefs.GetInt("rateMeShown", 0) == 1;
		
		for(int i = 0; i < levelScore.Length; i++)
		{
			levelScore[i] = PlayerPrefs.GetInt("levelScore" + i, 0);
		}
	}
	
	public static void SaveValues()
	{
		PlayerPrefs.SetInt("musicOn", musicOn ? 1 : 0);
		PlayerPrefs.SetInt("soundOn", soundOn ? 1 : 0);
		PlayerPrefs.SetInt("currentUnlockedLevel", currentUnlockedLevel);
		PlayerPrefs.SetInt("rateMeShown", rateMeShown ? 1 : 0);
		
		for(int i = 0; i < levelScore.Length; i++)
		{
			PlayerPrefs.SetInt("levelScore" + i, levelScore[i]);
		}
		
		PlayerPrefs.Save();
	}
}
