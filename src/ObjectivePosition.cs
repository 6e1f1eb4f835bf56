/*
 * Vehicles hit by the Player, or by another Vehicle in level 7, count hits, then show explosion
 * and deactivate five seconds later. In level 5 a ways object becomes the arrow's look target. A
 * Vehicle or Player entering a ways trigger sets enemyDeadCount to 2.
 */
using UnityEngine;

public class ObjectivePosition : MonoBehaviour {

	public GameObject explosion;
	public GamePlayManager gpm;
	int hitCount;

	// Use this for initialization
	void Start () {
		if (GameConstants.activeLevel == 5 && gameObject.tag == "ways") {
			gpm.arrow.gameObject.GetComponent<MyLookAt> ().target=gameObject.transform;
		}
	}

	public void OnCollisionEnter(Collision other){
		Debug.Log ("other is: " + other.gameObject.tag);
		if (gameObject.tag == "Vehicle") {
			if (other.gameObject.tag == "Player") {
				// Hits one to five only count up, so the sixth matching hit triggers the explosion
				// and restarts the count.
				if (hitCount == 5) {
					explosion.SetActive (true);
					hitCount = 0;
					Invoke ("destroyCar", 5);
				} else {
					hitCount++;
				}
			}

			if (GameConstants.activeLevel == 7) {
				if (other.gameObject.tag == "Vehicle") {
					if (hitCount == 5) {
						explosion.SetActive (true);
						hitCount = 0;
						Invoke ("destroyCar", 5);
					} else {
						hitCount++;
					}
				}
			}
		}
	}

	public void destroyCar(){
		gameObject.SetActive (false);
	}

	public void OnTriggerEnter(Collider other){
		if (gameObject.tag == "ways") {
			if (other.gameObject.tag == "Vehicle" || other.gameObject.tag == "Player") {
				GameConstants.enemyDeadCount = 2;
			}
		}
		if (gameObject.tag == "End" && other.gameObject.tag == "Player") {
			
		}
	}

	public void OnTriggerExit(Collider other) {
		
	}
}
