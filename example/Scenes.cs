// The scenes, as the editor sets them up: every script of the game on the object where its code
// expects to be, with the values that its fields need. Any other scene name loads empty.
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects inside the sceneLoaded handler that Host registers, so
/// SceneManager.LoadPending finds them already wired and refreshes the root objects only after
/// Build returns.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Names the layers used below: Zombie puts every zombie on layer 8, so enemies sit on the
	/// layer named Shootable; layer 19 of the grenade gets no name here.
	/// </summary>
	static Scenes() {
		LayerMask.layerNames[0] = "Default";
		LayerMask.layerNames[8] = "Shootable";
	}

	public static void Build(string name) {
		switch (name) {
			case "MainMenu": MainMenu(); break;
			case "ModeSelection": ModeSelection(); break;
			case "LevelSelection": LevelSelection(); break;
			case "GamePlay": GamePlay(); break;
		}
	}

	/// <summary>
	/// Sets the parent before the local position, so x and y are relative to the parent and z is
	/// always 0; for example SafePoint5 at x 30 under Level5 at x 400 ends at world x 430.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, string tag = "Untagged") {
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localEulerAngles = Vector3.zero;
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() {
		return go.AddComponent<T>();
	}

	static Text Label(string name, GameObject parent, string text = "") {
		var label = Add<Text>(Obj(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>
	/// Trigger true is used for zones such as safe points, doors and obstacles, false for solid
	/// bodies such as the player, the car and the truck.
	/// </summary>
	static T Body<T>(GameObject go, float radius, bool trigger = false) where T : Collider, new() {
		var collider = Add<T>(go);
		collider.radius = radius;
		collider.isTrigger = trigger;
		return collider;
	}

	/// <summary>
	/// RewardedVideo is a root object outside the Canvas; ExitPanel, with MyTest on it, starts
	/// inactive.
	/// </summary>
	static void MainMenu() {
		Add<RewardedVideo>(Obj("RewardedVideo"));
		var canvas = Obj("Canvas");
		var menu = Add<MainMenu>(Obj("MainMenu", canvas));
		menu.btnSound = Add<AudioSource>(menu.gameObject);
		menu.exitPanel = Obj("ExitPanel", canvas, false);
		Add<MyTest>(menu.exitPanel);
		menu.loading = Loading(canvas);
		menu.removeAdsBtn = Obj("RemoveAdsButton", canvas);
		Add<Button>(menu.removeAdsBtn);

		var privacy = Add<PrivacyPolicy>(Obj("PrivacyPolicy", canvas));
		privacy.privacyPanel = Obj("PrivacyPanel", canvas, false);
		privacy.privacyLink = "https://www.example.com/privacy-policy";

		var marketing = Add<Marketing>(Obj("Marketing", canvas));
		// Buttons, icons and links line up by index, three of each, and each button gets an Image
		// below.
		marketing.buttons = Enumerable.Range(1, 3).Select(i => Add<Button>(Obj("App" + i, marketing.gameObject))).ToArray();
		marketing.icons = Enumerable.Range(1, 3).Select(i => new Sprite { name = "AppIcon" + i }).ToArray();
		marketing.links = new[] { "com.example.zombie.sniper", "com.example.police.car.chase", "com.example.city.taxi.driver" };
		foreach (var button in marketing.buttons) {
			Add<Image>(button.gameObject);
		}
	}

	/// <summary>
	/// Shared by the three menu scenes: an inactive Loading object whose RadialLoadingBar is given
	/// the LoadingBar child's transform; the caller gets the container.
	/// </summary>
	static GameObject Loading(GameObject canvas) {
		var loading = Obj("Loading", canvas, false);
		Add<RadialLoadingBar>(loading).loadingBar = Obj("LoadingBar", loading).transform;
		return loading;
	}

	static void ModeSelection() {
		var canvas = Obj("Canvas");
		var mode = Add<ModeSelection>(Obj("ModeSelection", canvas));
		mode.loading = Loading(canvas);
		// The slider sits inside the inactive Loading object, so Host's show command skips it
		// until Loading is active.
		mode.loadingSlider = Add<Slider>(Obj("LoadingSlider", mode.loading));
	}

	static void LevelSelection() {
		var canvas = Obj("Canvas");
		var selection = Add<LevelSelection>(Obj("LevelSelection", canvas));
		selection.btnSound = Add<AudioSource>(selection.gameObject);
		selection.firstLevels = Obj("Levels1-7", canvas);
		selection.secondLevels = Obj("Levels8-14", canvas, false);
		selection.thirdLevels = Obj("Levels15-20", canvas, false);
		selection.locks = new GameObject[20];
		for (int i = 0; i < 20; i++) {
			// Buttons 1 to 7 go under Levels1-7, 8 to 14 under Levels8-14, the rest under
			// Levels15-20; i = 13 gives Level14 in the second group and i = 14 starts the third.
			// Only the first group starts active.
			var button = Obj("Level" + (i + 1), i < 7 ? selection.firstLevels : i < 14 ? selection.secondLevels : selection.thirdLevels);
			Add<Button>(button);
			// locks[i] is the child of button Level(i+1), so lock index 0 belongs to level 1.
			selection.locks[i] = Obj("Lock" + (i + 1), button);
		}
		selection.loading = Loading(canvas);
		selection.levelLockedPanel = Obj("LevelLockedPanel", canvas, false);
		selection.storePanel = Obj("StorePanel", canvas, false);
		selection.selectBtn = Obj("SelectButton", canvas);
	}

	static void GamePlay() {
		var gpm = Add<GamePlayManager>(Obj("GamePlayManager"));
		gpm.BtnSound = Add<AudioSource>(gpm.gameObject);
		var lm = Add<LevelManager>(Obj("LevelManager"));
		lm.gpm = gpm;
		gpm.lm = lm;

		// The player, with the five guns and five characters to choose from.
		var player = Obj("Player", tag: "Player");
		gpm.player = player;
		Add<Rigidbody>(player).drag = 5;
		Body<Collider>(player, 1);
		Add<Animator>(player);
		Add<vShooterManager>(player);
		Add<vThirdPersonController>(player);
		Add<PlayerMovement>(player);
		var body = Add<Player>(player);
		body.damage = new Damage { damageValue = 10 };
		body.healthBar = Obj("PlayerHealthBar", player, y: 2);
		gpm.equipPoint = Obj("EquipPoint", player, x: 0.5f, y: 1);
		gpm.rightCamTarget = Obj("RightCamTarget", player, x: 2);
		gpm.leftCamTarget = Obj("LeftCamTarget", player, x: -2);
		// The player's LoadPlayer gets five Character children, while the one on the Uniform child
		// is flagged for materials on a skinned mesh and gets five Uniform materials and the
		// SkinnedMeshRenderer instead.
		var characters = Add<LoadPlayer>(player);
		characters.objectsToRender = Enumerable.Range(1, 5).Select(i => Obj("Character" + i, player)).ToArray();
		var uniform = Add<LoadPlayer>(Obj("Uniform", player));
		uniform.isMaterial = uniform.isSkinMesh = true;
		uniform.materialToRender = Enumerable.Range(1, 5).Select(i => new Material { name = "Uniform" + i }).ToArray();
		Add<SkinnedMeshRenderer>(uniform.gameObject);

		var hands = Add<IKHandling>(player);
		string[] guns = { "pistol", "smg", "rifle", "shotgun", "magnum" };
		gpm.Guns = new GameObject[5];
		gpm.GunsBarrel = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			var gun = gpm.Guns[i] = Obj(guns[i], player, false);
			// Fields are found by name, such as pistolRightIKPOS; a name with no matching public
			// field makes GetField return null and SetValue throw. Grips move 0.1 further out per
			// gun, so the shotgun, index 3, has its right grip at x 0.6 and its left at 0.9.
			typeof(IKHandling).GetField(guns[i] + "RightIKPOS").SetValue(hands, Obj("RightGrip", gun, x: 0.1f * i + 0.3f, y: 1).transform);
			typeof(IKHandling).GetField(guns[i] + "LeftIKPOS").SetValue(hands, Obj("LeftGrip", gun, x: 0.1f * i + 0.6f, y: 1).transform);
			var barrel = gpm.GunsBarrel[i] = Obj("GunBarrelEnd", gun);
			Add<ParticleSystem>(barrel);
			Add<LineRenderer>(barrel);
			Add<AudioSource>(barrel);
			var shooting = Add<PlayerShooting>(barrel);
			shooting.gunLight = Add<Light>(barrel);
			shooting.muzzleFlash = Obj("MuzzleFlash", barrel, false);
			// By index: pistol 12, smg 30, rifle 30, shotgun 8, magnum 6; only the shotgun is
			// flagged isShotGun, the other four isGun.
			shooting.bulletLimit = new[] { 12, 30, 30, 8, 6 }[i];
			shooting.isShotGun = i == 3;
			shooting.isGun = i != 3;
		}

		var camera = gpm.mainCam = Obj("Main Camera");
		gpm.listener = Add<AudioListener>(camera);
		Add<LookAtMe>(camera).gpm = gpm;
		var follow = Add<MyFollowTarget>(camera);
		follow.target = player.transform;
		follow.x = 2;
		follow.y = 2;
		follow.z = -8;
		follow.upperLimit = 10;
		follow.lowerLimit = -10;
		follow.upperXLimit = follow.lowerXLimit = 10;

		// The HUD and the panels.
		var canvas = gpm.mainCanvas = Obj("MainCanvas");
		gpm.playerControls = Obj("PlayerControls", canvas);
		gpm.grenadeBtn = Obj("GrenadeButton", gpm.playerControls);
		Add<Button>(gpm.grenadeBtn);
		gpm.grenadeTxt = Label("GrenadeCount", gpm.grenadeBtn, "2");
		gpm.killbar = Obj("KillBar", canvas);
		gpm.kills = Label("Kills", gpm.killbar);
		gpm.destinationText = Label("DestinationText", canvas);
		// Slider clamps to its range, which starts at 0 to 1, so without maxValue 100 any larger
		// value set on the bar would be cut to 1.
		gpm.reloadingBar = Add<Slider>(Obj("ReloadingBar", canvas, false));
		gpm.reloadingBar.maxValue = 100;
		gpm.reloadingAmount = 40;
		gpm.time = Add<Timer>(Obj("Timer", canvas));
		// Two minutes, counted down by Timer; at Host's 1/30 second a frame that is 3600 frames.
		gpm.time.timeLeft = 120;
		gpm.time.timerText = Label("TimeLeft", gpm.time.gameObject);
		var box = Add<ObjectiveBox>(Obj("ObjectiveBox", canvas, false));
		box.gpm = gpm;
		box.objText = Label("ObjectiveText", box.gameObject);
		gpm.pausePanel = Obj("PausePanel", canvas, false);
		gpm.levelFailPanel = Obj("LevelFailPanel", canvas, false);
		gpm.rewardText = Label("RewardText", gpm.levelFailPanel);
		gpm.skipBtn = Obj("SkipLevelButton", gpm.levelFailPanel);
		gpm.levelCompletePanel = Obj("LevelCompletePanel", canvas, false);
		gpm.nextBtn = Obj("NextButton", gpm.levelCompletePanel);
		gpm.confirmPanel = Obj("ConfirmPanel", canvas, false);
		gpm.rateUsPanel = Obj("RateUsPanel", canvas, false);
		gpm.unlockPanel = Obj("UnlockPanel", canvas, false);
		gpm.tutorial = Obj("Tutorial");

		var dialog = gpm.dialogScript = Add<DialogScript>(Obj("DialogBox"));
		dialog.gpm = gpm;
		dialog.dialogText = Label("DialogText", dialog.gameObject);
		dialog.okBtn = Obj("OkButton", dialog.gameObject);
		// The Button and Animator go on DialogBox itself; OkButton is a plain child object.
		Add<Button>(dialog.gameObject);
		Add<Animator>(dialog.gameObject);

		var arrow = gpm.arrow = Obj("Arrow", y: 3);
		var look = Add<MyLookAt>(arrow);
		Add<DirectionArrowAnim>(arrow).Arrows = Enumerable.Range(1, 3).Select(i => Obj("Arrow" + i, arrow)).ToArray();

		var grenade = gpm.grenadePrefab = Engine.Prefab(Obj("Grenade"));
		grenade.layer = 19;
		Add<Rigidbody>(grenade);
		Body<Collider>(grenade, 0.2f);
		Add<Grenade>(grenade).explosionEffect = Engine.Prefab(Obj("Explosion"));
		gpm.throwForce = 1;

		// The levels, 100 apart: each with its starting point and its mission point, which is the
		// safe point on the levels that have one.
		var blood = Engine.Prefab(Obj("BloodSplash"));
		lm.levels = new GameObject[20];
		lm.startingPoints = new GameObject[20];
		for (int n = 1; n <= 20; n++) {
			// Level n sits inactive at x 100(n-1), so Level1 is at 0 and Level20 at 1900.
			var level = lm.levels[n - 1] = Obj("Level" + n, active: false, x: 100 * (n - 1));
			lm.startingPoints[n - 1] = Obj("StartingPoint" + n, level);
			// Levels outside the list get a safe point: n = 5 gives SafePoint5 tagged Finish with
			// a trigger of radius 2, while n = 4 gives Mission4, untagged and with no collider;
			// both get a DestinationPoint.
			bool safePoint = new[] { 4, 6, 8, 10, 12, 14, 15 }.All(k => k != n);
			var point = Obj(safePoint ? "SafePoint" + n : "Mission" + n, level, x: 30, tag: safePoint ? "Finish" : "Untagged");
			Add<DestinationPoint>(point).gpm = gpm;
			if (safePoint) {
				Body<Collider>(point, 2, true);
			}
		}
		// Child 1 of Level1 is SafePoint1 because StartingPoint1 is created first; swapping those
		// two Obj calls would point the arrow at the starting point.
		look.target = lm.levels[0].transform.GetChild(1);

		// Zombies stand 1.5 apart from local x 12: level 4 gets 15, up to x 33; level 12 gets 40,
		// up to x 70.5; levels 8 and 15 get six each, up to x 19.5.
		for (int i = 0; i < 15; i++) {
			Zombie("Zombie4-" + i, lm.levels[3], 12 + 1.5f * i, blood);
		}
		for (int i = 0; i < 40; i++) {
			Zombie("Zombie12-" + i, lm.levels[11], 12 + 1.5f * i, blood);
		}
		foreach (int n in new[] { 8, 15 }) {
			for (int i = 0; i < 6; i++) {
				Zombie("Zombie" + n + "-" + i, lm.levels[n - 1], 12 + 1.5f * i, blood);
			}
		}
		// This zombie stands behind the player and waits until its detector sees the player.
		var watcher = Zombie("Watcher", lm.levels[7], -6, blood);
		watcher.playerDetected = false;
		// Zombie has already turned it to 270, so 90 faces the watcher the other way from the
		// rest.
		watcher.transform.localEulerAngles = new Vector3(0, 90, 0);
		Add<PlayerDetect>(Obj("Detector", watcher.gameObject));

		// Boss1 is not built by Zombie: it has an Enemy script, a trigger collider and the default
		// layer, with no EnemyAI, NavMeshAgent or health bar; Boss2 below is an ordinary zombie
		// with its own tag.
		var boss1 = Obj("Boss1", lm.levels[14], x: -10, tag: "boss1");
		Body<Collider>(boss1, 1.5f, true);
		var dino = Add<Enemy>(boss1);
		dino.gpm = gpm;
		dino.dinoSound = Add<AudioSource>(boss1);
		dino.dinoAnim = Add<Animator>(boss1);
		var boss2 = Zombie("Boss2", lm.levels[14], 25, blood, "boss2");
		boss2.ragDollZombie = Obj("Ragdoll", boss2.gameObject, false);

		lm.Zombies = Enumerable.Range(1, 5).Select(i => Engine.Prefab(Zombie("Zombie", null, 0, blood).gameObject)).ToArray();
		foreach (int n in new[] { 6, 8, 10, 14, 15 }) {
			// Spawn points are stored by field name at local x -25 and 25, e.g. n = 10 fills
			// level10LeftSP and level10RightSP at world x 875 and 925; a missing field makes
			// SetValue throw.
			typeof(LevelManager).GetField("level" + n + "LeftSP").SetValue(lm, Obj("Level" + n + "LeftSP", lm.levels[n - 1], x: -25));
			typeof(LevelManager).GetField("level" + n + "RightSP").SetValue(lm, Obj("Level" + n + "RightSP", lm.levels[n - 1], x: 25));
		}

		// The robbers' car of level 1, the ways point of level 5 and the rider's door of level 2.
		var car = Obj("RobbersCar", lm.levels[0], x: 15, tag: "Vehicle");
		Add<Rigidbody>(car).isKinematic = true;
		Body<Collider>(car, 1.5f);
		var carObjective = Add<ObjectivePosition>(car);
		carObjective.gpm = gpm;
		carObjective.explosion = Obj("CarExplosion", car, false);
		// Ways goes in Level5 and RiderDoor in Level2: the index into levels is one below the
		// level number.
		var ways = Obj("Ways", lm.levels[4], x: 15, tag: "ways");
		Body<Collider>(ways, 2, true);
		Add<ObjectivePosition>(ways).gpm = gpm;
		var door = Obj("RiderDoor", lm.levels[1], x: 5, tag: "RideOn");
		Body<Collider>(door, 1, true);
		var rider = Add<RiderNearDoor>(door);
		rider.gpm = gpm;
		rider.lm = lm;

		// An obstacle that fails level 2 and an End that completes level 3.
		foreach (var (name, level, tag) in new[] { ("Obstacle", 1, "obstacle"), ("End", 2, "End") }) {
			var obstacle = Obj(name, lm.levels[level], x: -15, tag: tag);
			Body<Collider>(obstacle, 1.5f, true);
			Add<MeshRenderer>(obstacle).material = new Material { name = name };
			var obstacles = Add<Obstacles>(obstacle);
			obstacles.gpm = gpm;
			obstacles.materialToRender = new Material { name = "Flash" };
			obstacles.isAnimator = tag == "obstacle";
			Add<Animator>(obstacle);
		}

		// The garbage truck, away from the levels, and the civilian who walks back and forth.
		var truck = Obj("GarbageTruck", x: -100);
		Add<Rigidbody>(truck).isKinematic = true;
		Body<Collider>(truck, 2);
		Add<Animator>(truck);
		var garbage = Add<GarbageTruck>(truck);
		garbage.gpm = gpm;
		garbage.hooks = Obj("Hooks", truck, y: 2);
		garbage.trashCan = Obj("TrashCan", truck, x: 3);
		garbage.truckBody = Obj("TruckBody", truck);
		garbage.garbage = Obj("Garbage", truck, x: 3);
		garbage.nextDestination = Obj("NextDestination", truck, false, x: 40);
		var path = Obj("CivilianPath", x: -100);
		for (int i = 0; i < 3; i++) {
			// Waypoints at local x 5, 8 and 11 give world x -95, -92 and -89, so the civilian
			// starts on WayPoint0.
			Obj("WayPoint" + i, path, x: 3 * i + 5);
		}
		var civilian = garbage.civilian = Obj("Civilian", x: -95, tag: "Human");
		Add<Animator>(civilian);
		var walk = Add<MyWayPoint>(civilian);
		walk.path = path;
		walk.gpm = gpm;
		walk.speed = 2;
		walk.minDistance = 0.2f;
	}

	static EnemyAI Zombie(string name, GameObject level, float x, GameObject blood, string tag = "Enemy") {
		var zombie = Obj(name, level, x: x, tag: tag);
		zombie.layer = 8;
		zombie.transform.localEulerAngles = new Vector3(0, 270, 0);
		var body = Add<Rigidbody>(zombie);
		body.isKinematic = true;
		body.drag = 5;
		Body<BoxCollider>(zombie, 1);
		Add<NavMeshAgent>(zombie).stoppingDistance = 1.5f;
		Add<Animator>(zombie);
		var ai = Add<EnemyAI>(zombie);
		ai.currentHealth = 100;
		// maxValue must be raised before value is set: with the default range of 0 to 1, setting
		// value first would leave it at 1.
		ai.healthBar = Add<Slider>(Obj("HealthBar", zombie, y: 2));
		ai.healthBar.maxValue = 100;
		ai.healthBar.value = 100;
		ai.bloodSplash = blood;
		ai.bloodPoint = Obj("BloodPoint", zombie, y: 1);
		ai.deathSound = Add<AudioSource>(zombie);
		// MainCollider, tagged dest, and the smaller HandCollider at x -0.5 are separate trigger
		// children beside the zombie's own BoxCollider.
		ai.mainCollider = Obj("MainCollider", zombie, tag: "dest");
		Body<Collider>(ai.mainCollider, 1, true);
		ai.handCollider = Obj("HandCollider", zombie, x: -0.5f);
		Body<Collider>(ai.handCollider, 0.3f, true);
		return ai;
	}
}
