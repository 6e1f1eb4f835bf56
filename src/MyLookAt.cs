using UnityEngine;

/// <summary>
/// Turns this object toward the target every frame.
/// </summary>
public class MyLookAt : MonoBehaviour {

	public Transform target;

	// Update is called once per frame
	void Update () {
		transform.LookAt (target);
	}
}
