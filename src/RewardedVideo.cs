/*
 * Keeps one AdMob rewarded-video handler alive across scenes, and any second copy destroys its own
 * object. Two seconds after Start it requests an ad. Showing plays a loaded ad or falls back to
 * GamePlayManager.ShowRewardedAd. A granted reward advances the level, loads the LevelSelection
 * scene and logs an analytics event.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class RewardedVideo : MonoBehaviour {

	public static RewardedVideo instance = null;
	private RewardBasedVideoAd rewardBasedVideoAd;
	bool oneTimeCheck;

	void Awake()
	{
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);

		DontDestroyOnLoad(gameObject);
	}


	void Start()
	{
		rewardBasedVideoAd =  RewardBasedVideoAd.Instance;
		// The request is delayed two seconds, so the handlers attached on the next lines are in
		// place before loading begins.
		Invoke ("RequestRewardBasedVideo", 2f);
		this.rewardBasedVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		this.rewardBasedVideoAd.OnAdLoaded += HandleOnAdLoaded;
		this.rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}

	public void RequestRewardBasedVideo()
	{
		string adUnitId = GameConstants.AdmobRewardedVideoID;
		AdRequest request = new AdRequest.Builder().Build();
		this.rewardBasedVideoAd.LoadAd(request, adUnitId);
	}

	public void showAdmobRewardedVideo(){
		GamePlayManager gpm = FindObjectOfType<GamePlayManager> ();
		if (rewardBasedVideoAd.IsLoaded()) {
			rewardBasedVideoAd.Show ();
		}else
			gpm.ShowRewardedAd();	
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		GamePlayManager gpm = FindObjectOfType<GamePlayManager> ();
		Debug.Log ("Unity AdmobRewardGiven");
		// nextLevel runs before the scene change, while this scene's GamePlayManager still exists.
		gpm.nextLevel ();

		Application.LoadLevel ("LevelSelection");
		Analytics.LogEvent ("RewardedVideo", "AdMobSkipLevel",GameConstants.activeLevel);
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("Admob RewardedVideo FailedToLoad");
		Debug.Log("Admob RewardedVideo FailedToLoad 2");
	}

	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("OnAdLoaded event received.");
		Debug.Log("OnAdLoaded event received. 2");
	}
}
