using System.Linq;
using GoogleMobileAds.Api;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Advertisements;
using Xunit;

public class CombatTests : GameTest {

	static EnemyAI Zombie(string name) {
		return GameObject.Find(name).GetComponent<EnemyAI>();
	}

	[Fact]
	public void ShootingDamagesTheZombieHitUpToTheBulletLimitThenReloads() {
		var gpm = Play(4);
		var pistol = gpm.GunsBarrel[0].GetComponent<PlayerShooting>();
		var zombie = Zombie("Zombie4-0");
		Do("GamePlayManager.toggleShooting true", "wait 0.5");
		// Each pistol bullet takes 20 from the zombie's 100 health, so three fired bullets leave
		// 40.
		Assert.Equal(100 - 20 * pistol.activeBulletCount, zombie.currentHealth);
		Assert.Equal(zombie.currentHealth, zombie.healthBar.value);
		Assert.True(pistol.GetComponent<ParticleSystem>().isPlaying);

		Do("wait 2");
		Assert.True(GameConstants.isReloading);
		// While reloading, the fired-bullet count is back at 0.
		Assert.Equal(0, pistol.activeBulletCount);
		Assert.True(gpm.reloadingBar.gameObject.activeSelf);
		// The bar is expected partway through, neither empty nor full, two seconds into the
		// reload.
		Assert.InRange(gpm.reloadingBar.value, 2, 98);

		Do("wait 2.5");
		Assert.False(GameConstants.isReloading);
		Assert.False(gpm.reloadingBar.gameObject.activeSelf);
		Assert.InRange(pistol.activeBulletCount, 1, 12);

		Do("GamePlayManager.toggleShooting false");
		// After shooting stops, the count must stay where it was.
		int fired = pistol.activeBulletCount;
		Do("wait 1");
		Assert.Equal(fired, pistol.activeBulletCount);
	}

	[Fact]
	public void ZombiesChaseWhenDetectedAttackWhenCloseThenDieAndSink() {
		Play(8);
		var watcher = Zombie("Watcher");
		Assert.False(watcher.playerDetected);
		Do("wait 1");
		Assert.True(watcher.playerDetected);
		Assert.True(watcher.transform.position.x > 695);
		Assert.True(watcher.GetComponent<Animator>().GetBool("isClose"));

		var zombie = Zombie("Zombie8-0");
		// 98 damage leaves the zombie alive and one more point kills it, so the threshold sits
		// between these two calls.
		zombie.Damage(98);
		Assert.False(zombie.isDead);
		zombie.Damage(1);
		Assert.True(zombie.isDead);
		Assert.Equal(1, GameConstants.enemyDeadCount);
		Assert.False(zombie.GetComponent<NavMeshAgent>().enabled);
		Assert.False(zombie.mainCollider.activeSelf);
		float y = zombie.transform.position.y;
		Do("wait 4");
		// The body sinks within 4 seconds and is removed by 9.1 seconds.
		Assert.True(zombie.transform.position.y < y);
		Do("wait 5.1");
		Assert.Null(GameObject.Find("Zombie8-0"));
	}

	[Fact]
	public void GrenadeBlastPushesBodiesAndRagdollsTheBoss() {
		var gpm = Play(15);
		Do("wait 8", "GamePlayManager.throwGrenade");
		// Two grenades at the start leave "1" after one throw, and the button is blocked until the
		// throw ends.
		Assert.Equal("1", gpm.grenadeTxt.text);
		Assert.False(gpm.grenadeBtn.GetComponent<UnityEngine.UI.Button>().interactable);
		Do("wait 0.6");
		var grenade = GameObject.Find("Grenade(Clone)");
		Assert.True(grenade.GetComponent<Rigidbody>().velocity.x > 0);
		Do("wait 1.5");
		// The blast slows time to a third.
		Assert.Equal(0.33f, Time.timeScale);
		Do("wait 5");
		Assert.Null(GameObject.Find("Grenade(Clone)"));
		Assert.Null(GameObject.Find("Boss2"));
		Assert.True(GameObject.Find("Ragdoll").activeInHierarchy);
		Assert.False(Zombie("Zombie15-0").GetComponent<Rigidbody>().isKinematic);
		Do("wait 3.5");
		Assert.Null(GameObject.Find("Ragdoll"));
		Assert.DoesNotContain("Exception", Log);

		Do("GamePlayManager.throwGrenade");
		// With the second grenade thrown, the button is hidden.
		Assert.False(gpm.grenadeBtn.activeSelf);
	}

	[Fact]
	public void ForceEffectPushesBodiesAwayFromTheObject() {
		Play(4);
		Do("GamePlayManager.forceEffect Zombie4-0");
		// The zombie beside the forced one is pushed along +x, while the one further off stays
		// kinematic.
		Assert.True(Zombie("Zombie4-1").GetComponent<Rigidbody>().velocity.x > 0);
		Assert.True(Zombie("Zombie4-6").GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void GunsCycleAndTheHandsAndCharacterFollowTheChoice() {
		// Set before Play, so the scene reads it on load.
		GameConstants.activeCharacter = 3;
		var gpm = Play(1);
		// Character 3 starts with gun index 2 shown.
		Assert.Equal(new[] { false, false, true, false, false }, gpm.Guns.Select(g => g.activeSelf));
		Assert.Equal(new[] { "Character3" }, Enumerable.Range(1, 5).Select(i => "Character" + i).Where(n => GameObject.Find(n) != null));
		Assert.Equal("Uniform3", GameObject.Find("Uniform").GetComponent<SkinnedMeshRenderer>().material.name);
		var hands = gpm.player.GetComponent<Animator>();
		Assert.Equal(gpm.Guns[2].transform.GetChild(0).position, hands.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(gpm.Guns[2].transform.GetChild(1).position, hands.GetIKPosition(AvatarIKGoal.LeftHand));

		// The first change selects gun 0 even though gun 2 was shown, and after gun 4 the order
		// wraps back to 0. Only gun 4 uses attack ID 1.
		foreach (int gun in new[] { 0, 1, 2, 3, 4, 0 }) {
			Do("GamePlayManager.changeGun");
			Assert.Same(gpm.Guns[gun], gpm.player.GetComponent<vShooterManager>().rightWeapon);
			Assert.Equal(gun == 4 ? 1 : 0, hands.GetInteger("AttackID"));
		}
	}

	[Fact]
	public void TurningMirrorsThePlayerItsHealthBarAndTheCamera() {
		var gpm = Play(1);
		var camera = gpm.mainCam.transform;
		// The health bar's yaw is always opposite the player's: 90 with 270, and 270 with 90 after
		// turning. The camera's x offset flips from -2 to 2.
		Assert.Equal((90f, 270f), (gpm.player.transform.localEulerAngles.y, gpm.player.GetComponent<Player>().healthBar.transform.localEulerAngles.y));
		Assert.Equal(gpm.player.transform.position + new Vector3(-2, 2, -8), camera.position);

		Do("GamePlayManager.toggleFace false");
		Assert.Equal((270f, 90f), (gpm.player.transform.localEulerAngles.y, gpm.player.GetComponent<Player>().healthBar.transform.localEulerAngles.y));
		Assert.Equal(gpm.player.transform.position + new Vector3(2, 2, -8), camera.position);
		Assert.False(gpm.player.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void BossContactHurtsAtMostOncePerThreeTenths() {
		var gpm = Play(15);
		var health = gpm.player.GetComponent<vThirdPersonController>();
		MoveTo("Player", "Boss1");
		// Moving away and back within 0.3 seconds is a second contact that must cost nothing. 100
		// becomes 90 and stays there.
		Do("move Player 1400 0 0");
		MoveTo("Player", "Boss1");
		Assert.Equal(90, health.currentHealth);
		// Once 0.3 seconds have passed, the next contact takes another 10, leaving 80.
		Do("wait 0.3", "move Player 1400 0 0");
		MoveTo("Player", "Boss1");
		Assert.Equal(80, health.currentHealth);
	}

	[Fact]
	public void RewardedVideoSkipsTheLevel() {
		var gpm = Play(2);
		Do("wait 1.1", "GamePlayManager.showAdmobRewardedVideo", "wait 0.1");
		Assert.Contains("AdMob: rewarded video played", Log);
		Assert.Equal("LevelSelection", Scene());
		// Skipping level 2 unlocks level 3.
		Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
		Assert.Equal(1, Count("Analytics: event RewardedVideo AdMobSkipLevel 3"));
	}

	[Theory]
	[InlineData(true, ShowResult.Finished, null)]
	[InlineData(true, ShowResult.Skipped, "No Reward At the Moment Or No Internet!")]
	[InlineData(true, ShowResult.Failed, "No Reward At the Moment Or No Internet!")]
	[InlineData(false, ShowResult.Finished, "No Reward At the Moment")]
	public void WithoutAnAdMobVideoUnityAdsSkipsTheLevelOrSaysWhyNot(bool fill, ShowResult result, string message) {
		// With no AdMob fill, the Unity Ads fallback is used. Only a finished video skips the
		// level, and no Unity fill gives the shorter message.
		RewardBasedVideoAd.fill = false;
		Advertisement.fill = fill;
		Advertisement.result = result;
		var gpm = Play(2);
		Do("wait 1.1", "GamePlayManager.showAdmobRewardedVideo", "wait 0.1");
		Assert.Equal(message == null ? "LevelSelection" : "GamePlay", Scene());
		Assert.Equal(message ?? "", gpm.rewardText.text);
		Assert.Equal(message == null ? 3 : 2, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
	}

	[Fact]
	public void GarbageTruckPicksUpDropsFadesAndCompletesTheLevel() {
		var gpm = Play(1);
		var truck = Find<GarbageTruck>();
		Do("GarbageTruck.pickUpGarbage");
		Assert.Same(truck.hooks.transform, truck.trashCan.transform.parent);
		Assert.True(truck.GetComponent<Animator>().GetBool("isPick"));
		Do("wait 7");
		Assert.True(truck.GetComponent<Animator>().GetBool("isDrop"));
		Do("wait 7", "wait 1");
		// The fade is expected midway at this point.
		Assert.InRange(Find<iTween>().amount, 0.5f, 0.8f);
		Do("wait 0.4");
		Assert.False(truck.trashCan.activeSelf);
		Assert.Same(truck.transform, truck.trashCan.transform.parent);
		Assert.True(gpm.mainCanvas.activeSelf);
		Do("wait 1.5");
		Assert.True(gpm.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void FromLevelFourTheTruckNeedsTwoPickups() {
		var gpm = Play(5);
		var truck = Find<GarbageTruck>();
		// From level 5, the first return only shows the next destination, and the second one
		// completes the level.
		truck.returnToGame();
		Assert.True(truck.nextDestination.activeSelf);
		truck.returnToGame();
		Do("wait 1.6");
		Assert.True(gpm.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void SixthHitExplodesTheCarAndTheWaysPointGuidesLevelFive() {
		Play(1);
		var car = GameObject.Find("RobbersCar");
		// Each loop is one contact with the car, and only the sixth one sets off the explosion.
		for (int hit = 1; hit <= 6; hit++) {
			Assert.False(car.GetComponent<ObjectivePosition>().explosion.activeSelf);
			MoveTo("Player", "RobbersCar");
			Do("move Player 0 0 0");
		}
		Assert.True(car.GetComponent<ObjectivePosition>().explosion.activeSelf);
		Do("wait 5.1");
		Assert.False(car.activeSelf);

		var gpm = Play(5);
		Assert.Same(GameObject.Find("Ways").transform, gpm.arrow.GetComponent<MyLookAt>().target);
		MoveTo("Player", "Ways");
		Assert.Equal(2, GameConstants.enemyDeadCount);
	}

	[Fact]
	public void MoversWalkTheirPathsAndTheEffectsCycle() {
		var gpm = Play(1);
		var civilian = GameObject.Find("Civilian");
		var arrows = gpm.arrow.GetComponent<DirectionArrowAnim>().Arrows;
		// One arrow is shown at a time, moving on every 0.7 seconds and wrapping after the third.
		Assert.Equal(new[] { true, false, false }, arrows.Select(a => a.activeSelf));
		Do("wait 0.7");
		Assert.Equal(new[] { false, true, false }, arrows.Select(a => a.activeSelf));
		Do("wait 0.7");
		Assert.Equal(new[] { false, false, true }, arrows.Select(a => a.activeSelf));
		Do("wait 0.7");
		Assert.Equal(new[] { true, false, false }, arrows.Select(a => a.activeSelf));
		// The arrow must point at the safe point, 30.15 units ahead of it.
		Assert.InRange(Vector3.Distance(gpm.arrow.transform.position + gpm.arrow.transform.forward * 30.15f, GameObject.Find("SafePoint1").transform.position), 0, 0.01f);

		Do("wait 3");
		Assert.False(civilian.GetComponent<MyWayPoint>().go);
		Assert.InRange(civilian.transform.position.x, -89.2f, -88.8f);
		Do("GarbageTruck.CivilianReturn", "wait 2");
		Assert.True(civilian.transform.position.x < -89.5f);
		Do("wait 3");
		Assert.False(civilian.activeSelf);

		Do("LevelManager.startFade", "wait 1.5");
		// The fade reaches full in 1.5 seconds and is back at 0 within another 1.3.
		Assert.Equal(1, Find<iTween>().amount);
		Do("wait 1.3");
		Assert.Equal(0, Find<iTween>().amount);
	}
}
