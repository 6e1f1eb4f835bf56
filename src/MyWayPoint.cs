/*
 * Walks this object toward the children of path in turn, turning to face the current child and
 * stepping forward at speed. Within minDistance it picks the next index. In forward mode it stops
 * after the last child. In reverse mode it wraps from the first child to the last. With rand set
 * it picks any child.
 */
using UnityEngine;

public class MyWayPoint : MonoBehaviour {

	public GameObject[] waypoints;
	public GameObject path;
	public GamePlayManager gpm;
	public int num;
	public float minDistance;
	public float speed;
	public bool rand;
	public bool reverse;
	public bool go = true;

	// Use this for initialization
	void Start () {
		if (reverse) {
			num = path.transform.childCount - 1;
		} else {
			num = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance (gameObject.transform.position, path.transform.GetChild (num).transform.position);

		if (go) {
			if (distance > minDistance) {
				Move ();
			} else if (!rand) {
				if (reverse) {
					if (num == 0) {
						num = path.transform.childCount - 1;

					} else {
						num--;
					}
				} else {
					// Reaching the last child clears go, so this object stops until go is set
					// again, with num back at 0.
					if (num + 1 == path.transform.childCount) {
						if (gameObject.tag == "Human") {

						}
						go = false;
						num = 0;

					} else {
						num++;
					}
				}
			} else {
				// Random mode draws the next index from the path's children.
				num = Random.Range (0, path.transform.childCount);
			}
		}
	}

	public void Move(){
		
		gameObject.transform.LookAt (path.transform.GetChild (num).transform.position);
		gameObject.transform.position += gameObject.transform.forward * speed * Time.deltaTime;

	}
}
