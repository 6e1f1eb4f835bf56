using UnityEngine;

/// <summary>
/// Fires on a fixed interval while shooting is held, up to a bullet limit.
/// </summary>
public class PlayerShooting : MonoBehaviour {

	public int damagePerShot = 20;                  // The damage inflicted by each bullet.
	public float timeBetweenBullets = 0.15f;        // The time between each shot.
	public float range = 100f;                      // The distance the gun can fire.

	public bool isShotGun;
	public bool isGun;
	public int activeBulletCount;
	public int bulletLimit;

	public GameObject muzzleFlash;
	float timer;                                    // A timer to determine when to fire.
	Ray shootRay = new Ray();                       // A ray from the gun end forwards.
	RaycastHit shootHit;
	RaycastHit[] shootHits;
	float effectsDisplayTime = 0.2f;              // The proportion of the timeBetweenBullets that the effects will display for.
	int shootableMask;                          // A layer mask so the raycast only hits things on the shootable layer.
	ParticleSystem gunParticles;                    // Reference to the particle system.
	LineRenderer gunLine;                           // Reference to the line renderer.
	AudioSource gunAudio;                           // Reference to the audio source.
	public Light gunLight;                               // Reference to the light component.
	// Use this for initialization
	void Awake ()
	{
		shootableMask = LayerMask.GetMask ("Shootable");


		gunParticles = GetComponent<ParticleSystem> ();
		gunLine = GetComponent <LineRenderer> ();
		gunAudio = GetComponent<AudioSource> ();

	}

	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// A zero timeScale blocks firing while the game is paused.
		if (GameConstants.isShooting && timer >= timeBetweenBullets && Time.timeScale != 0) {
			Shoot();
		}
			

		// Effects are hidden after 0.15 * 0.2 = 0.03 s with the default values.
		if(timer >= timeBetweenBullets * effectsDisplayTime)
		{
			
			DisableEffects ();
		}
	}

	public void DisableEffects ()
	{
		// Disable the line renderer and the light.
		gunLine.enabled = false;
		gunLight.enabled = false;
		muzzleFlash.SetActive (false);
	}

	public void testShoot(){
		// Only characters 1, 4 and 5 can fire this way.
		if (GameConstants.activeCharacter == 1 || GameConstants.activeCharacter == 4 || GameConstants.activeCharacter == 5) {
			Shoot ();
		}
	}

	public void Shoot ()
	{
		// Once isReloading is set, every call returns here until something else clears it.
		if (GameConstants.isReloading) {
			
			return;
		}
		// Reset the timer.
		timer = 0f;

		// With a limit of N, N shots fire. The next call resets the count and sets isReloading
		// instead of firing.
		if (activeBulletCount >= bulletLimit) {
			activeBulletCount = 0;
			GameConstants.isReloading = true;
			return;
		}


		activeBulletCount++;

		// Play the gun shot audioclip.
		gunAudio.Play ();

		// Enable the light.
		gunLight.enabled = true;

		if (isGun || isShotGun) {
			// Stopping first restarts the particles on every shot.
			gunParticles.Stop ();
			gunParticles.Play ();
		}

		// Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
		shootRay.origin = transform.position;
		shootRay.direction = transform.forward;

		// Perform the raycast against gameobjects on the shootable layer and if it hits something...
		if (isShotGun) {
			
			// Ignores the shootable mask and returns hits in no set order. Only colliders tagged
			// "dest" take damage, and the line end is not updated in this branch.
			shootHits = Physics.RaycastAll (transform.position, transform.forward, range);

			for(int i=0;i<shootHits.Length;i++){
				if (shootHits [i].collider.tag == "dest") {
					shootHits [i].collider.gameObject.GetComponentInParent<EnemyAI> ().playerDetected = true;
					shootHits [i].collider.gameObject.GetComponentInParent<EnemyAI> ().changeAnimatorBool ("playerDetected", true);
					shootHits [i].collider.gameObject.GetComponentInParent<EnemyAI> ().Damage (damagePerShot);
				}
			}
		} else if (Physics.Raycast (shootRay, out shootHit, range, shootableMask)) {


			shootHit.collider.gameObject.GetComponentInParent<EnemyAI> ().playerDetected = true;
			shootHit.collider.gameObject.GetComponentInParent<EnemyAI> ().changeAnimatorBool ("playerDetected", true);
			shootHit.collider.gameObject.GetComponentInParent<EnemyAI> ().Damage (damagePerShot);

			// Set the second position of the line renderer to the point the raycast hit.
			gunLine.SetPosition (1, shootHit.point);
		}
		else
		{
			// If the raycast didn't hit anything on the shootable layer then set the end of the line renderer to be at the fullest extent of the gun's range.
			gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
		}
		// Shown on every fired shot and hidden again by DisableEffects.
		muzzleFlash.SetActive (true);
	}
}
