// Stand-in for Ultimate Mobile's ad manager over Google AdMob: logs the ad shown; a shown
// interstitial closes at once and raises OnInterstitialClosed. Banners keep their state.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize
{
	BANNER
}

public class GoogleMobileAdBanner
{
}

public static class UM_AdManager
{
	public static event Action OnInterstitialClosed;
	public static event Action OnInterstitialLoadFail;

	static readonly List<bool> s_BannerShown = new List<bool>();

	public static void Init()
	{
	}

	/// <summary>
	/// This stub loads nothing, while the real manager requests an interstitial from the ad
	/// network.
	/// </summary>
	public static void LoadInterstitialAd()
	{
	}

	public static void ShowInterstitialAd()
	{
		Debug.Log("[AdMob] interstitial shown");
		if (OnInterstitialClosed != null)
			OnInterstitialClosed();
	}

	public static void StartInterstitialAd()
	{
		LoadInterstitialAd();
		ShowInterstitialAd();
	}

	public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		s_BannerShown.Add(false);
		return s_BannerShown.Count;
	}

	public static bool IsBannerLoaded(int id)
	{
		return id > 0 && id <= s_BannerShown.Count;
	}

	public static bool IsBannerOnScreen(int id)
	{
		return IsBannerLoaded(id) && s_BannerShown[id - 1];
	}

	public static void ShowBanner(int id)
	{
		Debug.Log("[AdMob] banner shown");
		s_BannerShown[id - 1] = true;
	}

	public static void HideBanner(int id)
	{
		s_BannerShown[id - 1] = false;
	}

	public static void RefreshBanner(int id)
	{
	}
}
