// Stand-in for the AppLovin SDK: logs the interstitial shown.
using UnityEngine;

public static class AppLovin
{
	public static void SetSdkKey(string key)
	{
	}

	public static void InitializeSdk()
	{
	}

	public static void PreloadInterstitial()
	{
	}

	public static void ShowInterstitial()
	{
		Debug.Log("[AppLovin] interstitial shown");
	}
}
