using UnityEngine;

/// <summary>
/// Declares fields but has no behaviour in Update.
/// </summary>
public class RadialLoadingBar : MonoBehaviour {

	public Transform loadingBar;
	float currentAmount;
	float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
