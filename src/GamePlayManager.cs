/*
 * Runs one gameplay scene. Start resets the static GameConstants flags and counters, equips the
 * chosen gun and queues delayed setup. Update then watches those flags each frame to show reload
 * progress and to end the level. Completion comes from GameConstants.isLevelComplete or, on some
 * levels, from kill counts, and failure comes from isLevelFail. Both go through a 1.5 s
 * slow-motion Invoke into LevelComplete or GameOver, which share adCheck so only the first of them
 * runs. LevelComplete calls nextLevel, which advances GameConstants.activeLevel and stores unlock
 * progress in PlayerPrefs, so restart and the menus see the level that comes next.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using UnityEngine.Advertisements;



public class GamePlayManager : MonoBehaviour {

    public GameObject player;
    public GameObject mainCam;
    public GameObject rightCamTarget;
    public GameObject leftCamTarget;
    public Slider reloadingBar;
    /// <summary>
    /// Reload progress added to reloadingBar per second of scaled time while
    /// GameConstants.isReloading is set; Update clears the flag at a value of 99.
    /// </summary>
    public float reloadingAmount = 1;
    /// <summary>
    /// Needs at least five entries: changeGun addresses indices 0 to 4 directly, and toggleGuns
    /// indexes by GameConstants.activeGun minus one.
    /// </summary>
    public GameObject[] Guns;
    public GameObject[] GunsBarrel;
    public GameObject mainCanvas;
    public GameObject playerControls;
    public GameObject pausePanel;
    public GameObject levelFailPanel;
    public GameObject levelCompletePanel;
    public GameObject confirmPanel;
    public GameObject rateUsPanel;
    public GameObject unlockPanel;
    public LevelManager lm;
    public Timer time;
    public GameObject killbar;
    public DialogScript dialogScript;
    public Text rewardText;
    public GameObject nextBtn;
    public GameObject arrow;
    public GameObject equipPoint;
    public GameObject grenadePrefab;
    public Text kills;
    public Text destinationText;
    public Text grenadeTxt;
    public int objectiveCount = 1;
    public float throwForce = 50;
    public GameObject grenadeBtn;
    public GameObject skipBtn;
    public AudioSource BtnSound;
    public AudioListener listener;
    public GameObject tutorial;
    /// <summary>
    /// Set once a completion has been scheduled, so the isLevelComplete check in Update schedules
    /// LevelComplete only once.
    /// </summary>
    private bool oneTimeCheck = false;
    private bool twoTimeCheck = false;
    /// <summary>
    /// Shared by GameOver and LevelComplete: whichever runs first sets it, and the other then does
    /// nothing for the rest of the scene.
    /// </summary>
    private bool adCheck = false;
    /// <summary>
    /// Chooses the branch in toggleGuns; it is false on load, so the call from Start equips the
    /// selected gun rather than the first one.
    /// </summary>
    private bool gunCheck = false;
    public bool updateCheck = false;
    /// <summary>
    /// Set when the level-fail sequence starts, so Update schedules GameOver only once.
    /// </summary>
    public bool reverseCheck = false;
    private bool steeringCheck = false;
	private bool handBrakeCheck = false;
    private RewardedVideo rewardBasedVideoAd;
    /// <summary>
    /// Gun slot used only by changeGun and kept apart from GameConstants.activeGun; it cycles 1 to
    /// 5 and names the gun that the next call equips.
    /// </summary>
    public int activeGun = 1;

    void Start() {

        // GameConstants fields are static and keep their values across scene loads, so every flag
        // and counter left by the previous attempt is reset here before anything reads it.
        GameConstants.isLevelComplete = false;
        GameConstants.isLevelFail = false;
        GameConstants.firstObjectiveCleared = false;
        GameConstants.secondObjectiveCleared = false;
        GameConstants.thirdObjectiveCleared = false;

        GameConstants.isFacingRight = true;
        GameConstants.enemyDeadCount = 0;
        GameConstants.hitCount = 0;
        GameConstants.bulletCount = 0;
        GameConstants.lastEnemyCheck = false;
        GameConstants.pauseCheck = false;
        GameConstants.isReloading = false;
        GameConstants.grenadeCheck = false;

        // Two grenades per attempt; throwGrenade counts them down and hides the button at zero.
        GameConstants.grenadeCount = 2;

        // On level 20 the next-level button is hidden, so this scene offers no level after it.
        if (GameConstants.activeLevel == 20) {
            nextBtn.SetActive(false);
        }

        // After 0.5 s, stayStill makes the player's Rigidbody kinematic. It stays that way until
        // toggleFace or forceEffect clears the flag.
        Invoke("stayStill", 0.5f);

        // Any character other than 1 has its number reused as the gun number, so toggleGuns below
        // shows Guns[activeCharacter - 1]. For character 1, GameConstants.activeGun keeps its
        // earlier value.
        if (GameConstants.activeCharacter == 1) {

        }
        else {
            GameConstants.activeGun = GameConstants.activeCharacter;
        }

        toggleGuns();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Found by type at runtime. RequestRewardedVideo, queued one second later, and
        // showAdmobRewardedVideo both call through this reference.
        rewardBasedVideoAd = GameObject.FindObjectOfType(typeof(RewardedVideo)) as RewardedVideo;
        Invoke("RequestRewardedVideo", 1f);
        // Time.timeScale is global and carries over scene loads, so a level entered from a frozen
        // panel would otherwise start paused.
        Time.timeScale = 1;

        Advertisement.Initialize(GameConstants.UnityAndroidAdID);

        // The tutorial stays visible until setTutorial has stored the flag as 1.
        if (PlayerPrefs.GetInt(GameConstants.tutorial) == 1) {
            tutorial.SetActive(false);
        }

        Analytics.LogScreen("GamePlay:" + GameConstants.activeLevel);
        Analytics.LogLevelStart(GameConstants.activeLevel);
    }

    public void setTutorial() {
        PlayerPrefs.SetInt(GameConstants.tutorial, 1);
        PlayerPrefs.Save();
        tutorial.SetActive(false);
    }

    /// <summary>
    /// Kinematic bodies ignore forces and gravity, so the player holds position until toggleFace
    /// turns physics back on. On level 8, the shooter found by name also gets a damage of 25 per
    /// shot.
    /// </summary>
    public void stayStill() {
        player.GetComponent<Rigidbody>().isKinematic = true;
        
        if (GameConstants.activeLevel == 8) {
            GameObject.Find("GunBarrelEnd").gameObject.GetComponent<PlayerShooting>().damagePerShot = 25;
        }
    }

    /// <summary>
    /// Each call flips between two states. With gunCheck false and GameConstants.activeGun 3, all
    /// guns are hidden, Guns[2] is shown and activeCharacter becomes 3. The next call shows Guns[0]
    /// and sets activeCharacter back to 1. IKHandling reads activeCharacter to place the hands.
    /// </summary>
    public void toggleGuns() {

        if (gunCheck) {
            for (int counter = 0; counter < Guns.Length; counter++) {
                Guns[counter].gameObject.SetActive(false);
            }

            Guns[0].gameObject.SetActive(true);
            GameConstants.activeCharacter = 1;

            gunCheck = false;
        }
        else {
            for (int counter = 0; counter < Guns.Length; counter++) {
                Guns[counter].gameObject.SetActive(false);
            }

            Guns[GameConstants.activeGun-1].gameObject.SetActive(true);
            GameConstants.activeCharacter = GameConstants.activeGun;
            gunCheck = true;
        }
    }

    public void toggleShooting(bool val) {
        if (val) {
            GameConstants.isShooting = true;
        }
        else {
            GameConstants.isShooting = false;
        }
    }

    public void toggleKick(bool val) {
        if (val) {
            player.GetComponent<Animator>().SetBool("isKick", true);
        }
        else {
            player.GetComponent<Animator>().SetBool("isKick", false);
        }
    }

    /// <summary>
    /// Either direction also clears isKinematic, which releases the hold that stayStill put on the
    /// player.
    /// </summary>
    public void toggleFace(bool val) {
        if (val) {
            GameConstants.isFacingRight = true;
            player.GetComponent<Rigidbody>().isKinematic = false;
        }
        else {
            GameConstants.isFacingRight = false;
            player.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    /// <summary>
    /// Refills the barrel found by name to 99 bullets, then fires once through Shoot.
    /// </summary>
    public void reloadActiveGun() {
        GameObject gun = GameObject.Find("GunBarrelEnd").gameObject;

        gun.GetComponent<PlayerShooting>().activeBulletCount = 99;
        gun.GetComponent<PlayerShooting>().Shoot();
    }

    public void forceEffect(GameObject obj) {
        // The blast is centred on obj. It reaches 5 units and pushes at force 1000.
        Collider[] hitColliders = Physics.OverlapSphere(obj.transform.position, 5f);

        foreach (Collider col in hitColliders) {
            Rigidbody rb = col.GetComponent<Rigidbody>();

            if (rb != null) {
                // Clearing isKinematic first lets bodies frozen by stayStill respond, because
                // AddExplosionForce does not move kinematic bodies.
                rb.isKinematic = false;
                rb.AddExplosionForce(1000, obj.transform.position, 5f);
            }
        }
    }

    public void spawnGrenade() {
        // VelocityChange ignores mass, so the grenade leaves equipPoint at a speed of throwForce
        // (50 by default) along equipPoint's forward axis.
        GameObject grenade = Instantiate(grenadePrefab, equipPoint.transform.position, equipPoint.transform.rotation);
        Rigidbody grenadeRB = grenade.GetComponent<Rigidbody>();

        grenadeRB.AddForceAtPosition(equipPoint.transform.forward * throwForce, equipPoint.transform.position, ForceMode.VelocityChange);
        // Invoke delays count in scaled time. resetThrow runs after 0.1 s and re-enables the
        // button, and slowTime runs after 1.5 s. Since slowTime drops timeScale to 0.33, its
        // one-second resumeTime delay lasts about 3 real seconds.
        Invoke("slowTime", 1.5f);
        Invoke("resetThrow", 0.1f);
    }

    public void slowTime() {
        Time.timeScale = .33f;
        Invoke("resumeTime", 1f);
    }

    public void resumeTime() {
        Time.timeScale = 1f;
    }

    public void throwGrenade() {
        // grenadeCheck blocks a second throw until resetThrow runs. The count starts at 2, so the
        // first throw leaves 1, and the second leaves 0 and hides the button that holds
        // grenadeTxt.
        if (GameConstants.grenadeCheck == false && GameConstants.grenadeCount >= 0) {
            grenadeBtn.GetComponent<Button>().interactable = false;
            player.GetComponent<Animator>().SetBool("grenade", true);
            GameConstants.grenadeCheck = true;
            GameConstants.grenadeCount--;
            grenadeTxt.text = GameConstants.grenadeCount.ToString();

            if (GameConstants.grenadeCount == 0) {
                grenadeTxt.GetComponentInParent<Button>().gameObject.SetActive(false);
            }
            // The grenade appears 0.5 s after the throw animation starts.
            Invoke("spawnGrenade", 0.5f);
        }
    }

    public void resetThrow() {
        grenadeBtn.GetComponent<Button>().interactable = true;
        player.GetComponent<Animator>().SetBool("grenade", false);
        GameConstants.grenadeCheck = false;
    }

    public void changeGun() {
        // Case n shows Guns[n-1], hides the gun the previous call showed and moves activeGun on,
        // so successive calls equip guns 0, 1, 2, 3 and 4 and then wrap. Case 5 sets AttackID to 1
        // and case 1 sets it back to 0. Values outside 1 to 5 do nothing.
        switch (activeGun) {
            case 1:
                Guns[4].SetActive(false);
                player.GetComponent<Animator>().SetInteger("AttackID", 0);
                Guns[0].SetActive(true);
                player.GetComponent<vShooterManager>().SetRightWeapon(Guns[0]);
                activeGun++;
                break;
            case 2:
                Guns[0].SetActive(false);
                Guns[1].SetActive(true);
                player.GetComponent<vShooterManager>().SetRightWeapon(Guns[1]);
                activeGun++;
                break;
            case 3:
                Guns[1].SetActive(false);
                Guns[2].SetActive(true);
                player.GetComponent<vShooterManager>().SetRightWeapon(Guns[2]);
                activeGun++;
                break;
            case 4:
                Guns[2].SetActive(false);
                Guns[3].SetActive(true);
                player.GetComponent<vShooterManager>().SetRightWeapon(Guns[3]);
                activeGun++;
                break;
            case 5:
                Guns[3].SetActive(false);
                Guns[4].SetActive(true);
                player.GetComponent<Animator>().SetInteger("AttackID", 1);
                player.GetComponent<vShooterManager>().SetRightWeapon(Guns[4]);
                activeGun = 1;
                break;

            default:
                break;
        }
    }

    public void toVehicleSelection() {
        // The interstitial is shown and then initialized again before the scene changes.
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();

        SceneManager.LoadScene("CharacterSelection");
    }

    void OnApplicationQuit() {


        // Play time is logged and PlayerPrefs are written to disk as the application quits.
        logGameTime();
        PlayerPrefs.Save();
    }
    
    public void logGameTime() {
        // Time.time counts scaled seconds since the app started, so time spent at timeScale 0 is
        // not counted. Only the highest matching bucket is logged: 250 s gives 4.17 minutes and
        // logs GreaterThanFour. A value of exactly 0 logs nothing.
        float minutes = Time.time / 60;

        if (minutes > 5) {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFive", minutes);
        } 
        else if (minutes > 4) {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFour", minutes);
        }
        else if (minutes > 3) {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanThree", minutes);
        }
        else if (minutes > 2) {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanTwo", minutes);
        }
        else if (minutes > 1) {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanOne", minutes);
        }
        else if (minutes > 0) {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanZero", minutes);
        }
    }

    private void RequestRewardedVideo() {
        rewardBasedVideoAd.RequestRewardBasedVideo();
    }

    public void showAdmobRewardedVideo() {
        rewardBasedVideoAd.showAdmobRewardedVideo();
    }

    void Awake() {

    }


    void Update() {

        // killTargets is indexed by level number, so it needs an entry for every level that can
        // load.
        kills.text = GameConstants.enemyDeadCount.ToString() + " \\ " + GameConstants.killTargets[GameConstants.activeLevel];

        // GameOver runs 1.5 s of scaled time later, which at timeScale 0.5 is about 3 real
        // seconds. Hiding playerControls stops further input in the meantime.
        if (GameConstants.isLevelFail && reverseCheck == false) {
            playerControls.SetActive(false);
            Time.timeScale = 0.5f;
            Invoke("GameOver", 1.5f);
            reverseCheck = true;
        }

        // Slider clamps value to its maxValue, so the flag clears here only if the bar's maxValue
        // is at least 99. At a reloadingAmount of 30, the bar climbs from the reset value 1 to 99
        // in about 3.3 s.
        if (GameConstants.isReloading) {
            reloadingBar.gameObject.SetActive(true);
            reloadingBar.value += reloadingAmount * Time.deltaTime;

            if (reloadingBar.value >= 99) {
                GameConstants.isReloading = false;
            }

        }
        else {
            // Reset to 1 every frame while not reloading, so each reload starts from the same
            // point.
            reloadingBar.value = 1;
            reloadingBar.gameObject.SetActive(false);
        }


        // These levels end on a kill target, not on isLevelComplete. Once the count reaches it,
        // the checks keep running every frame and call Invoke again each time. adCheck in
        // LevelComplete stops any repeat completion.
        if (GameConstants.activeLevel == 4 && GameConstants.enemyDeadCount >= 15) {
            Time.timeScale = 0.5f;
            Invoke("LevelComplete", 1.5f);
            oneTimeCheck = true;
        }

        if (GameConstants.activeLevel == 12 && GameConstants.enemyDeadCount >= 40) {
            Time.timeScale = 0.5f;
            Invoke("LevelComplete", 1.5f);
            oneTimeCheck = true;
        }

        if (GameConstants.activeLevel == 8 && GameConstants.enemyDeadCount >= 35) {
            Time.timeScale = 0.5f;
            Invoke("LevelComplete", 1.5f);
            oneTimeCheck = true;
        }

        if (GameConstants.activeLevel == 15 && GameConstants.enemyDeadCount >= 50) {
            Time.timeScale = 0.5f;
            Invoke("LevelComplete", 1.5f);
            oneTimeCheck = true;
        }

        // Kill-target levels also set oneTimeCheck, and LevelComplete sets isLevelComplete itself,
        // so this check does not schedule a second completion.
        if (GameConstants.isLevelComplete && oneTimeCheck == false) {
            Time.timeScale = 0.5f;
            Invoke("LevelComplete", 1.5f);

            oneTimeCheck = true;
        }

    }

    public void helper() {
        // Only on level 7 does this mark the first objective as cleared; later calls change
        // nothing.
        if (GameConstants.activeLevel == 7) {
            if (GameConstants.firstObjectiveCleared == false) {
                GameConstants.firstObjectiveCleared = true;
            }
        }
    }

    public void ShowRewardedAd() {
        BtnSound.Play();
        // The Unity Ads placement rewardedVideo must be ready; otherwise the reward text reports
        // that there is nothing to show.
        if (Advertisement.IsReady("rewardedVideo")) {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else {
            rewardText.text = "No Reward At the Moment";
        }
    }
    
    void HandleShowResult(ShowResult result) {

        switch (result) {
            // A finished ad counts as passing the level: nextLevel advances and saves progress,
            // and then the level selection scene loads.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Analytics.LogEvent("RewardedVideo", "UnitySkipLevel", GameConstants.activeLevel);
                nextLevel();
                gotoLevelSelection();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                rewardText.text = "No Reward At the Moment Or No Internet!";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                rewardText.text = "No Reward At the Moment Or No Internet!";
                break;
        }
    }

    public void pauseGame() {

        // pauseCheck stays set for 0.4 s after resume, because clearPauseCheck clears it. Input
        // on the resume tap is then still treated as paused.
        GameConstants.pauseCheck = true;
        BtnSound.Play();
        // timeScale 0 also halts physics and every pending Invoke, such as the grenade and
        // slow-motion timers, until resumeGame.
        Time.timeScale = 0f;
        updateCheck = false;
        pausePanel.SetActive(true);
    }

    public void resumeGame() {
        Invoke("clearPauseCheck", 0.4f);
        BtnSound.Play();
        Time.timeScale = 1f;
        updateCheck = true;
        pausePanel.SetActive(false);
    }

	public void clearPauseCheck() {
		GameConstants.pauseCheck = false;
	}

    public void toMainMenuWithAd() {
        BtnSound.Play();
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();

        // Reset before loading because timeScale carries into the next scene.
        Time.timeScale = 1.0f;
        Application.LoadLevel("MainMenu");
    }

    public void restartGameWithAd() {
        BtnSound.Play();

        Time.timeScale = 1.0f;

        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void toMainMenu() {
        BtnSound.Play();
        Time.timeScale = 1.0f;
        Application.LoadLevel("MainMenu");
    }

    public void restartGame() {
        BtnSound.Play();
        Time.timeScale = 1.0f;
        // LevelComplete has already moved activeLevel forward through nextLevel, so it is stepped
        // back to replay the same level. Finishing level 5 leaves 6, and restart reloads with 5.
        if (GameConstants.isLevelComplete) {
            GameConstants.activeLevel--;
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void nextLevel() {
        // Levels 4, 8, 12 and 15 each set a stored flag the first time they are passed and show
        // the unlock panel. Later passes find the flag already at 1 and skip it.
        if (GameConstants.activeLevel == 4) {
            if (PlayerPrefs.GetInt(GameConstants.car1) != 1) {
                toggleUnlockPanel(true);
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.Save();
            }
        }
        if (GameConstants.activeLevel == 8) {
            if (PlayerPrefs.GetInt(GameConstants.car2) != 1) {
                toggleUnlockPanel(true);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.Save();
            }
        }
        if (GameConstants.activeLevel == 12) {
            if (PlayerPrefs.GetInt(GameConstants.car3) != 1) {
                toggleUnlockPanel(true);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.Save();
            }
        }
        if (GameConstants.activeLevel == 15) {
            if (PlayerPrefs.GetInt(GameConstants.car4) != 1) {
                toggleUnlockPanel(true);
                PlayerPrefs.SetInt(GameConstants.car4, 1);
                PlayerPrefs.Save();
            }
        }

        // The stored unlock count only grows. With 5 stored, passing level 5 sets activeLevel and
        // the store to 6. Passing level 3 sets activeLevel to 4 and leaves the store at 5. A
        // missing key reads as 0.
        if (GameConstants.activeLevel >= PlayerPrefs.GetInt(GameConstants.unlockedLevels, 0)) {
            GameConstants.activeLevel = GameConstants.activeLevel + 1;

            int temp = GameConstants.activeLevel;

            Debug.Log("temp: " + temp);

            PlayerPrefs.SetInt(GameConstants.unlockedLevels, temp);
            PlayerPrefs.Save();
        }
        else {
            GameConstants.activeLevel = GameConstants.activeLevel + 1;
        }

    }

    public void gotoLevelSelection() {
        BtnSound.Play();
        Application.LoadLevel("LevelSelection");
    }

    public void toggleRatePanel(bool val) {
        if (val) {

            // From a count of 0, the first two calls only count up. The third resets the count and
            // shows the panel, unless RateUs has already stored 1.
            if (GameConstants.rateUsCount == 2) {
                if (PlayerPrefs.GetInt(GameConstants.rateUs) != 1) {
                    rateUsPanel.SetActive(true);
                }
                GameConstants.rateUsCount = 0;
            }
            else {
                GameConstants.rateUsCount++;
            }

        }
        else {
            rateUsPanel.SetActive(false);
        }

    }

    public void toggleConfirmPanel(bool val) {
        if (val) {
            confirmPanel.SetActive(true);
        }
        else {
            confirmPanel.SetActive(false);
        }
    }

    public void toggleUnlockPanel(bool val) {
        if (val) {
            unlockPanel.SetActive(true);
        }
        else {
            unlockPanel.SetActive(false);
        }
    }

    public void toggleComplatePanel(bool val) {

        if (val) {
            levelCompletePanel.SetActive(true);
        }
        else {
            // LevelComplete froze time at 0, so closing the panel restores normal speed.
            Time.timeScale = 1.0f;
            levelCompletePanel.SetActive(false);
        }

    }

    public void GameOver() {
        // Runs at most once per scene, and not at all after LevelComplete, since both share
        // adCheck.
        if (adCheck == false) {
            Analytics.LogLevelFail(GameConstants.activeLevel);

            levelFailPanel.SetActive(true);
            Time.timeScale = 0.0f;


            TsAdsManager.ShowUnityAd();

            Debug.Log("Game Over " + adCheck);
            adCheck = true;
        }
    }

    public void LevelComplete() {
        if (adCheck == false) {
            // toggleAdCheck alternates the two ad calls on successive completions: a value of 1
            // takes the first call and sets 2, and any other value takes the interstitial and sets
            // 1.
            if (GameConstants.toggleAdCheck == 1) {
                TsAdsManager.ShowChartboost();
                GameConstants.toggleAdCheck = 2;
            }
            else {
                TsAdsManager.ShowAdmobInterstitial();
                TsAdsManager.InitializeAdmobInterstitial();
                GameConstants.toggleAdCheck = 1;
            }

            Analytics.LogLevelComplete(GameConstants.activeLevel);
            levelCompletePanel.SetActive(true);
            // isLevelComplete is set before nextLevel advances activeLevel, which lets restartGame
            // know to step the level back. nextLevel may also open the unlock panel over this one.
            GameConstants.isLevelComplete = true;
            nextLevel();
            toggleRatePanel(true);

            Debug.Log("Level Complete");
            // Time stays frozen until toggleComplatePanel(false) or a scene change resets it.
            Time.timeScale = 0f;
            adCheck = true;
        }
    }

    public void RateUs() {
        BtnSound.Play();
        Application.OpenURL(GameConstants.rateUsLink);
        // Storing 1 stops toggleRatePanel from showing the panel again.
        PlayerPrefs.SetInt(GameConstants.rateUs, 1);
        PlayerPrefs.Save();
        toggleRatePanel(false);
    }

    /// <summary>
    /// Fades the camera to full cover over time seconds, then, 2 s of scaled time later, fades back
    /// out over 0.8 s. GarbageTruck.startFade swaps the view at 1.3 s, near the end of its 1.5 s
    /// fade.
    /// </summary>
    public void fadeIn(float time) {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", time));
        Invoke("fadeOut", 2f);
    }

    public void fadeOut() {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", 0f, "time", 0.8));
    }
}
