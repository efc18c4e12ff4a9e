// Stand-ins for the analytics and ad services the game calls (GoogleAnalytics, AdMob for Android). They are
// not rebuilt: each call prints what it was asked.

using UnityEngine;

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogEvent(string category, string action)
	{
		Engine.Log("Analytics event: " + category + ": " + action);
	}

	public void LogScreen(string screen)
	{
		Engine.Log("Analytics screen: " + screen);
	}
}

public enum AdMobAndroidAd
{
	SmartBanner,
}

public enum AdMobAdPlacement
{
	BottomCenter,
}

public static class AdMobAndroid
{
	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Engine.Log("Banner created: " + type + " at " + placement);
	}

	public static void destroyBanner()
	{
		Engine.Log("Banner destroyed");
	}
}
