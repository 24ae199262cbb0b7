/*
 * Sets up AdMob through UM_AdManager, Unity Ads, Chartboost and AppLovin, then shows banners,
 * interstitials and rewarded video on request. All interstitial calls share cooldownTimer, so an
 * ad from any network blocks the others for TimeNext seconds (ten for showInterstitial).
 * BilOsanaShowADS picks a network by forced flag or weighted random draw, and skips ads for
 * top-tier gem buyers. Coin rewards scale with a level from GemBoughtMapRatio, go through the game
 * server, and are credited locally in CoinAddedNew.
 */
using System;
using UnityEngine.Advertisements;
using UnityEngine;
using Assets.Scripts;
using LitJson;
using TMPro;
using ZallaDexLogin;
using ChartboostSDK;

namespace TelroTro
{
	public class AdsController
	{
		/// <summary>
		/// Time of the last interstitial; another may run once Time.time - cooldownTimer reaches
		/// the wait, e.g. shown at 300s with TimeNext 120, the next from 420s.
		/// </summary>
		public static float cooldownTimer;

		private static string AdColonyZone;

		static bool inited = false;
		static bool interstitialReady = false;
		static int bID = -1;
		public static bool isClosedAppLovin = false;

		public static int admobReward = 1;
		public static int chartboostReward = 10;
		public static int applovinReward = 100;

		public static int gemBoughtLevel = 1;
		public static int gemBoughtRecord = 0;
		/// <summary>
		/// Purchase thresholds for GemBoughtMapRatio; the level array has one more entry, used once
		/// a total reaches the last threshold.
		/// </summary>
		public static int[] gemBoughtQTArray = { 100, 600, 1200, 3300, 7200, 12750 };
		public static int[] gemBoughtLevelArray = {1, 2, 5, 8, 10, 12, 20};

		public static float TimeNext = 120f;

		public static bool admobSecondTest = false;
		public static bool adButtonPlay = false;

		#region Google Admob Declare

		private static GoogleMobileAdBanner banner;

		#endregion

		public static void init(string appKey)
		{
			// Backdating by TimeNext lets the first ad show at once; this runs on every call, even
			// after setup is done.
			cooldownTimer = Time.time - TimeNext;

			if (inited)
				return;

			UM_AdManager.Init();

			Advertisement.Initialize(appKey, false);

			// Chartboost caches again on initialization and after each dismissal, so an
			// interstitial stays ready.
			Chartboost.didInitialize += CBInit;
			Chartboost.didDismissInterstitial += ChartBoostDismissed;
			
			CacheChartboost();

			AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
			AppLovin.InitializeSdk();

			UM_AdManager.LoadInterstitialAd ();
			// A closed AdMob interstitial credits coins and loads the next one; a failed load
			// retries at once.
			UM_AdManager.OnInterstitialClosed += AdmobAddCoin;
			UM_AdManager.OnInterstitialLoadFail += AdmobLoadFail;

			AppLovin.PreloadInterstitial ();
			cooldownTimer = Time.time - TimeNext;

			inited = true;
		}
		
		public static void SetAdCooldownTimeUp() {
			// Pushes the timestamp back one full wait so the next cooldown check passes, and marks
			// the next BilOsanaShowADS call as button-requested, which lets top-tier players see
			// it.
			cooldownTimer -= TimeNext;
			adButtonPlay = true;
		}

		static private void ChartBoostDismissed(CBLocation location)
		{
			GoUtil.Delay(CacheChartboost, 2f, true);
		}

		static private void CBInit(Boolean success)
		{
			CacheChartboost();
		}

		static private void CacheChartboost()
		{
			Chartboost.cacheInterstitial(CBLocation.Default);
		}

		public static void prepareBanner (bool showOnLoad = true, int x = 0, int y = 0)
		{
			// Creates a top-centre standard banner and keeps its id; until then bID stays -1 and
			// the show, hide and refresh methods do nothing.
			bID = UM_AdManager.CreateAdBanner (TextAnchor.UpperCenter ,GADBannerSize.BANNER);
		}

		private static void OnBannerLoaded (GoogleMobileAdBanner b)
		{
		}
		
		public static void showBanner ()
		{
			if (bID == -1 || !UM_AdManager.IsBannerLoaded(bID) || UM_AdManager.IsBannerOnScreen(bID))
				return;
			UM_AdManager.ShowBanner(bID);
		}
		
		public static void hideBanner ()
		{
			if (bID == -1 || !UM_AdManager.IsBannerLoaded(bID) || !UM_AdManager.IsBannerOnScreen(bID))
				return;
			
			UM_AdManager.HideBanner(bID);
		}

		public static void refreshBanner ()
		{
			if ( bID == -1 || !UM_AdManager.IsBannerLoaded(bID))
				return;
			
			if (!UM_AdManager.IsBannerOnScreen(bID))
				UM_AdManager.ShowBanner(bID);
			UM_AdManager.RefreshBanner(bID);
		}

		public static void BilOsanaShowADS(bool _chartboost = false, bool _admob = false, bool _applovin = false)
		{

			if (ZallaDexLogin.GameServer.Achieve ["gemBought"] != null) {
				gemBoughtLevel = GemBoughtMapRatio (ZallaDexLogin.GameServer.Achieve ["gemBought"].AsInt);
				gemBoughtRecord = ZallaDexLogin.GameServer.Achieve ["gemBought"].AsInt;
			} else {
				gemBoughtLevel = 1;
				gemBoughtRecord = 0;
			}

			// Level 20 is reached only at 12750 gems or more, so these players skip the ad unless
			// adButtonPlay was set by SetAdCooldownTimeUp; it is cleared here.
			if (gemBoughtLevel == gemBoughtLevelArray [6]) {
				if (gemBoughtRecord >= 12750 && !adButtonPlay) {
					ZallaDexLogin.GameServer.DebugLog ("No Ad");
					return;
				} else if (adButtonPlay) {
					ZallaDexLogin.GameServer.DebugLog ("Play Ad");
					adButtonPlay = false;
				}
			}

			float cbRate = 0.2f;
			// The localized text is used only when the lookup returns something other than the
			// key; text that fails to parse sets the rate to 0.
			if (TextLocalization.Language.text ("cbrate") != "cbrate") {
				float.TryParse (TextLocalization.Language.text ("cbrate"), out cbRate);
			}

			float admobRate = 0.7f;
			if (TextLocalization.Language.text ("admobRate") != "admobRate") {
				float.TryParse (TextLocalization.Language.text ("admobRate"), out admobRate);
			}

			// Makes the weights cumulative: with defaults 0.2 and 0.7, a draw below 0.2 picks
			// Chartboost, below 0.9 AdMob, and the rest AppLovin.
			admobRate += cbRate;

			float rate = UnityEngine.Random.value;

			if (_chartboost) {
				showChartboost ();
				return;
			} else if (_admob) {
				showAdmob ();
				return;
			} else if(_applovin) {
				showApplovin ();
				return;
			}

			if (rate < cbRate)
			{
				if (showChartboost())
				{
					// Only this branch credits coins here, a flat chartboostReward without the
					// gem-level factor.
					ZallaDexLogin.GameServer.statsEasyQuery (new ZallaDexLogin.StatsQuery (ZallaDexLogin.StatsAction.earn, "coin", chartboostReward), CoinAddedNew);
				}
			} else if (rate < admobRate) {
				if (showAdmob()) {
				}
			}
			else
			{
				if (showApplovin()) {
					isClosedAppLovin = true;
				}
			}
		}

		public static void CoinAddedNew(string error, string message, InGameCurrency field, int val)
		{
			// The load screen is hidden whatever the outcome; on a server error no coins are
			// credited locally.
			LoadScreen.instance.Hide(0);
			if (error != null)
			{
				return;
			}
			MjSave.earnCurrency(InGameCurrency.coin, val);
		}

		public static bool showAdmob()
		{
			if (Time.time - cooldownTimer < TimeNext)
			{
				return false;
			}
			cooldownTimer = Time.time;

			Debug.Log ("============= Show Admob");

			UM_AdManager.ShowInterstitialAd ();
			admobSecondTest = true;

			return true;
		}

		public static void AdmobTest ()
		{
			if (admobSecondTest) {
				UM_AdManager.ShowInterstitialAd ();
				UM_AdManager.LoadInterstitialAd ();
				admobSecondTest = false;
			}
		}

		public static bool showApplovin()
		{
			if (Time.time - cooldownTimer < TimeNext)
			{
				return false;
			}
			cooldownTimer = Time.time;

			Debug.Log ("============= Show Applovin");
			AppLovin.ShowInterstitial ();
			AppLovin.PreloadInterstitial ();
			return true;
		}

		public static bool showChartboost()
		{
			if (Time.time - cooldownTimer < TimeNext)
			{
				return false;
			}
			cooldownTimer = Time.time;
			// With nothing cached, a cache request is sent and a show is still attempted; true is
			// returned either way, and the cooldown is used up.
			if (Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.showInterstitial(CBLocation.Default);
				return true;
			}
			else
			{
				CacheChartboost();
				Debug.Log("============= Show ChartBoost");
				Chartboost.showInterstitial(CBLocation.Default);

				return true;
			}
		}

		public static void showInterstitial()
		{
			// Uses a ten-second wait instead of TimeNext, then splits evenly between Chartboost
			// and AdMob.
			if (Time.time - cooldownTimer < 10)
				return;
			cooldownTimer = Time.time;
			if (UnityEngine.Random.value > 0.5f)
			{
				if (Chartboost.hasInterstitial(CBLocation.Default))
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else
				{
					CacheChartboost();
					Chartboost.showInterstitial(CBLocation.Default);
				}
			}
			else
			{
				UM_AdManager.StartInterstitialAd();
			}
		}

		public static void showRewardedAd()
		{
			ShowOptions options = new ShowOptions();
			options.gamerSid = ZallaDexLogin.GameServer.GameID+'.'+ZallaDexLogin.GameServer.IMEI;
			Advertisement.Show("rewardedVideoZone", options);
		}

		public static void ChartBoostAddCoin()
		{
			// Scales the base reward by the gem level, e.g. 700 gems bought gives level 5 and 10 *
			// 5 = 50 coins.
			ZallaDexLogin.GameServer.statsEasyQuery (new ZallaDexLogin.StatsQuery (ZallaDexLogin.StatsAction.earn, "coin", chartboostReward*GemBoughtMapRatio()), CoinAddedNew);
		}

		public static void AdmobAddCoin()
		{
			ZallaDexLogin.GameServer.statsEasyQuery (new ZallaDexLogin.StatsQuery (ZallaDexLogin.StatsAction.earn, "coin", admobReward*GemBoughtMapRatio()), CoinAddedNew);
			UM_AdManager.LoadInterstitialAd ();
		}

		public static void AdmobLoadFail()
		{
			UM_AdManager.LoadInterstitialAd ();
		}

		/// <summary>
		/// The level at the index of the first threshold above quantity wins, and anything at or past
		/// 12750 gets the last level. Examples: 0→1, 700→5, 12750→20.
		/// </summary>
		public static int GemBoughtMapRatio(int quantity)
		{
			for (int i = 0; i < gemBoughtQTArray.Length; i++) {
				if (quantity < gemBoughtQTArray [i]) {
					return gemBoughtLevelArray [i];
				}
			}

			return gemBoughtLevelArray [gemBoughtLevelArray.Length - 1];
				
		}

		public static int GemBoughtMapRatio()
		{
			// Reads the gemBought achievement, treating a missing entry as 0, stores it in
			// gemBoughtRecord, then maps it the same way as the overload that takes a quantity.
			if (ZallaDexLogin.GameServer.Achieve ["gemBought"] != null) {
				gemBoughtRecord = ZallaDexLogin.GameServer.Achieve ["gemBought"].AsInt;
			} else {
				gemBoughtRecord = 0;
			}
			
			for (int i = 0; i < gemBoughtQTArray.Length; i++) {
				if (gemBoughtRecord < gemBoughtQTArray [i]) {
					return gemBoughtLevelArray [i];
				}
			}

			return gemBoughtLevelArray [gemBoughtLevelArray.Length - 1];
				
		}

		public static string ScopeAdCoinReward()
		{
			// Computes the three scaled rewards, logs the AdMob and AppLovin ones, and returns an
			// empty string.
			int admReward = admobReward * GemBoughtMapRatio ();
			int cbReward = chartboostReward * GemBoughtMapRatio ();
			int alReward = applovinReward * GemBoughtMapRatio ();

			ZallaDexLogin.GameServer.DebugLog ("admobReward " + admobReward + " * " + GemBoughtMapRatio () + " = " + admReward);
			ZallaDexLogin.GameServer.DebugLog ("applovinReward " + applovinReward + " * " + GemBoughtMapRatio () + " = " + alReward);


			return String.Empty;
		}
	}
}
