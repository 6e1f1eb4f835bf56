using UnityEngine;

/// <summary>
/// Holds only a GamePlayManager reference and runs no logic of its own.
/// </summary>
public class LookAtMe : MonoBehaviour {
	public GamePlayManager gpm;
	// Use this for initialization
	void Start () {
	
	}
	

}
