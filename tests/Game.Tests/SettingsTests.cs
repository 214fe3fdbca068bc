using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DeathTests;

public class SettingsTests : GameScene
{
	[Fact]
	public void SettingsTogglesAudioAndButtonsReachPluginAndLinks()
	{
		Load();
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Click("SettingsButton");
		Assert.Equal(LocalizationManager.Version + " " + Application.version, GameObject.Find("VersionText").GetComponent<TMPro.TextMeshProUGUI>().text);
		Assert.Same(SpriteManager.Instance.SoundIconOn, GameObject.Find("SoundIcon").GetComponent<Image>().sprite);
		Click("SoundIcon");
		Click("MusicIcon");
		Assert.False(PlayerPrefsExt.GetBool("sound", true));
		Assert.False(PlayerPrefsExt.GetBool("music", true));
		Assert.Same(SpriteManager.Instance.MusicIconOff, GameObject.Find("MusicIcon").GetComponent<Image>().sprite);
		Assert.Contains("[audio] stop musicClip", log.ToString());
		Click("MusicIcon");
		Assert.True(PlayerPrefsExt.GetBool("music", false));
		Assert.EndsWith("[audio] play musicClip (loop)", log.ToString().TrimEnd());
		foreach (string b in new[] { "RestoreButton", "NoAdsButton", "CDKeyButton", "Login", "LoginOut", "RateButton", "FacebookButton", "TwitterButton", "WebsiteButton" })
			Click(b);
		GameObject.Find("InputField").GetComponent<InputField>().text = "KEY1";
		Click("ConvertContinueButton");
		foreach (string call in new[] { "Restore()", "Billing(coin_pack_1)", "Login()", "LoginOut()", "ConvertCode(KEY1)" })
			Assert.Contains("com.alvara.helper.U3dPlugin.Android_" + call, AndroidJavaObject.calls);
		Assert.Equal(5, log.ToString().Split("[app] open url ").Length);
		Click("ExitButton");
	}

	[Fact]
	public void ExitAndBackKeyCloseSettingsThenTapStartsRun()
	{
		Load();
		Click("SettingsButton");
		Click("ExitButton");
		Host.Frames(60);
		Assert.Null(GameObject.Find("SettingsMenu"));
		Click("SettingsButton");
		Host.Frames(60);
		StartClassic();
		Assert.True(GameManager.inMainMenu());
		Host.Press(KeyCode.Escape);
		Host.Frames(60);
		Assert.Null(GameObject.Find("SettingsMenu"));
		StartClassic();
		Assert.True(player.isPlaying());
	}
}
