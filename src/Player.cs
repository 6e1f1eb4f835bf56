/*
 * Each frame, turns the player to face along GameConstants.isFacingRight and counter-rotates the
 * health bar so it keeps one orientation. It also pins local z to 0. Touching a boss1 trigger
 * deals damage once, then ignores further boss1 touches for 0.3 seconds, until reset clears isHit.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public Damage damage;
	bool isHit;
	public float faceAngle = 90f;
	public GameObject healthBar;

	// Use this for initialization
	void Start () {
		
	}

	public void OnTriggerEnter(Collider other){
		if (gameObject.tag == "Player"){
			if (other.gameObject.tag == "boss1" && !isHit) {
				gameObject.GetComponent<Invector.CharacterController.vThirdPersonController> ().TakeDamage (damage,true);
				isHit = true;
				Invoke ("reset", 0.3f);
				return;
			}
		}
	}

	public void reset(){
		isHit = false;
	}

	// Update is called once per frame
	void Update () {
		if (GameConstants.isFacingRight) {
			gameObject.transform.localEulerAngles = new Vector3(0,90,0);
			healthBar.transform.localEulerAngles=new Vector3(0,-90,0);
		}
		else {
			gameObject.transform.localEulerAngles = new Vector3 (0, -90, 0); 
			healthBar.transform.localEulerAngles=new Vector3(0,90,0);
		}
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,0);
	}
}
