/*
 * Handles the player touching an obstacle or the level end. On an obstacle the player's rigidbody
 * turns kinematic, this mesh starts flashing, an optional parent Animator freezes, and GameOver
 * follows in three seconds. On End the main canvas hides and LevelComplete follows in three
 * seconds.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour {

	public GamePlayManager gpm;
	public Material materialToRender;
	Material objectMaterial;

	public bool isAnimator;

	// Use this for initialization
	void Start () {
		objectMaterial = gameObject.GetComponent<MeshRenderer> ().material;
	}

	public void OnTriggerEnter(Collider other){
		Debug.Log ("Obstacles:OnTriggerEnter: other is: " + other.gameObject.name);
		if (gameObject.tag == "obstacle") {
			if (other.gameObject.tag == "Player") {
				Debug.Log ("player triggered "+isAnimator);
				other.gameObject.GetComponentInParent<Rigidbody> ().isKinematic = true;
				changeMaterial ();
				if (isAnimator) {
					print ("stop");
					gameObject.GetComponentInParent<Animator>().speed = 0;
				}

				Invoke ("LevelFail", 3);

			}
		}
		if (gameObject.tag == "End" && other.gameObject.tag == "Player") {
			Debug.Log ("player triggered");
			other.gameObject.GetComponentInParent<Rigidbody> ().isKinematic = true;
			gpm.mainCanvas.SetActive (false);
			Invoke ("Complete", 3);
		}
	}

	public void changeMaterial(){
		gameObject.GetComponent<MeshRenderer> ().material = materialToRender;
		// changeMaterial and changeMaterial2 schedule each other every half second, so the
		// flashing repeats until this object's Invokes stop.
		Invoke ("changeMaterial2", 0.5f);
	}

	public void changeMaterial2(){
		gameObject.GetComponent<MeshRenderer> ().material = objectMaterial;
		Invoke ("changeMaterial", 0.5f);
	}

	public void LevelFail(){
		gpm.mainCanvas.SetActive (true);
		gpm.GameOver ();
	}

	public void Complete(){
		gpm.mainCanvas.SetActive (true);
		gpm.LevelComplete ();
	}
}
