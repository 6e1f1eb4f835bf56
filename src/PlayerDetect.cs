/*
 * Sweeps yaw back and forth from Angle left to Angle right of the starting rotation and casts a
 * ray forward up to Range. When the nearest hit is a Player collider, the parent EnemyAI is
 * flagged as having detected the player.
 */
using UnityEngine;

public class PlayerDetect : MonoBehaviour {

	private Vector3 pointA;
	private Vector3 pointB;
	public float Angle = 70f;   //from original rotation
	public float speed = 2f;

	public float Range = 50f;

	// Use this for initialization
	void Start () {
		pointA = transform.eulerAngles + new Vector3 (0, Angle, 0);
		pointB = transform.eulerAngles + new Vector3 (0, -Angle, 0);
	}

	// Update is called once per frame
	void Update () {
		// PingPong runs 0 to 1 and back, so with speed 2 one sweep takes half a second.
		float amt = Mathf.PingPong (Time.time*speed, 1.0f);
		transform.eulerAngles = Vector3.Lerp (pointA, pointB, amt);

		RaycastHit hit;

		if (Physics.Raycast (transform.position, transform.forward, out hit, Range)){
			Debug.DrawRay (transform.position, (transform.forward * Range), Color.green);
			if (hit.collider.tag == "Player") {
				gameObject.GetComponentInParent<EnemyAI> ().changeAnimatorBool ("playerDetected",true );
				gameObject.GetComponentInParent<EnemyAI> ().playerDetected = true;
			}
		}
	}
}
