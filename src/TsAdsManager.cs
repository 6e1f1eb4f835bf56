using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;

/// <summary>
/// Shows the AdMob, Unity Ads and Chartboost interstitials. None shows once the removeAds purchase
/// is stored.
/// </summary>
public static class TsAdsManager {

	/// <summary>
	/// Ad identifier is a placeholder to be replaced with the real ID.
	/// </summary>
	public static string AdmobInterstitialID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

	static InterstitialAd interstitial;

	static bool adsRemoved(){
		return PlayerPrefs.GetInt(GameConstants.removeAds,0)==1;
	}

	// Loads the next interstitial, which the next ShowAdmobInterstitial shows.
	public static void InitializeAdmobInterstitial(){
		if(adsRemoved()){
			return;
		}
		interstitial = new InterstitialAd(AdmobInterstitialID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public static void ShowAdmobInterstitial(){
		if(adsRemoved()){
			return;
		}
		// The first call of a launch loads the ad it shows.
		if(interstitial == null){
			InitializeAdmobInterstitial();
		}
		if(interstitial.IsLoaded()){
			interstitial.Show();
		}
	}

	// Drops the loaded interstitial, so the purchase that removes ads takes effect at once.
	public static void HideAdmob(){
		if(interstitial != null){
			interstitial.Destroy();
			interstitial = null;
		}
	}

	public static void ShowUnityAd(){
		if(!adsRemoved() && Advertisement.IsReady()){
			Advertisement.Show();
		}
	}

	public static void ShowChartboost(){
		if(!adsRemoved()){
			Chartboost.showInterstitial(CBLocation.Default);
		}
	}
}
