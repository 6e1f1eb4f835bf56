// Stand-ins for the ad networks' SDKs: Unity Ads (UnityEngine.Advertisements), AdMob
// (GoogleMobileAds.Api) and Chartboost (ChartboostSDK). No ad network is reached: each prints what
// it shows, and a loaded ad plays to its end. A test may set fill to false to have no ad, and
// Unity Ads' result to Skipped or Failed.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {

		static bool initialized;
		public static bool fill = true;
		public static ShowResult result = ShowResult.Finished;

		internal static void Reset() {
			initialized = false;
			fill = true;
			result = ShowResult.Finished;
		}

		public static void Initialize(string gameId) {
			initialized = true;
		}

		public static bool IsReady(string placementId = null) {
			return initialized && fill;
		}

		public static void Show(string placementId = null, ShowOptions options = null) {
			ShowResult shown = IsReady() ? result : ShowResult.Failed;
			Debug.Log("Unity Ads: " + (placementId ?? "video") + " " + shown);
			options?.resultCallback?.Invoke(shown);
		}
	}
}

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Reward : EventArgs {
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class RewardBasedVideoAd {

		public static bool fill = true;
		public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		internal static void Reset() {
			Instance = new RewardBasedVideoAd();
			fill = true;
		}

		/// <summary>
		/// Loading ends within the call, raising OnAdLoaded or OnAdFailedToLoad before LoadAd
		/// returns, where the AdMob SDK loads in the background and raises them later.
		/// </summary>
		public void LoadAd(AdRequest request, string adUnitId) {
			loaded = fill;
			if (loaded) {
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
			else {
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
			}
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			if (loaded) {
				loaded = false;
				Debug.Log("AdMob: rewarded video played");
				OnAdRewarded?.Invoke(this, new Reward());
			}
		}
	}

	public class InterstitialAd {

		public static bool fill = true;
		bool loaded;

		/// <summary>
		/// The ad unit id is ignored, and LoadAd marks the ad loaded at once from fill, unlike
		/// AdMob, which loads asynchronously.
		/// </summary>
		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			loaded = fill;
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			if (loaded) {
				loaded = false;
				Debug.Log("AdMob: interstitial played");
			}
		}

		public void Destroy() {
			loaded = false;
		}
	}
}

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost {

		public static bool fill = true;

		public static void showInterstitial(CBLocation location) {
			if (fill) {
				Debug.Log("Chartboost: interstitial played");
			}
		}
	}
}
