/*
 * Checks the gameplay scene level by level. Each test starts from the fresh launch GameTest
 * provides, enters a level with Play, and drives the game through Host commands such as wait, move
 * and named button calls. It then asserts on scene objects, GameConstants, PlayerPrefs and lines
 * in the captured console log. GameConstants are static and are reset only by the base
 * constructor, so tests assign them directly to force counts, and later Play calls within one test
 * inherit what earlier steps left behind. Wait lengths sit just past the game's delays, for
 * example 3.1 seconds around a three-second delay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest {

	[Fact]
	public void LevelStartsAtItsPointWithStateResetAndItsCameraAndWaves() {
		// A nonzero dead count, a set fail flag and zero grenades are planted before Play, so the
		// later tuple assertion proves that starting a level resets them to 0, false and 2.
		GameConstants.enemyDeadCount = 7;
		GameConstants.isLevelFail = true;
		GameConstants.grenadeCount = 0;
		var gpm = Play(6);
		var lm = Find<LevelManager>();

		// Level 6 maps to index 5 of the twenty level objects, and that index must be the only
		// active one.
		Assert.Equal(new[] { 5 }, Enumerable.Range(0, 20).Where(i => lm.levels[i].activeSelf));
		Assert.Equal(lm.startingPoints[5].transform.position.x, gpm.player.transform.position.x);
		Assert.Equal((0, false, 2), (GameConstants.enemyDeadCount, GameConstants.isLevelFail, GameConstants.grenadeCount));
		Assert.True(gpm.nextBtn.activeSelf);
		var follow = gpm.mainCam.GetComponent<MyFollowTarget>();
		Assert.Equal((1.5f, 4f, 22f), (follow.x, follow.y, follow.upperXLimit));
		// After 3.1 seconds the first wave must have spawned exactly three root-level zombie
		// clones.
		Do("wait 3.1");
		Assert.Equal(3, SceneManager.GetActiveScene().GetRootGameObjects().Count(g => g.name == "Zombie(Clone)"));
		Assert.Contains("Analytics: level start 6", Log);

		// Level 20 is the last level, so its next button stays hidden.
		Assert.False(Play(20).nextBtn.activeSelf);
	}

	[Fact]
	public void TutorialShowsUntilDismissed() {
		// The second Play loads a new scene, so dismissal by setTutorial has to outlive the first
		// scene for the tutorial to stay hidden.
		Assert.True(Play(1).tutorial.activeSelf);
		Do("GamePlayManager.setTutorial");
		Assert.False(Play(1).tutorial.activeSelf);
	}

	[Fact]
	public void ObjectiveDialogShowsTheLevelTextThenGivesBackTheCanvas() {
		var gpm = Play(2);
		var dialog = gpm.dialogScript;
		Assert.Equal("Take the Special Agent to the Crime Scene as Early as Possible", dialog.dialogText.text);
		Assert.False(gpm.mainCanvas.activeSelf);
		Do("wait 4.5");
		Assert.True(gpm.mainCanvas.activeSelf);
		Assert.True(gpm.playerControls.activeSelf);
		Assert.False(dialog.gameObject.activeSelf);

		// A new objective box hides the player controls and types its text after a leading space,
		// one character per 0.2 seconds: "Run" reads " R" at once, " Ru" after 0.2 and " Run"
		// after 0.4.
		dialog.showObjectiveBox("Run");
		Assert.False(gpm.playerControls.activeSelf);
		Assert.Equal(" R", dialog.dialogText.text);
		Do("wait 0.2");
		Assert.Equal(" Ru", dialog.dialogText.text);
		Do("wait 0.2");
		Assert.Equal(" Run", dialog.dialogText.text);

		// Hiding sets the animator's complete flag and gives the main canvas back within a second.
		Do("DialogScript.hideDialog", "wait 1");
		Assert.True(dialog.GetComponent<Animator>().GetBool("complete"));
		Assert.True(gpm.mainCanvas.activeSelf);

		dialog.showObjectiveBox("Go");
		Assert.True(dialog.GetComponent<UnityEngine.UI.Button>().interactable);
	}

	[Fact]
	public void MissionTextFollowsTheLevel() {
		var gpm = Play(1);
		// On level 1, a player at x 12.4 must read a whole 18 meters to the safe point, and this
		// level shows no kill bar.
		Do("move Player 12.4 0 0");
		Assert.Equal("Reach The Safe Point\n18 meters to Safe Point", gpm.destinationText.text);
		Assert.False(gpm.killbar.activeSelf);

		gpm = Play(4);
		// Level 4's target is 15 kills, so 3 dead leaves 12 zombies and a kills text of "3 \ 15".
		// The short wait lets the scene pick up the new count.
		GameConstants.enemyDeadCount = 3;
		Do("wait 0.1");
		Assert.Equal("Kill All The Zombies Within The Time\n12 Zombies Left!", gpm.destinationText.text);
		Assert.Equal("3 \\ 15", gpm.kills.text);
		Assert.True(gpm.killbar.activeSelf);

		// Survival, kill-all and other level types each carry their own mission text, and level 17
		// hides the text object.
		Assert.Equal("Survive the Zombie Attack Within The Time!", Play(10).destinationText.text);
		Assert.Equal("Kill All The Zombies\n50 Zombies Left!", Play(15).destinationText.text);
		Assert.False(Play(17).destinationText.gameObject.activeSelf);
	}

	[Fact]
	public void PauseStopsTimeUntilResumed() {
		var gpm = Play(1);
		Do("GamePlayManager.pauseGame");
		float left = gpm.time.timeLeft;
		// With timeScale at 0 the one-second wait must leave timeLeft unchanged.
		Do("wait 1");
		Assert.Equal((0f, true, true, left), (Time.timeScale, gpm.pausePanel.activeSelf, GameConstants.pauseCheck, gpm.time.timeLeft));

		Do("GamePlayManager.resumeGame");
		// Resume restores timeScale at once, but pauseCheck stays true until it clears within half
		// a second.
		Assert.Equal((1f, false, true), (Time.timeScale, gpm.pausePanel.activeSelf, GameConstants.pauseCheck));
		Do("wait 0.5");
		Assert.False(GameConstants.pauseCheck);

		// A restart from the pause panel, paused while reloading and throwing, starts clear.
		Do("GamePlayManager.toggleShooting true", "wait 2.5", "GamePlayManager.toggleShooting false", "GamePlayManager.throwGrenade", "GamePlayManager.pauseGame", "GamePlayManager.restartGame");
		// The sequence holds fire for 2.5 seconds, releases, throws a grenade, pauses and
		// restarts; all three flags must come back false.
		Assert.Equal((false, false, false), (GameConstants.pauseCheck, GameConstants.isReloading, GameConstants.grenadeCheck));
	}

	[Fact]
	public void ReachingTheSafePointCompletesTheLevel() {
		var gpm = Play(16);
		MoveTo("Player", "SafePoint16");
		// Reaching the safe point halves the time scale before the complete panel appears about
		// three seconds later.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal("0 \\ 16", gpm.kills.text);
		Do("wait 3.1");
		Assert.True(gpm.levelCompletePanel.activeSelf);
		Assert.Contains("Analytics: level complete 16", Log);
		Assert.Equal(17, GameConstants.activeLevel);
		// The path is set again before reading, so the check reads the unlock count through the
		// prefs file at that path.
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(17, PlayerPrefs.GetInt(GameConstants.unlockedLevels));

		// Completing the last level, which has nothing after it, must still show the panel and log
		// no exception.
		gpm = Play(20);
		MoveTo("Player", "SafePoint20");
		Do("wait 3.1");
		Assert.True(gpm.levelCompletePanel.activeSelf);
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void TheEndCompletesTheLevelAfterThreeSeconds() {
		var gpm = Play(3);
		// The end point freezes the player's rigidbody and hides the canvas. The panel must be
		// absent at 2.9 seconds and present by 3.1.
		MoveTo("Player", "End");
		Assert.True(gpm.player.GetComponent<Rigidbody>().isKinematic);
		Assert.False(gpm.mainCanvas.activeSelf);
		Do("wait 2.9");
		Assert.False(gpm.levelCompletePanel.activeSelf);
		Do("wait 0.2");
		Assert.True(gpm.levelCompletePanel.activeSelf);
		Assert.True(gpm.mainCanvas.activeSelf);
	}

	[Theory]
	[InlineData(4, 14, 16, "car1")]
	[InlineData(8, 34, 37, "car2")]
	[InlineData(12, 39, 41, "car3")]
	[InlineData(15, 49, 51, "car4")]
	public void KillTargetsCompleteTheirLevelAndUnlockACarOnce(int level, int before, int kills, string car) {
		// Each row gives a kill count just below the target and one at or above it. For level 4
		// with a target of 15, 14 kills complete nothing after 3 seconds, while 16 complete the
		// level, show the unlock panel and store 1 under the car key.
		var gpm = Play(level);
		GameConstants.enemyDeadCount = before;
		Do("wait 3");
		Assert.False(gpm.levelCompletePanel.activeSelf);
		GameConstants.enemyDeadCount = kills;
		Do("wait 3.1");
		Assert.True(gpm.levelCompletePanel.activeSelf);
		Assert.True(gpm.unlockPanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(car));

		// With the car already stored, a second completion must not show the unlock panel again.
		gpm = Play(level);
		gpm.LevelComplete();
		Assert.False(gpm.unlockPanel.activeSelf);
	}

	[Fact]
	public void RatePromptComesEveryThirdCompletionUntilRated() {
		// The six completions must show the rate prompt only on the third and sixth, so its
		// counter persists across scene loads.
		bool[] shown = Enumerable.Range(0, 6).Select(i => {
			var gpm = Play(1);
			Do("GamePlayManager.LevelComplete");
			return gpm.rateUsPanel.activeSelf;
		}).ToArray();
		Assert.Equal(new[] { false, false, true, false, false, true }, shown);

		// Rating opens the store link and stores 1, after which three more completions never show
		// the prompt.
		Do("GamePlayManager.RateUs");
		Assert.Contains("OpenURL: " + GameConstants.rateUsLink, Log);
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.rateUs));
		Assert.DoesNotContain(Enumerable.Range(0, 3).Select(i => {
			var gpm = Play(1);
			Do("GamePlayManager.LevelComplete");
			return gpm.rateUsPanel.activeSelf;
		}), s => s);
	}

	[Fact]
	public void OnlyTheFirstOfFailAndCompleteHappensInAScene() {
		var gpm = Play(1);
		// The first call, GameOver, wins: the later complete and fail calls change no panel and
		// log nothing more.
		Do("GamePlayManager.GameOver", "GamePlayManager.LevelComplete", "GamePlayManager.GameOver");
		Assert.True(gpm.levelFailPanel.activeSelf);
		Assert.False(gpm.levelCompletePanel.activeSelf);
		Assert.Equal(1, Count("Analytics: level fail 1"));
		Assert.DoesNotContain("level complete", Log);

		gpm = Play(1);
		// The order is reversed here: a completion first blocks a later fail.
		Do("GamePlayManager.LevelComplete", "GamePlayManager.GameOver");
		Assert.False(gpm.levelFailPanel.activeSelf);
	}

	[Fact]
	public void ReplayingAnEarlierLevelKeepsTheSavedProgress() {
		// Completing level 3 with 5 unlocked advances activeLevel to 4 but must not lower the
		// saved unlock to 4.
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 5);
		Play(3);
		Do("GamePlayManager.LevelComplete");
		Assert.Equal(4, GameConstants.activeLevel);
		Assert.Equal(5, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
	}

	[Fact]
	public void ObstacleFailsTheLevelWithAnAdOnce() {
		var gpm = Play(2);
		// Hitting the obstacle stops its animator and flashes its material for under half a
		// second. The fail panel appears after about 3.1 seconds with time stopped, and a repeated
		// GameOver plays no second ad and logs no second fail.
		MoveTo("Player", "Obstacle");
		var obstacle = GameObject.Find("Obstacle");
		Assert.Equal(0, obstacle.GetComponent<Animator>().speed);
		Assert.Equal("Flash", obstacle.GetComponent<MeshRenderer>().material.name);
		Do("wait 0.5");
		Assert.Equal("Obstacle", obstacle.GetComponent<MeshRenderer>().material.name);
		Do("wait 2.6");
		Assert.True(gpm.levelFailPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("GamePlayManager.GameOver");
		Assert.Equal(1, Count("Unity Ads: video Finished"));
		Assert.Equal(1, Count("Analytics: level fail 2"));
	}

	[Fact]
	public void AfterALevelThePanelButtonsLeadOn() {
		Play(1);
		// Restart replays level 1 (index 0). After a new completion, restart with ad loads level 2
		// (index 1), because completing advanced activeLevel, and it puts time back to 1.
		Do("GamePlayManager.LevelComplete", "GamePlayManager.restartGame", "wait 0.1");
		Assert.True(Find<LevelManager>().levels[0].activeSelf);

		Do("GamePlayManager.LevelComplete", "GamePlayManager.restartGameWithAd", "wait 0.1");
		Assert.True(Find<LevelManager>().levels[1].activeSelf);
		Assert.Equal(1f, Time.timeScale);

		foreach (var (button, scene) in new[] { ("gotoLevelSelection", "LevelSelection"), ("toMainMenu", "MainMenu"), ("toMainMenuWithAd", "MainMenu"), ("toVehicleSelection", "CharacterSelection") }) {
			Play(1);
			Do("GamePlayManager.LevelComplete", "GamePlayManager." + button);
			Assert.Equal(scene, Scene());
		}
	}

	[Fact]
	public void TimerCountsDownAndATruckHitCostsThreeSeconds() {
		var gpm = Play(4);
		// One second after the 4.5-second objective dialog, the timer reads 119. A zombie pushed
		// onto the garbage truck then takes about three seconds off.
		Do("wait 4.5", "wait 1");
		Assert.Equal("119", gpm.time.timerText.text);
		MoveTo("Zombie4-0", "GarbageTruck");
		Assert.InRange(gpm.time.timeLeft, 115.9f, 116);
	}

	[Theory]
	[InlineData(16, false)]
	[InlineData(14, true)]
	public void TimeRunningOutFailsOrCompletesTheLevel(int level, bool survived) {
		var gpm = Play(level);
		Do("wait 4.5");
		// Setting 0.5 seconds left and waiting 0.6 runs the timer out. Level 16 then fails and
		// level 14 is survived and completes.
		gpm.time.timeLeft = 0.5f;
		Do("wait 0.6");
		Assert.Equal("0", gpm.time.timerText.text);
		Do("wait 3");
		Assert.Equal((survived, !survived), (gpm.levelCompletePanel.activeSelf, gpm.levelFailPanel.activeSelf));
	}

	[Fact]
	public void MinutesPlayedAreLoggedOnQuit() {
		Play(1);
		// Playing 65 seconds and quitting logs a minutes-played event with value 1.0.
		Do("wait 65");
		Application.Quit();
		Assert.Contains("Analytics: event GamePlay MinutesPlayed:GreaterThanOne 1.0", Log);
	}
}
