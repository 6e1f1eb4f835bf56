using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's time down and shows the whole seconds left. At zero the survival levels 6,
/// 10 and 14 are complete and the others fail; GamePlayManager.Update then ends the level.
/// </summary>
public class Timer : MonoBehaviour {

	public float timeLeft;
	public Text timerText;
	bool timeUp;

	void Update () {
		if(timeUp){
			return;
		}
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0){
			timeLeft = 0;
			timeUp = true;
			// These levels are "Survive the Zombie Attack Within The Time!".
			if(GameConstants.activeLevel == 6 || GameConstants.activeLevel == 10 || GameConstants.activeLevel == 14){
				GameConstants.isLevelComplete = true;
			}
			else{
				GameConstants.isLevelFail = true;
			}
		}
		timerText.text = Mathf.Ceil(timeLeft).ToString();
	}
}
