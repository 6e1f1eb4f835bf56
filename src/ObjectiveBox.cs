/*
 * Shows this object with the given text as the objective message, or hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveBox : MonoBehaviour {

	public GamePlayManager gpm;
	public Text objText;

	// Use this for initialization
	void Start () {
	
	}

	public void showObjBox(string textToShow){
		gameObject.SetActive (true);
		objText.text = textToShow;
	}

	public void hideObjBox(){
		gameObject.SetActive (false);
	}
}
