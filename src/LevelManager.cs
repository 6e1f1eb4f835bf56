/*
 * Builds the GamePlay scene's level from GameConstants.activeLevel. On Start, loadLevel activates
 * the matching level object and moves the player to the matching starting point. For a few levels
 * it also retunes or turns off the main camera and schedules repeating zombie waves. Awake runs
 * first, so in testMode the inspector's level and gun values replace the shared GameConstants
 * choice before loadLevel, or any other script's Start, reads it. The levels and startingPoints
 * arrays are indexed by level number minus one, and each wave method spawns at one left/right pair
 * of spawn points.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelManager : MonoBehaviour {
	/// <summary>
	/// When true, Awake copies level and gun into GameConstants and forces stage 1, overriding
	/// whatever earlier scenes chose.
	/// </summary>
	public bool testMode;
	public GamePlayManager gpm;
	/// <summary>
	/// Both arrays are indexed by activeLevel - 1, so level 6 uses levels[5] and startingPoints[5],
	/// and loadLevel needs 20 entries in each to cover levels 1 to 20.
	/// </summary>
	public GameObject[] levels;
	public GameObject[] startingPoints;
	/// <summary>
	/// Prefabs picked at random by the wave methods. instantiateZombies reads indices 0 to 2,
	/// instantiateZombies2 only 0 and 3, and the last three methods 0 to 4, so at least five
	/// entries are needed.
	/// </summary>
	public GameObject[] Zombies;

	/// <summary>
	/// Spawn pairs used in order by instantiateZombies (level 6), instantiateZombies2 (level 8),
	/// instantiateZombies3 (level 10), instantiateZombies4 (level 14) and instantiateZombies5
	/// (level 15).
	/// </summary>
	public GameObject level6LeftSP;
	public GameObject level6RightSP;

	public GameObject level8LeftSP;
	public GameObject level8RightSP;

	public GameObject level10LeftSP;
	public GameObject level10RightSP;

	public GameObject level14LeftSP;
	public GameObject level14RightSP;

	public GameObject level15LeftSP;
	public GameObject level15RightSP;



	/// <summary>
	/// Only read in testMode. level picks the loadLevel case, and gun becomes
	/// GameConstants.activeCharacter, which LoadPlayer uses as a 1-based index.
	/// </summary>
	public int level = 1;
	public int gun = 1;





	/// <summary>
	/// Every Awake runs before any Start, which is why the override sits here: loadLevel and other
	/// scripts reading GameConstants in their own Start see the test values.
	/// </summary>
	void Awake(){
		if(testMode){
			GameConstants.activeLevel = level;
			GameConstants.activeCharacter = gun;
			GameConstants.activeStage = 1;
		}

	}

	void Start () {
		loadLevel();
	}


	/// <summary>
	/// Spawns one wave of three zombies for level 6. Each spawn calls Random.Range(0,2) to pick the
	/// left or right point; it returns 0 or 1, since the integer upper bound is exclusive. It then
	/// picks Zombies[0], [1] or [2] uniformly.
	/// </summary>
	public void instantiateZombies(){
		for(int i =0; i<3;i++){
			int rand = Random.Range(0,2);
			if(rand == 0){
			Instantiate(Zombies[Random.Range(0,3)],level6LeftSP.transform.position,level6LeftSP.transform.rotation);
			}
			else{
			Instantiate(Zombies[Random.Range(0,3)],level6RightSP.transform.position,level6RightSP.transform.rotation);
			}
		}

	}

	/// <summary>
	/// Five spawns per wave at the level 8 points. The prefab expression gives Zombies[3] when
	/// Random.Range(0,4) lands on 2, a 1 in 4 chance, and Zombies[0] otherwise.
	/// </summary>
	public void instantiateZombies2(){
		for(int i =0; i<5;i++){
			int rand = Random.Range(0,2);
			if(rand == 0){
				Instantiate(Zombies[Random.Range(0,4) == 2 ? 3:0],level8LeftSP.transform.position,level8LeftSP.transform.rotation);
			}
			else{
				Instantiate(Zombies[Random.Range(0,4) == 2 ? 3:0],level8RightSP.transform.position,level8RightSP.transform.rotation);
			}
		}

	}

	/// <summary>
	/// Four spawns per wave at the level 10 points, each choosing one of Zombies[0] through
	/// Zombies[4].
	/// </summary>
	public void instantiateZombies3(){
		for(int i =0; i<4;i++){
			int rand = Random.Range(0,2);
			if(rand == 0){
				Instantiate(Zombies[Random.Range(0,5)],level10LeftSP.transform.position,level10LeftSP.transform.rotation);
			}
			else{
				Instantiate(Zombies[Random.Range(0,5)],level10RightSP.transform.position,level10RightSP.transform.rotation);
			}
		}

	}

	/// <summary>
	/// Five spawns per wave at the level 14 points, with the same left/right coin flip and five-way
	/// prefab choice as instantiateZombies3.
	/// </summary>
	public void instantiateZombies4(){
		for(int i =0; i<5;i++){
			int rand = Random.Range(0,2);
			if(rand == 0){
				Instantiate(Zombies[Random.Range(0,5)],level14LeftSP.transform.position,level14LeftSP.transform.rotation);
			}
			else{
				Instantiate(Zombies[Random.Range(0,5)],level14RightSP.transform.position,level14RightSP.transform.rotation);
			}
		}

	}

	/// <summary>
	/// Same as instantiateZombies4, but spawning at the level 15 points.
	/// </summary>
	public void instantiateZombies5(){
		for(int i =0; i<5;i++){
			int rand = Random.Range(0,2);
			if(rand == 0){
				Instantiate(Zombies[Random.Range(0,5)],level15LeftSP.transform.position,level15LeftSP.transform.rotation);
			}
			else{
				Instantiate(Zombies[Random.Range(0,5)],level15RightSP.transform.position,level15RightSP.transform.rotation);
			}
		}


	}



	/// <summary>
	/// Activates one level object and places the player for the current GameConstants.activeLevel.
	/// Values outside 1 to 20 fall to default, leaving every level inactive and the player where
	/// the scene put it.
	/// </summary>
	public void loadLevel(){
		switch(GameConstants.activeLevel){

		case 1:
			levels[0].SetActive(true);
			// Levels 1 and 11 copy only the position, so the player keeps its scene rotation
			// there; every other case also copies the starting point's rotation.
			gpm.player.gameObject.transform.position = startingPoints[0].gameObject.transform.position;

			break;

		case 2:
			levels[1].SetActive(true);


			gpm.player.gameObject.transform.position = startingPoints[1].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[1].gameObject.transform.rotation;
			break;

		case 3:
			levels[2].SetActive(true);

			gpm.player.gameObject.transform.position = startingPoints[2].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[2].gameObject.transform.rotation;
			break;

		case 4:
			levels[3].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[3].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[3].gameObject.transform.rotation;

			break;

		case 5:
			levels[4].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[4].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[4].gameObject.transform.rotation;
			break;

		case 6:
			levels[5].SetActive(true);

			// Levels 6, 10 and 14 write the same fixed values into the x, y and z fields and the
			// four limit fields of the main camera's MyFollowTarget. Each GetComponent call looks
			// the component up again, and every line assumes the camera has one.
			gpm.mainCam.GetComponent<MyFollowTarget>().x =1.5f;
			gpm.mainCam.GetComponent<MyFollowTarget>().y =4;
			gpm.mainCam.GetComponent<MyFollowTarget>().z =-4.45f;
			gpm.mainCam.GetComponent<MyFollowTarget>().upperLimit =0;
			gpm.mainCam.GetComponent<MyFollowTarget>().lowerLimit =0;
			gpm.mainCam.GetComponent<MyFollowTarget>().upperXLimit =22;
			gpm.mainCam.GetComponent<MyFollowTarget>().lowerXLimit =22;
			// InvokeRepeating finds the method by its string name, so renaming instantiateZombies
			// stops the waves without a compile error. The first wave comes after 3 seconds, then
			// one every 10 seconds.
			InvokeRepeating("instantiateZombies",3f,10f);
			gpm.player.gameObject.transform.position = startingPoints[5].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[5].gameObject.transform.rotation;
			break;

		case 7:
			levels[6].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[6].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[6].gameObject.transform.rotation;
			break;

		case 8:
			levels[7].SetActive(true);
			// Levels 8 and 15 switch the main camera object off instead of retuning it, and
			// schedule waves every 8 seconds rather than 10.
			gpm.mainCam.SetActive(false);
			InvokeRepeating("instantiateZombies2",3f,8f);
			gpm.player.gameObject.transform.position = startingPoints[7].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[7].gameObject.transform.rotation;
			break;

		case 9:
			levels[8].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[8].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[8].gameObject.transform.rotation;
			break;

		case 10:
			levels[9].SetActive(true);
			gpm.mainCam.GetComponent<MyFollowTarget>().x =1.5f;
			gpm.mainCam.GetComponent<MyFollowTarget>().y =4;
			gpm.mainCam.GetComponent<MyFollowTarget>().z =-4.45f;
			gpm.mainCam.GetComponent<MyFollowTarget>().upperLimit =0;
			gpm.mainCam.GetComponent<MyFollowTarget>().lowerLimit =0;
			gpm.mainCam.GetComponent<MyFollowTarget>().upperXLimit =22;
			gpm.mainCam.GetComponent<MyFollowTarget>().lowerXLimit =22;
			InvokeRepeating("instantiateZombies3",3f,10f);
			gpm.player.gameObject.transform.position = startingPoints[9].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[9].gameObject.transform.rotation;
			break;
		case 11:
			levels[10].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[10].gameObject.transform.position;


			break;
		case 12:
			levels[11].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[11].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[11].gameObject.transform.rotation;
			break;
		case 13:
			levels[12].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[12].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[12].gameObject.transform.rotation;
			break;
		case 14:
			levels[13].SetActive(true);
			gpm.mainCam.GetComponent<MyFollowTarget>().x =1.5f;
			gpm.mainCam.GetComponent<MyFollowTarget>().y =4;
			gpm.mainCam.GetComponent<MyFollowTarget>().z =-4.45f;
			gpm.mainCam.GetComponent<MyFollowTarget>().upperLimit =0;
			gpm.mainCam.GetComponent<MyFollowTarget>().lowerLimit =0;
			gpm.mainCam.GetComponent<MyFollowTarget>().upperXLimit =22;
			gpm.mainCam.GetComponent<MyFollowTarget>().lowerXLimit =22;
			InvokeRepeating("instantiateZombies4",3f,10f);
			gpm.player.gameObject.transform.position = startingPoints[13].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[13].gameObject.transform.rotation;
			break;

		case 15:
			levels[14].SetActive(true);
			gpm.mainCam.SetActive(false);
			InvokeRepeating("instantiateZombies5",3f,8f);
			gpm.player.gameObject.transform.position = startingPoints[14].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[14].gameObject.transform.rotation;

			break;
		case 16:
			levels[15].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[15].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[15].gameObject.transform.rotation;

			break;
		case 17:
			levels[16].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[16].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[16].gameObject.transform.rotation;

			break;

		case 18:
			levels[17].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[17].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[17].gameObject.transform.rotation;
			break;
		case 19:
			levels[18].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[18].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[18].gameObject.transform.rotation;
			break;
		case 20:
			levels[19].SetActive(true);
			gpm.player.gameObject.transform.position = startingPoints[19].gameObject.transform.position;
			gpm.player.gameObject.transform.rotation = startingPoints[19].gameObject.transform.rotation;
			break;
		default:
			break;

		}
	}

	/// <summary>
	/// Passes a fixed 1.5 to gpm.fadeIn; nothing in this class calls it.
	/// </summary>
	public void startFade(){
		gpm.fadeIn(1.5f);

	}




}
