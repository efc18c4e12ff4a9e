/*
 * Shows a banner ad while open, logs the screen, and totals medals over 20 levels against a
 * maximum of 3 each, shown for example as "37/60"; OnDestroy removes the banner.
 */
using UnityEngine;

public class WindowLevelSelection : MonoBehaviour
{
	public UILabel medalCount;
	
	private void Start()
	{
		AdMobAndroid.createBanner("ADMOB_AD_UNIT_ID",AdMobAndroidAd.SmartBanner,AdMobAdPlacement.BottomCenter);
		
		GoogleAnalytics.instance.LogScreen("Level Selection");
		
		int total = 0;
		
		// Reads the first 20 level scores, so levelScore must hold at least that many entries.
		for(int i = 0; i < 20; i++)
		{
			total += PlayerInfo.levelScore[i];
		}
		
		medalCount.text = total.ToString() + "/" + (20 * 3).ToString();
	}
	
	private void OnDestroy()
	{
		AdMobAndroid.destroyBanner();
	}
}
