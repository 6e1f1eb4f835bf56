/*
 * Controls one zombie. While it is alive, each frame it turns toward the player, steers its
 * NavMeshAgent after them, and sets the animator's isClose flag by distance. Damage lowers health
 * and the health bar, spawns a blood effect and briefly sets isAttacked. At health 1 or below, die
 * stops the agent and colliders and raises the shared death counter that the objective text reads.
 * After 3 seconds the body starts sinking, and it is destroyed 6 seconds after that.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour
{

    public GamePlayManager gpm;
    /// <summary>
    /// Death triggers at 1 or below, not at 0, so from the default of 3 a single hit of 2 kills.
    /// </summary>
    public int currentHealth = 3;
    public float stoppingDistance = 5f;
    public float distance;
    public GameObject bloodSplash;
    public GameObject bloodPoint;
    /// <summary>
    /// Starts true, so the zombie chases from the moment it spawns; the trigger only adds the
    /// animator flag.
    /// </summary>
    public bool playerDetected = true;
    public bool isDead;
    bool oneTimeCheck;
    bool twoTimeCheck;
    public float sinkSpeed = 0.1f;
    public AudioSource deathSound;
    public bool test2;
    bool isSinking;
    public GameObject mainCollider;
    public GameObject handCollider;
    public Slider healthBar;
    public GameObject ragDollZombie;

    // Use this for initialization
    void Start()
    {
        // Replaces any manager assigned in the inspector with the first one found in the scene.
        gpm = FindObjectOfType<GamePlayManager>();
    }

    public void destroyEnemy()
    {
        isSinking = true;
        Destroy(this.gameObject, 6);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDead)
        {
            distance = Vector3.Distance(this.gameObject.transform.position, gpm.player.transform.position);
            if (playerDetected)
            {

                transform.LookAt(gpm.player.transform);
                GetComponent<NavMeshAgent>().SetDestination(gpm.player.transform.position);
                if (distance <= stoppingDistance)
                {
                    changeAnimatorBool("isClose", true);
                }
                else
                {
                    changeAnimatorBool("isClose", false);
                }

            }

            if (currentHealth <= 1)
            {
                die();


            }
        }

        if (isSinking)
        {
            // At 0.1 units per second over the 6 seconds before Destroy, the body sinks about 0.6
            // units along its own down axis.
            transform.Translate(-Vector3.up * sinkSpeed * Time.deltaTime);
        }

    }



    public void OnCollisionEnter(Collision other)
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("other is: " + other.gameObject.tag + " other name is: " + other.gameObject.name);
        if (other.gameObject.tag == "Player")
        {
            playerDetected = true;
            changeAnimatorBool("playerDetected", true);
        }
    }

    public void changeAnimatorBool(string boolName, bool state)
    {
        this.gameObject.GetComponent<Animator>().SetBool(boolName, state);
    }

    public void restoreAttack()
    {

        changeAnimatorBool("isAttacked", false);
    }

    public void Damage(int damageAmount)
    {
        currentHealth -= damageAmount;
        GameObject clone = Instantiate(bloodSplash, bloodPoint.transform.position, bloodPoint.transform.rotation);
        clone.transform.parent = bloodPoint.transform;
        Destroy(clone, 2.0f);
        
        // The slider is reduced separately from currentHealth, so the two stay in step only if the
        // slider starts at the same value.
        healthBar.value = healthBar.value - damageAmount;

        changeAnimatorBool("isAttacked", true);
        Invoke("restoreAttack", 0.25f);

        if (currentHealth <= 1)
        {
            die();


        }
    }

    public void die()
    {
        changeAnimatorBool("isDead", true);

        GameConstants.enemyDeadCount++;
        isDead = true;
        this.gameObject.GetComponent<NavMeshAgent>().enabled = false;
        Invoke("destroyEnemy", 3);
        // Takes the first BoxCollider found on this object or its children.
        this.gameObject.GetComponentInChildren<BoxCollider>().enabled = false;
        mainCollider.SetActive(false);
        handCollider.SetActive(false);
        deathSound.Play();
    }

}
