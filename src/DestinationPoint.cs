/*
 * Drives one objective marker. Each frame it rewrites the shared objective text according to the
 * current level number, showing the distance to this object, the zombies left, or a survival
 * notice, and it shows or hides the kill bar to match. A Pump-tagged instance counts collisions
 * and reveals the next destination after four hits. When the player enters a Finish-tagged
 * trigger, it slows time and schedules the level-complete call through the gameplay manager.
 */
using UnityEngine;

public class DestinationPoint : MonoBehaviour
{
    public GamePlayManager gpm;
    public GameObject nextDestination;
    public GameObject objHide;

    bool updateCheck;
    bool oneTimeCheck;
    bool twoTimeCheck;
    bool completeTimeCheck;
    public GameObject explosion;
    public int hitCount;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Levels not listed in any branch hide the objective text but leave the kill bar as it was
        // last set.
        if (GameConstants.activeLevel == 1 || GameConstants.activeLevel == 2 || GameConstants.activeLevel == 3||
            GameConstants.activeLevel == 5 || GameConstants.activeLevel == 7 || GameConstants.activeLevel == 9
            || GameConstants.activeLevel == 11 || GameConstants.activeLevel == 13)
        {
            gpm.destinationText.gameObject.SetActive(true);

            // The distance is rounded up to whole meters, so 12.3 units shows as 13.
            gpm.destinationText.text = "Reach The Safe Point" + "\n"
                + Mathf.Ceil(Vector3.Distance(this.gameObject.transform.position, gpm.player.transform.position))
                + " meters to Safe Point";

            gpm.killbar.SetActive(false);
        }
        else if (GameConstants.activeLevel == 4 || GameConstants.activeLevel == 12)
        {
            gpm.destinationText.gameObject.SetActive(true);

            // The remaining count is the level's target minus the global death counter. At level 4
            // the target is killTargets[4], which is 15, so six kills show 9 Zombies Left.
            gpm.destinationText.text = "Kill All The Zombies Within The Time" + "\n"
               + (GameConstants.killTargets[GameConstants.activeLevel] - GameConstants.enemyDeadCount) + " Zombies Left!";

            gpm.killbar.SetActive(true);
        }
        else if (GameConstants.activeLevel == 6 || GameConstants.activeLevel == 10 || GameConstants.activeLevel == 14)
        {
            gpm.destinationText.gameObject.SetActive(true);

            gpm.destinationText.text = "Survive the Zombie Attack Within The Time!";

            gpm.killbar.SetActive(false);

        }
        else if (GameConstants.activeLevel == 8 || GameConstants.activeLevel == 15)
        {
            gpm.destinationText.gameObject.SetActive(true);

            gpm.destinationText.text = "Kill All The Zombies" + "\n"
                + (GameConstants.killTargets[GameConstants.activeLevel] - GameConstants.enemyDeadCount) + " Zombies Left!";

            gpm.killbar.SetActive(true);

        }
        else
        {
            gpm.destinationText.gameObject.SetActive(false);
        }

    }


    public void OnCollisionEnter(Collision other)
    {

        Debug.Log("OnCollisionEnter:other is: " + other.gameObject.tag + " this is: " + this.gameObject.tag);

        // Only counts when this object is tagged Pump. Every hit after the fourth calls
        // SetActive(true) again with no further effect.
        if (this.gameObject.tag =="Pump" && other.gameObject.tag == "Ignore Ragdoll")
        {
            hitCount++;

            if (hitCount >= 4)
            {
                nextDestination.SetActive(true);
            }
        }

    }

    public void OnCollisionExit(Collision other)
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("DestinationPoint:OnTriggerEnter:other is: " + other.gameObject.tag + " this is: " + this.gameObject.tag);

        if(this.gameObject.tag == "Finish" && other.gameObject.tag =="Player")
        {
            // Invoke runs on scaled time, so at half speed the 1.5 second delay lasts about 3 real
            // seconds.
            Time.timeScale = 0.5f;
            Invoke("Complete", 1.5f);
        }
    }

    public void OnTriggerStay(Collider other)
    {
        
    }

    public void OnTriggerExit(Collider other)
    {
      
    }

    public void startFade()
    {
        gpm.fadeIn(1.5f);
    }

    public void Complete()
    {
        print("DP Complete");
        // Re-entering the trigger schedules Complete again; this flag lets LevelComplete run only
        // once per instance.
        if (!completeTimeCheck)
        {

            gpm.mainCanvas.SetActive(true);
            gpm.LevelComplete();
            completeTimeCheck = true;
        }


    }


    public void Fail()
    {
        gpm.GameOver();
    }
}
