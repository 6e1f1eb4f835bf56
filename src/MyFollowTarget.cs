/*
 * Each frame, after Update, keeps this object at a fixed offset from target, with the x offset
 * mirrored by GameConstants.isFacingRight, and eases its yaw toward upperLimit or lowerLimit.
 */
using UnityEngine;

public class MyFollowTarget : MonoBehaviour {

	public Transform target;
	public float x;
	public float y;
	public float z;
	public float upperLimit;
	public float lowerLimit;
	public float upperXLimit;
	public float lowerXLimit;
	public float rotaionDampingAmount = 1.0f;

	void LateUpdate() {
		if (GameConstants.isFacingRight) {
			transform.position = target.position + new Vector3 (-x, y, z);
			// Pitch snaps to upperXLimit at once, while yaw closes a
			// rotaionDampingAmount-times-deltaTime fraction of the gap each frame, taking the
			// shorter way around.
			gameObject.transform.localEulerAngles = new Vector3 (upperXLimit, Mathf.LerpAngle (transform.eulerAngles.y, upperLimit, rotaionDampingAmount * Time.deltaTime), 0);
		} else {
			transform.position = target.position + new Vector3 (x, y, z);
			gameObject.transform.localEulerAngles = new Vector3 (lowerXLimit, Mathf.LerpAngle (transform.eulerAngles.y, lowerLimit, rotaionDampingAmount * Time.deltaTime), 0);

		}
	}
}
