/*
 * Tests trigger entries for a Client reaching a RideOn object or a Client2 reaching a RideOff
 * object, and neither case changes any state.
 */
using UnityEngine;

public class RiderNearDoor : MonoBehaviour {

	public GamePlayManager gpm;
	public LevelManager lm;
	bool oneTimeCheck;
	bool ridersCheck;
	// Use this for initialization
	void Start () {
		
	}

	public void OnTriggerEnter(Collider other){
		if (gameObject.tag == "RideOn" && other.gameObject.tag == "Client"){
			
		}
		if (gameObject.tag == "RideOff" && other.gameObject.tag == "Client2"){
			
		}
	}
}
