/*
 * Counts down delayTime seconds of scaled time in Update and then explodes once. The explosion
 * spawns an effect that lasts 2 s, pushes every Rigidbody within blastRadius, turns enemies tagged
 * boss2 into ragdolls and destroys the grenade. Collision rules keep it from being blocked by
 * enemies and by trigger volumes it passes through.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {
    public GameObject explosionEffect;

    public float delayTime = 3f;
    public float blastRadius = 5f;
    public float blastForce = 700f;

    float countdown;
    bool hasExploded;

    void Start() {
        countdown = delayTime;

        // Turns off collisions between layers 0 and 19 for the whole physics scene, not only for
        // this grenade.
        Physics.IgnoreLayerCollision(0, 19);
    }

    // Update is called once per frame
    void Update() {
        countdown -= Time.deltaTime;

        if (countdown <= 0f && !hasExploded) {
            explode();
            hasExploded = true;
        }
    }

    GameObject test;

    public void OnCollisionEnter(Collision other) {
        if (other.gameObject.tag == "Concrete") {

        }
        else if (other.gameObject.tag == "boss2") {
            Physics.IgnoreCollision(other.gameObject.GetComponent<Collider>(), this.GetComponent<Collider>());
        }
    }

    public void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Enemy" 
            || other.gameObject.tag == "dest"
            || other.gameObject.tag == "boss1") {
            Physics.IgnoreCollision(other.gameObject.GetComponent<Collider>(), this.GetComponent<Collider>());
        }
        // Every collider that raises this trigger event, whatever its tag, is excluded from
        // further contact with the grenade.
        Physics.IgnoreCollision(other.gameObject.GetComponent<Collider>(), this.GetComponent<Collider>());
    }

    public void explode() {
        GameObject tempExplosion = Instantiate(explosionEffect, transform.position, transform.rotation);
        Destroy(tempExplosion, 2f);
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, blastRadius);


        foreach (Collider col in hitColliders) {
            Rigidbody rb = col.GetComponent<Rigidbody>();

            if (rb != null) {
                rb.isKinematic = false;
                // With the default values, bodies within 5 units are pushed at force 700, scaled
                // down with distance from the grenade.
                rb.AddExplosionForce(blastForce, transform.position, blastRadius);

                if (col.gameObject.tag == "boss2") {
                    // The ragdoll is unparented before the enemy object is deactivated, since as a
                    // child it would be hidden along with it. It is destroyed 5 s later.
                    col.gameObject.GetComponentInParent<EnemyAI>().ragDollZombie.transform.parent = null;
                    col.gameObject.GetComponentInParent<EnemyAI>().ragDollZombie.SetActive(true);
                    col.gameObject.GetComponentInParent<EnemyAI>().die();
                    Destroy(col.gameObject.GetComponentInParent<EnemyAI>().ragDollZombie, 5f);
                    col.gameObject.GetComponentInParent<EnemyAI>().gameObject.SetActive(false);
                }

            }
        }

        Destroy(gameObject);
    }
}
