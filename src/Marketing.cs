/*
 * Puts icons on the promotion buttons and, when one is pressed, opens a store page whose app id
 * comes from links.
 */
using UnityEngine;
using UnityEngine.UI;
public class Marketing : MonoBehaviour {
	public Button[] buttons;
	public Sprite[] icons;
	public string[] links;
	// Use this for initialization
	void Start () {

		Debug.Log("asdf");
		// Loops over icons, so buttons needs at least as many entries as icons.
		for(int i=0; i<icons.Length; i++){
			Debug.Log(i);
			buttons[i].GetComponent<Image>().sprite = icons[i];
		}

	}
	public void marketingLink(int val){
		// Values 1 to 3 map to links[0] to links[2]; any other value only logs.
		switch (val){
		case 1:


			Application.OpenURL("https://play.google.com/store/apps/details?id="+links[0]);
			break;

		case 2:
			Application.OpenURL("https://play.google.com/store/apps/details?id="+links[1]);
			break;

		case 3:
			Application.OpenURL("https://play.google.com/store/apps/details?id="+links[2]);
			break;

		default:
			Debug.Log("MarketingLink Default");
			break;
		}
	}


}
