/*
 * Logs the name of any collider entering this object's trigger; no other behaviour runs here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{
    public GamePlayManager gpm;
    public AudioSource dinoSound;
    public Animator dinoAnim;
    // Use this for initialization
    void Start()
    {
        
    }

    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("Enemy:OnTriggerEnter: other is: " + other.gameObject.name);
    }

}
