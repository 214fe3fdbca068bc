using UnityEngine;
using Xunit;
using static DeathTests;

public class PauseTests : GameScene
{
	[Fact]
	public void PauseButtonStopsTimeContinueResumesQuitReturnsToFreshMenu()
	{
		Load();
		StartClassic();
		// pressed as a finger does: no leap on the way
		Host.Click(GameObject.Find("PauseButton"));
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, player.jumpVel);
		float angle = player.playerAngle;
		Host.Frames(5);
		Assert.Equal(angle, player.playerAngle);
		Click("ContinueButton");
		Host.Frames(5);
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(angle, player.playerAngle);
		Click("PauseButton");
		GameObject main = Main;
		Click("QuitButton");
		Host.Frames(2);
		Assert.NotSame(main, Main);
		Assert.True(GameManager.inMainMenu());
		Assert.False(player.isPlaying());
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapeTogglesPauseAndLostFocusPausesOnlyDuringARun()
	{
		Load();
		Host.ApplicationFocus(false);
		Assert.Equal(1, Time.timeScale);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		StartClassic();
		Host.ApplicationFocus(false);
		Assert.Equal(0, Time.timeScale);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void BackKeyClosesOnlyTheTopMenu()
	{
		Load();
		StartClassic();
		Click("PauseButton");
		Click("PauseSettingsButton");
		Host.Frames(20);
		Host.Press(KeyCode.Escape);
		Host.Frames(20);
		Assert.Null(GameObject.Find("SettingsMenu"));
		Assert.NotNull(GameObject.Find("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapeDoesNotPauseTheTutorial()
	{
		Load(false);
		StartClassic();
		Assert.True(GameManager.tutorialModeOn() && player.isPlaying());
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PauseShowsInterstitialUnlessAdsRemoved(bool removed)
	{
		Load();
		if (removed) GameObject.Find("UnityHelper").SendMessage("Unity_BillingCallBack", "2|coin_pack_1");
		StartClassic();
		Click("PauseButton");
		Assert.Equal(!removed, Called("Android_PopAD"));
	}
}
