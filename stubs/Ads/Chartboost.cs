// Stand-in for the Chartboost SDK: logs the interstitial shown, which closes at once and raises
// didDismissInterstitial.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static event Action<bool> didInitialize;
		public static event Action<CBLocation> didDismissInterstitial;

		static bool s_Cached;

		public static void cacheInterstitial(CBLocation location)
		{
			s_Cached = true;
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return s_Cached;
		}

		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("[Chartboost] interstitial shown");
			s_Cached = false;
			if (didDismissInterstitial != null)
				didDismissInterstitial(location);
		}
	}
}
