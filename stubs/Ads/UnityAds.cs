// Stand-in for Unity Ads: logs the ad shown.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public string gamerSid { get; set; }
	}

	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode)
		{
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("[UnityAds] show " + placementId + " for " + options.gamerSid);
		}
	}
}
