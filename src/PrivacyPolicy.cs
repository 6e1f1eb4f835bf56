/*
 * Counts starts in GameConstants.privacyCount and, unless PlayerPrefs marks the policy accepted,
 * shows the privacy panel on every third start. Accepting saves that flag so the panel stays
 * hidden, while declining only hides it.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour {

	public GameObject privacyPanel;
	public string privacyLink;

	// Use this for initialization
	void Start () {
		GameConstants.privacyCount++;
		if (PlayerPrefs.GetInt (GameConstants.privacy) == 1) {
			privacyPanel.SetActive (false);
		} else if(GameConstants.privacyCount >=3){
			togglePrivacyPanel (true);
			GameConstants.privacyCount = 0;
		}
	}

	public void togglePrivacyPanel(bool val){
		if (val) {
			privacyPanel.SetActive (true);
		} else {
			privacyPanel.SetActive (false);
		}
	}

	public void acceptPolicy(){
		privacyPanel.SetActive (false);
		PlayerPrefs.SetInt (GameConstants.privacy, 1);
		PlayerPrefs.Save ();

	}

	public void declinePolicy(){
		privacyPanel.SetActive (false);
	}

	public void visitWebsite(){
		Application.OpenURL (privacyLink);
	}
}
