/*
 * Blinks three arrow objects in turn, each shown alone for interval seconds, with one, two and
 * three each scheduling the next in an endless loop.
 */
using UnityEngine;

public class DirectionArrowAnim : MonoBehaviour {

    /// <summary>
    /// Needs at least three entries; only indices 0 to 2 are used.
    /// </summary>
    public GameObject[] Arrows;
    public float interval = 0.7f;
	// Use this for initialization
	void Start () {
        one();
	}

    public void one()
    {
        Arrows[0].SetActive(true);
        Arrows[1].SetActive(false);
        Arrows[2].SetActive(false);
        Invoke("two", interval);
    }

    public void two()
    {
        Arrows[0].SetActive(false);
        Arrows[1].SetActive(true);
        Arrows[2].SetActive(false);
        Invoke("three", interval);
    }

    public void three()
    {
        Arrows[0].SetActive(false);
        Arrows[1].SetActive(false);
        Arrows[2].SetActive(true);
        Invoke("one", interval);
    }
}
