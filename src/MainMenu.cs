/*
 * Drives the main menu. On start it resets time, saves an unlocked level count of 1 on first run,
 * and hides the remove-ads button once ads were bought. Each navigation method plays a click,
 * shows an interstitial ad, requests the next one and loads its scene, while the escape key shows
 * an ad and then the exit panel. Purchases are handled much as in LevelSelection, with this button
 * hidden instead of locks refreshed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MainMenu : MonoBehaviour {
	public AudioSource btnSound;
	public GameObject exitPanel;
	public GameObject loading;
	public GameObject removeAdsBtn;
	void Start () {
		// Time.timeScale is global and carries across scene loads, so it is set back to 1 here.
		Time.timeScale =1;
		// Writes the default of 1 only when the key is missing, so a saved count is never lowered.
		if(!PlayerPrefs.HasKey(GameConstants.unlockedLevels)){

			PlayerPrefs.SetInt(GameConstants.unlockedLevels,1);
		}
		if(PlayerPrefs.GetInt(GameConstants.removeAds,0)==1){

			removeAdsBtn.SetActive(false);
		}


		Analytics.init();
		Analytics.LogScreen("MainMenu");
		Screen.orientation = ScreenOrientation.AutoRotation;

	}


	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			TsAdsManager.ShowChartboost();
			toggleExitScreen(true);
		}
	}
	public void toCharacterSelection(){
		btnSound.Play();
		// Every navigation method keeps the same order: show the current interstitial, request the
		// next, then load the scene.
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("CharacterSelection");
	}
	public void toSelection(){
		btnSound.Play();
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("Selection");
	}

	public void toLevelSelection(){
		btnSound.Play();
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("LevelSelection");
	}
	public void toModeSelection(){
		btnSound.Play();
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("ModeSelection");
	}

	public void toVehicleSelection(){
		btnSound.Play();
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("VehicleSelection");
	}

	public void RateUs(){
		btnSound.Play();
		Application.OpenURL(GameConstants.rateUsLink);
	}
	public void Marketing(){
		btnSound.Play();
		Application.OpenURL(GameConstants.marketingLink);
	}
	public void MoreApps(){
		btnSound.Play();
		Application.OpenURL(GameConstants.moreAppsLink);
	}
	public void toggleExitScreen(bool val){
		if(val){
			exitPanel.SetActive(true);
		}
		else{
			exitPanel.SetActive(false);
		}
	}
	public void YesExit(){
		Application.Quit();
	}
	public void NoResumePlay(){
		toggleExitScreen(false);
	}



	/// <summary>
	/// Only the test and unlock-all cases hide removeAdsBtn here. After the remove-ads case the
	/// flag is saved, and the next Start hides the button.
	/// </summary>
	public void onSuccess(Sdkbox.Product product) {
		Debug.Log("onSuccess: " + product.name);

		switch(product.id){
		case "android.test.purchased":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.SetInt(GameConstants.car1,1);
			PlayerPrefs.SetInt(GameConstants.car2,1);
			PlayerPrefs.SetInt(GameConstants.car3,1);
			PlayerPrefs.SetInt(GameConstants.car4,1);

			PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);


			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			removeAdsBtn.SetActive(false);

			Analytics.LogEvent("InAppPurchase","testPurchased",1);
			break;


		case "tas.zh.removeads":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			Debug.Log("removeAd Complete: " );
			Analytics.LogEvent("InAppPurchase","removeAds",1);
			break;

		case "tas.zh.unlockselection":
			PlayerPrefs.SetInt(GameConstants.car1,1);
			PlayerPrefs.SetInt(GameConstants.car2,1);
			PlayerPrefs.SetInt(GameConstants.car3,1);
			PlayerPrefs.SetInt(GameConstants.car4,1);

			PlayerPrefs.Save();
			Debug.Log("unlock Slection Complete: " );
			Analytics.LogEvent("InAppPurchase","UnlockSelection",1);
			break;
		case "tas.zh.unlocklevels":

			PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);


			PlayerPrefs.Save();
			Debug.Log("unlock levels Complete: " );
			Analytics.LogEvent("InAppPurchase","unlockLevels",1);
			break;
		case "tas.zh.unlockall":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.SetInt(GameConstants.car1,1);
			PlayerPrefs.SetInt(GameConstants.car2,1);
			PlayerPrefs.SetInt(GameConstants.car3,1);
			PlayerPrefs.SetInt(GameConstants.car4,1);

			PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);

			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			removeAdsBtn.SetActive(false);
			Debug.Log("unlock ALll Complete: " );
			Analytics.LogEvent("InAppPurchase","unlockAll",1);
			break;
		default:
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save();
			Debug.Log("default removeAds");
			break;
		}
	}
}
