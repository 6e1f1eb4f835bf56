/*
 * Checks the menu scenes from a fresh launch. Each test presses buttons through Host commands and
 * asserts the active scene, panels, PlayerPrefs keys and the ad, analytics and OpenURL lines in
 * the captured log. A test calls Host.Launch again to restart from the main menu on the same prefs
 * file, so values written with PlayerPrefs.Save are what the next launch sees. Purchases skip the
 * store: reflection calls onSuccess on the screen under test directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void FirstLaunchUnlocksLevelOneAndRemoveAdsHidesItsButton() {
		// A first launch stores level 1 as unlocked, and the remove-ads button stays shown until
		// removeAds is saved and the game is launched again.
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
		Assert.True(Find<MainMenu>().removeAdsBtn.activeSelf);

		PlayerPrefs.SetInt(GameConstants.removeAds, 1);
		PlayerPrefs.Save();
		Host.Launch();

		Assert.False(Find<MainMenu>().removeAdsBtn.activeSelf);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenesWithAnInterstitialUnlessAdsAreRemoved() {
		// Each button is named "to" plus its scene and is pressed from a fresh launch, giving five
		// interstitials. After ads are removed, the count stays at five.
		string[] scenes = { "LevelSelection", "ModeSelection", "CharacterSelection", "Selection", "VehicleSelection" };
		foreach (var scene in scenes) {
			Host.Launch();
			Do("MainMenu.to" + scene);
			Assert.Equal(scene, Scene());
		}
		Assert.Equal(5, Count("AdMob: interstitial played"));

		PlayerPrefs.SetInt(GameConstants.removeAds, 1);
		PlayerPrefs.Save();
		Host.Launch();
		Do("MainMenu.toLevelSelection");
		Assert.Equal(5, Count("AdMob: interstitial played"));
	}

	[Fact]
	public void StoreLinksOpenAndMarketingShowsItsIcons() {
		Do("MainMenu.RateUs", "MainMenu.Marketing", "MainMenu.MoreApps", "Marketing.marketingLink 1", "Marketing.marketingLink 2", "Marketing.marketingLink 3", "Marketing.marketingLink 4");

		var marketing = Find<Marketing>();
		var links = new[] { GameConstants.rateUsLink, GameConstants.marketingLink, GameConstants.moreAppsLink }
			.Concat(marketing.links.Select(id => "https://play.google.com/store/apps/details?id=" + id));
		// OpenURL lines must come in call order: rate, marketing and more apps, then one store
		// link per marketing id. Because the sequences are compared whole, marketing.links must
		// hold exactly the four ids opened.
		Assert.Equal(links.Select(l => "OpenURL: " + l), Log.Split('\n').Where(l => l.StartsWith("OpenURL")).Select(l => l.TrimEnd()));
		Assert.Contains("MarketingLink Default", Log);
		// Each marketing button's sprite must match its icon in the same order.
		Assert.Equal(marketing.icons, marketing.buttons.Select(b => b.GetComponent<Image>().sprite));
	}

	[Fact]
	public void EscapeOpensTheExitDialogWithAnAdAndYesQuits() {
		var menu = Find<MainMenu>();
		// Escape opens the exit panel with an interstitial. NoResumePlay closes it, and YesExit
		// must raise Application.quitting, watched by a handler that is removed afterwards.
		Do("key escape");
		Assert.True(menu.exitPanel.activeSelf);
		Assert.Contains("Chartboost: interstitial played", Log);

		Do("MainMenu.NoResumePlay");
		Assert.False(menu.exitPanel.activeSelf);

		bool quit = false;
		System.Action quitting = () => quit = true;
		Application.quitting += quitting;
		Do("key escape", "MainMenu.YesExit");
		Application.quitting -= quitting;
		Assert.True(quit);
	}

	/// <summary>
	/// One round trip to mode selection and back counts as one more main-menu visit.
	/// </summary>
	static void Visit() {
		Do("MainMenu.toModeSelection", "ModeSelection.toMainMenu", "wait 0.1");
	}

	[Fact]
	public void PrivacyPanelComesOnEveryThirdVisitUntilAccepted() {
		GameObject panel() => Find<PrivacyPolicy>().privacyPanel;
		// Counting the launch's own menu load, the second Visit is the third visit and shows the
		// panel. Declining stores no key, and the panel returns three visits later until accepting
		// stores 1.
		Visit();
		Assert.False(panel().activeSelf);
		Visit();
		Assert.True(panel().activeSelf);

		Do("PrivacyPolicy.visitWebsite", "PrivacyPolicy.declinePolicy");
		Assert.Contains("OpenURL: https://www.example.com/privacy-policy", Log);
		Assert.False(panel().activeSelf);
		Assert.False(PlayerPrefs.HasKey(GameConstants.privacy));
		Visit();
		Visit();
		Visit();
		Assert.True(panel().activeSelf);

		Do("PrivacyPolicy.acceptPolicy");
		Assert.False(panel().activeSelf);
		Visit();
		Visit();
		Visit();
		Assert.False(panel().activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.privacy));
	}

	[Theory]
	[InlineData("MainMenu")]
	[InlineData("LevelSelection")]
	public void PurchasesStoreWhatEachProductUnlocks(string screen) {
		// Each product: removeAds, the four cars, unlockedLevels.
		var products = new (string id, string stored)[] {
			("android.test.purchased", "1 1 60"), ("tas.zh.removeads", "1 0 1"), ("tas.zh.unlockselection", "0 1 1"),
			("tas.zh.unlocklevels", "0 0 60"), ("tas.zh.unlockall", "1 1 60"), ("tas.zh.other", "1 0 1") };
		// Each product starts from an emptied prefs file and a new launch. The expected string is
		// removeAds, the distinct car values joined by "|", and unlockedLevels. Distinct folds
		// four equal car values into one, so "1 0 1" means ads removed, every car 0 and level 1
		// unlocked.
		foreach (var (id, stored) in products) {
			File.WriteAllText(PlayerPrefs.path, "");
			Host.Launch();
			if (screen == "LevelSelection") {
				Do("MainMenu.toLevelSelection", "LevelSelection.selectLevel 20");
			}
			// The screen name is resolved to a type in the game assembly, and the product is
			// passed to its onSuccess.
			var target = Object.FindObjectOfType(typeof(MainMenu).Assembly.GetType(screen));
			target.GetType().GetMethod("onSuccess").Invoke(target, new object[] { new Sdkbox.Product { id = id, name = id } });

			PlayerPrefs.path = PlayerPrefs.path;
			var cars = new[] { GameConstants.car1, GameConstants.car2, GameConstants.car3, GameConstants.car4 }.Select(c => PlayerPrefs.GetInt(c)).Distinct();
			Assert.Equal(stored, PlayerPrefs.GetInt(GameConstants.removeAds) + " " + string.Join("|", cars) + " " + PlayerPrefs.GetInt(GameConstants.unlockedLevels));
			if (target is MainMenu menu) {
				Assert.Equal(id != "android.test.purchased" && id != "tas.zh.unlockall", menu.removeAdsBtn.activeSelf);
			}
			else if (target is LevelSelection levels && stored.EndsWith("60")) {
				Assert.False(levels.locks[19].activeSelf);
				Assert.False(levels.levelLockedPanel.activeSelf);
			}
		}
	}

	[Fact]
	public void ModesSetTheirStageAndTheLoadingSliderFillsBeforeGamePlay() {
		var modes = new (string button, string scene)[] { ("selectCareer", "StageSelection"), ("selectFree", "GamePlay"), ("selectCity", "LevelSelection"), ("selectCJungle", "LevelSelection") };
		foreach (var (button, scene) in modes) {
			Host.Launch();
			Do("MainMenu.toModeSelection", "ModeSelection." + button);
			Assert.Equal(scene, Scene());
		}
		// Whichever mode buttons set them, the loop leaves both the active stage and the active
		// mode at 2.
		Assert.Equal(2, GameConstants.activeStage);
		Assert.Equal(2, GameConstants.activeMode);

		Host.Launch();
		// Loading shows its panel with the slider partway (0.2 to 0.8) after 0.05 seconds. After
		// 0.1 more it is full, logs completion and enters GamePlay.
		Do("MainMenu.toModeSelection", "ModeSelection.startLoading", "wait 0.05");
		var mode = Find<ModeSelection>();
		Assert.True(mode.loading.activeSelf);
		Assert.InRange(mode.loadingSlider.value, 0.2f, 0.8f);
		Do("wait 0.1");
		Assert.Equal(1, mode.loadingSlider.value);
		Assert.Contains("progress: complete", Log);
		Assert.Equal("GamePlay", Scene());
	}

	[Fact]
	public void LevelSelectionFollowsProgressAndPlaysTheChosenLevel() {
		// With 3 levels unlocked, 17 of the 20 locks show, and the select button stays hidden
		// until a level is chosen. Choosing locked level 4 opens the locked panel and leaves
		// activeLevel at 1.
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 3);
		Do("MainMenu.toLevelSelection", "wait 0.1");
		var selection = Find<LevelSelection>();
		Assert.Equal(17, selection.locks.Count(l => l.activeSelf));
		Assert.False(selection.locks[2].activeSelf);
		Assert.False(selection.selectBtn.activeSelf);

		Do("LevelSelection.selectLevel 4");
		Assert.True(selection.levelLockedPanel.activeSelf);
		Assert.Equal(1, GameConstants.activeLevel);
		Do("LevelSelection.toggleLockPanel false", "LevelSelection.selectLevel 3");
		Assert.True(selection.selectBtn.activeSelf);
		Assert.Equal(3, GameConstants.activeLevel);

		GameObject[] pages = { selection.firstLevels, selection.secondLevels, selection.thirdLevels };
		// Next wraps from the third page to the first, and previous wraps from the first back to
		// the third; only the expected page is active.
		foreach (var (button, page) in new[] { ("nextLevels", 1), ("nextLevels", 2), ("nextLevels", 0), ("prevLevel", 2), ("prevLevel", 1) }) {
			Do("LevelSelection." + button);
			Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == page), pages.Select(p => p.activeSelf));
		}

		// Level 3 (index 2) plays. Returning to selection and playing again loads level 1 (index
		// 0), and escape from selection leads to vehicle selection.
		Do("LevelSelection.toGamePlay", "wait 0.1");
		Assert.True(Find<LevelManager>().levels[2].activeSelf);

		Do("GamePlayManager.gotoLevelSelection", "LevelSelection.toGamePlay", "wait 0.1");
		Assert.True(Find<LevelManager>().levels[0].activeSelf);

		Do("GamePlayManager.gotoLevelSelection", "key escape");
		Assert.Equal("VehicleSelection", Scene());
	}

	[Fact]
	public void ProgressStaysAfterTheGameIsStartedAgain() {
		// The unlock of level 2 saved by completing level 1 must survive a relaunch, leaving level
		// 3 locked.
		Play(1);
		Do("GamePlayManager.LevelComplete");
		Host.Launch();
		Do("MainMenu.toLevelSelection", "wait 0.1");
		Assert.False(Find<LevelSelection>().locks[1].activeSelf);
		Assert.True(Find<LevelSelection>().locks[2].activeSelf);
	}

	[Fact]
	public void RemovedAdsStopEveryInterstitial() {
		// With removeAds saved before launch, the exit dialog, game over, restart with ad and
		// completion must log no played ad and no Unity Ads line.
		PlayerPrefs.SetInt(GameConstants.removeAds, 1);
		PlayerPrefs.Save();
		Host.Launch();
		Do("key escape");
		Play(2).GameOver();
		Do("GamePlayManager.restartGameWithAd", "wait 0.1", "GamePlayManager.LevelComplete");
		Assert.DoesNotContain("played", Log);
		Assert.DoesNotContain("Unity Ads", Log);
	}
}
