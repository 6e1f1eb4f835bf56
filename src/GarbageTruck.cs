/*
 * Runs a garbage-truck pickup as a chain of Invoke timers. pickUpGarbage hangs the trash can on
 * the hooks, and 7 s later dropGarbage plays the drop. Another 7 s later, startFade darkens the
 * screen through GamePlayManager, and returnToGame restores the player's camera and controls and
 * ends the objective. A separate chain walks the civilian back and then hides it.
 */
using UnityEngine;

public class GarbageTruck : MonoBehaviour {

    public GamePlayManager gpm;
    public GameObject civilian;
    public GameObject trashCan;
    public GameObject hooks;
    public GameObject truckBody;
    public GameObject garbage;
    public GameObject nextDestination;

    void Start() {

    }

    public void hidetimeImg() {
    }

    public void OnCollisionEnter(Collision other) {
        Debug.Log("test");
        if (other.gameObject.tag == "Enemy") {
            // Each hit by an object tagged Enemy costs 3 seconds on the shared timer.
            gpm.time.timeLeft = gpm.time.timeLeft - 3;
            Invoke("hidetimeImg", 1f);
        }

    }

    public void returnToGame() {
        // Moves the trash can back under the truck from the hooks it was parented to in
        // pickUpGarbage.
        trashCan.transform.parent = this.gameObject.transform;
        trashCan.SetActive(false);
        garbage.SetActive(false);

        gpm.mainCam.SetActive(true);
        gpm.mainCanvas.SetActive(true);
        gpm.player.GetComponent<Rigidbody>().isKinematic = false;

        // Level 1 completes here. Levels 4 and above need two deliveries: the first reveals
        // nextDestination and marks firstObjectiveCleared, and the second completes. Levels 2 and
        // 3 do neither here.
        if (GameConstants.activeLevel == 1) {
            Invoke("Complete", 1.5f);
        }

        if (GameConstants.activeLevel >= 4) {
            if (GameConstants.firstObjectiveCleared == true) {
                Invoke("Complete", 1.5f);
            }
            else {
                nextDestination.SetActive(true);
                GameConstants.firstObjectiveCleared = true;
            }
        }
    }

    public void startFade() {
        gpm.fadeIn(1.5f);
        // returnToGame runs at 1.3 s, just before the 1.5 s fade finishes.
        Invoke("returnToGame", 1.3f);
    }

    public void pickUpGarbage() {
        trashCan.transform.parent = hooks.transform;
        GetComponent<Animator>().SetBool("isPick", true);
        Invoke("dropGarbage", 7f);
    }

    public void dropGarbage() {
        GetComponent<Animator>().SetBool("isDrop", true);
        Invoke("startFade", 7f);

    }

    public void CivilianReturn() {
        civilian.GetComponent<Animator>().SetBool("isIdle", true);
        civilian.GetComponent<Animator>().SetBool("isWalking", true);
        civilian.GetComponent<MyWayPoint>().reverse = true;
        Invoke("CivilianReturn2", 0.5f);
    }

    public void CivilianReturn2() {
        civilian.GetComponent<MyWayPoint>().go = true;
        Invoke("CivilianReturn3", 4.5f);
    }

    public void CivilianReturn3() {
        civilian.SetActive(false);
    }

    public void Complete() {
        gpm.LevelComplete();
    }

    public void Fail() {
        gpm.GameOver();
    }
}
