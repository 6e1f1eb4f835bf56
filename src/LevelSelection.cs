/*
 * Runs the level selection screen. It hides the lock icon of each level index below the saved
 * unlocked count and pages through three groups of level buttons. A tapped level is recorded in
 * GameConstants.activeLevel when it is unlocked, then GamePlay or another scene is loaded. The
 * unlocked count lives in PlayerPrefs under GameConstants.unlockedLevels with a default of 1, and
 * the purchase callback can raise it to 60 and refresh the locks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelSelection : MonoBehaviour {
	public AudioSource btnSound;
	public GameObject[] locks;
	public GameObject firstLevels;
	public GameObject secondLevels;
	public GameObject thirdLevels;
	public GameObject loading;

	/// <summary>
	/// Which group of buttons is showing, 1 to 3; nextLevels and prevLevel wrap it around.
	/// </summary>
	int activeLevelScreen = 1;
	/// <summary>
	/// Set by the first tap on any level button, locked or not; toGamePlay falls back to level 1
	/// only while it is still false.
	/// </summary>
	bool btnPressed;
	public GameObject levelLockedPanel;
	public GameObject storePanel;
	public GameObject selectBtn;

	void Start () {
		selectBtn.SetActive(false);
		checkLevelsAreLocked();
		Time.timeScale =1;
		Analytics.LogScreen("LevelSelection");
		Screen.orientation = ScreenOrientation.AutoRotation;

	}



	/// <summary>
	/// Hides locks[i] for every i below the unlocked count, so a count of 3 hides the first three
	/// locks. This method only ever hides locks, leaving the rest in whatever state the scene gave
	/// them.
	/// </summary>
	public void checkLevelsAreLocked(){

		for(int i=0; i<locks.Length; i++){

			if(i<PlayerPrefs.GetInt(GameConstants.unlockedLevels,1)){

				locks[i].SetActive(false);
			}else{
			}
		}

	}


	void Update () {
		if (Input.GetKeyUp("escape"))
		{

			toVehicleSelection();

		}
	}


	public void toggleLockPanel(bool val){
		if(val){
			levelLockedPanel.SetActive(true);
		}
		else{
			levelLockedPanel.SetActive(false);
		}
	}

	public void toggleStorePanel(bool val){
		if(val){
			storePanel.SetActive(true);
		}
		else{
			storePanel.SetActive(false);
		}
	}
	public void nextLevels(){
		btnSound.Play();
		activeLevelScreen ++;
		// Past 3 the counter wraps back to 1, so paging forward cycles 1, 2, 3, 1.
		if(activeLevelScreen>3){
			activeLevelScreen = 1;

		}


		switch(activeLevelScreen){
		case 1:
			firstLevels.SetActive(true);
			secondLevels.SetActive(false);
			thirdLevels.SetActive(false);
			break;
		case 2:
			firstLevels.SetActive(false);
			secondLevels.SetActive(true);
			thirdLevels.SetActive(false);
			break;
		case 3:
			firstLevels.SetActive(false);
			secondLevels.SetActive(false);
			thirdLevels.SetActive(true);
			break;




		}
	}
	public void prevLevel(){
		btnSound.Play();
		activeLevelScreen --;
		// Going back from 1 gives 0, which wraps to 3.
		if(activeLevelScreen ==0){
			activeLevelScreen = 3;
		}
		switch(activeLevelScreen){

		case 1:
			Debug.Log("next 1");
			firstLevels.SetActive(true);
			secondLevels.SetActive(false);
			thirdLevels.SetActive(false);
			break;
		case 2:
			Debug.Log("next 1");
			firstLevels.SetActive(false);
			secondLevels.SetActive(true);
			thirdLevels.SetActive(false);
			break;
		case 3:
			firstLevels.SetActive(false);
			secondLevels.SetActive(false);
			thirdLevels.SetActive(true);
			break;



		}

	}
	public void toGamePlay(){
		btnSound.Play();
		loading.SetActive(true);

		// If no level button was tapped, level 1 is used. Otherwise activeLevel keeps the last
		// unlocked choice, even when the latest tap was on a locked level.
		if(!btnPressed){


			GameConstants.activeLevel =1;
		}

		Application.LoadLevel("GamePlay");

	}
	public void toVehicleSelection(){
		btnSound.Play();
		Application.LoadLevel("VehicleSelection");
	}
	public void toMainMenu(){
		btnSound.Play();
		Application.LoadLevel("MainMenu");

	}

	/// <summary>
	/// Returns true when the level is playable. With an unlocked count of 3, level 4 shows the
	/// locked panel, hides the select button and returns false, while level 3 shows the button and
	/// returns true.
	/// </summary>
	public bool checkIfLocked(int leveltoCheck){
		if (leveltoCheck > PlayerPrefs.GetInt(GameConstants.unlockedLevels,1)){
			toggleLockPanel(true);
			selectBtn.SetActive(false);
			return false;


		}
		else{
			selectBtn.SetActive(true);
			return true;
		}

	}

	public void selectLevel(int num){
		btnSound.Play();
		btnPressed = true;
		bool isUnlocked = checkIfLocked(num);

		if(isUnlocked){
			GameConstants.activeLevel = num;
		}
		else{
		}

	}




	/// <summary>
	/// Purchase callback that writes the bought flags into PlayerPrefs and saves them. For
	/// unlocking products it also refreshes the locks and closes the store and lock panels. Product
	/// ids not matched by any case still get ad removal in the default branch.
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

			// 60 is written as the unlocked count, so checkLevelsAreLocked then hides every lock
			// as long as the array holds at most 60 entries.
			PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);


			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			checkLevelsAreLocked();
			toggleStorePanel(false);
			toggleLockPanel(false);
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
			checkLevelsAreLocked();
			toggleStorePanel(false);
			toggleLockPanel(false);
			Debug.Log("unlock Slection Complete: " );
			Analytics.LogEvent("InAppPurchase","UnlockSelection",1);
			break;
		case "tas.zh.unlocklevels":

			PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);


			PlayerPrefs.Save();
			checkLevelsAreLocked();
			toggleStorePanel(false);
			toggleLockPanel(false);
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
			checkLevelsAreLocked();
			toggleStorePanel(false);
			toggleLockPanel(false);


			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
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
