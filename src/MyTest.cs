/*
 * Logs a message whenever this object is enabled or disabled.
 */
using UnityEngine;

public class MyTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		Debug.Log ("Screen Enabled");
	}

	void OnDisable(){
		Debug.Log ("Screen Disabled");
	}

}
