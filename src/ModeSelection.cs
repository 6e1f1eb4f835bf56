/*
 * Records the chosen stage or mode in GameConstants.activeStage or activeMode and loads the next
 * scene. It can also load GamePlay in the background while a slider shows progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
public class ModeSelection : MonoBehaviour {
	public GameObject loading;
	public Slider loadingSlider;


	AsyncOperation async;

	void Start () {
		Time.timeScale =1;

		Analytics.LogScreen("ModSelection");
		Screen.orientation = ScreenOrientation.AutoRotation;

	}
	public void startLoading(){
		StartCoroutine(loadingScreen());	
	}

	public IEnumerator loadingScreen() {
		loading.SetActive(true);
		async = SceneManager.LoadSceneAsync("GamePlay");
		// With activation held back, the load stops at a progress of 0.9. The loop fills the
		// slider and releases activation only when it reads exactly 0.9, and isDone turns true
		// only after the scene activates.
		async.allowSceneActivation = false;

		while (!async.isDone) {
			loadingSlider.value = async.progress;
			Debug.Log("progress: "+async.progress);
			if (async.progress == 0.9f) {
				loadingSlider.value = 1f;
				Debug.Log("progress: complete");
				async.allowSceneActivation = true;
			}
			// Waits one frame per pass so the slider can redraw.
			yield return null;
		}
	}
	public void selectCareer(){
		// Stage 1 goes through stage selection, while selectFree sets stage 2 and loads GamePlay
		// at once.
		GameConstants.activeStage = 1;

		SceneManager.LoadScene("StageSelection");
	}

	public void selectFree(){
		loading.SetActive(true);
		GameConstants.activeStage = 2;
		SceneManager.LoadScene("GamePlay");
	}

	public void selectCity(){
		GameConstants.activeMode = 1;

		SceneManager.LoadScene("LevelSelection");
	}

	public void selectCJungle(){
		GameConstants.activeMode = 2;
		SceneManager.LoadScene("LevelSelection");
	}
	public void toMainMenu(){
		SceneManager.LoadScene("MainMenu");

	}
	public void toModeSelection(){
		SceneManager.LoadScene("ModeSelection");
	}
}
