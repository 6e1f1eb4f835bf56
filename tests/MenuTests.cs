using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void FirstLaunchUnlocksLevelOneAndRemoveAdsHidesItsButton() {
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
		Assert.True(Find<MainMenu>().removeAdsBtn.activeSelf);

		PlayerPrefs.SetInt(GameConstants.removeAds, 1);
		PlayerPrefs.Save();
		Host.Launch();

		Assert.False(Find<MainMenu>().removeAdsBtn.activeSelf);
	}
}
