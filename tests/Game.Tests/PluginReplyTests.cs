using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DeathTests;

public class PluginReplyTests : GameScene
{
	static void Reply(string name, string payload) { GameObject.Find("UnityHelper").SendMessage(name, payload); }

	void DieWithReviveOffer()
	{
		AdManager.TEST_OPT_IN_VIDEO_ADS = true;
		player.setPlayerDead(true);
		Host.Frames(2);
	}

	[Fact]
	public void BillingPricesShowOnReviveOffer()
	{
		Load();
		Reply("Unity_BillingPriceCallBack", "$0.99|$1.99|$4.99");
		StartClassic();
		DieWithReviveOffer();
		Assert.Equal("$1.99 " + LocalizationManager.ContinueRevive, GameObject.Find("ContinueRevive").GetComponent<Text>().text);
		Assert.Equal("$4.99 " + LocalizationManager.ContinueAllRevive, GameObject.Find("ContinueAllRevive").GetComponent<Text>().text);
	}

	[Fact]
	public void OnlySuccessfulRemoveAdsReplyGrantsAndStopsAds()
	{
		Load();
		Click("SettingsButton");
		Click("NoAdsButton");
		Host.Frames(2);
		Reply("Unity_BillingCallBack", "1|coin_pack_1");
		Assert.False(Purchaser.hasRemoveAD());
		Reply("Unity_BillingCallBack", "2|coin_pack_1");
		Assert.True(Purchaser.hasRemoveAD());
		Click("ExitButton");
		StartClassic();
		AndroidJavaObject.calls.Clear();
		for (int i = 0; i < 2; i++) {
			Click("PauseButton");
			Click("ContinueButton");
			Host.Frames(30);
		}
		player.increaseScore(30);
		player.setPlayerDead(true);
		Assert.False(Called("PopAD") || Called("_BannerAD()"));
	}

	[Fact]
	public void RestoreAndCdKeyRepliesGrantOnlyOnSuccess()
	{
		Load();
		Reply("Unity_RestoreCallBack", "1|coin_pack_1");
		Reply("Unity_ConvertCodeCallBack", "1|KillAd");
		Reply("Unity_ConvertCodeCallBack", "2|Other");
		Assert.False(Purchaser.hasRemoveAD() || Purchaser.hasBoughtGame());
		Reply("Unity_RestoreCallBack", "2|coin_pack_1");
		Assert.True(Purchaser.hasRemoveAD());
		Purchaser.SetHasRemoveAD(false);
		EncryptedPlayerPrefs.SetInt("AchievementID", 0);
		Reply("Unity_ConvertCodeCallBack", "2|Fuhuo");
		Assert.True(Purchaser.hasReviveAll());
		Assert.False(Purchaser.hasRemoveAD());
		Reply("Unity_ConvertCodeCallBack", "2|KillAd");
		Assert.True(Purchaser.hasRemoveAD() && Purchaser.hasBoughtGame());
	}

	[Fact]
	public void VideoNotReadyHidesVideoButtonAndFailedVideoEndsRun()
	{
		Load();
		Reply("Unity_GetVideoADCallBack", "1");
		StartClassic();
		DieWithReviveOffer();
		Assert.Null(GameObject.Find("PlayVideoButton"));
		int gameOvers = 0;
		EventManager.Instance.AddListener<GameEventType.GameOverMenuBeginDispaly>(e => gameOvers++);
		Reply("Unity_PlayVideoADEndCallBack", "1");
		Host.Frames(5);
		Assert.Null(GameObject.Find("OptInMenu"));
		Assert.Equal(1, gameOvers);
	}

	[Fact]
	public void SmallRepliesBranchOnTheirValue()
	{
		Load();
		Reply("Unity_GetLanguageTypeCallBack", "cn");
		Assert.Equal("复活一次", LocalizationManager.ContinueRevive);
		Reply("Unity_GetLanguageTypeCallBack", "English");
		Reply("Unity_NoticeStateCallBack", "1");
		Assert.Equal(1, UnityHelper.IsAnnouncementButtonSwitch);
		Reply("Unity_NoticeStateCallBack", "0");
		Assert.Equal(0, UnityHelper.IsAnnouncementButtonSwitch);
		UnityHelper.Switch = false;
		Reply("Unity_PhoneStateCallBack", "CALL");
		Assert.Equal("", UnityHelper.m_PhoneStatic);
		UnityHelper.Switch = true;
		Reply("Unity_PhoneStateCallBack", "CALL");
		Assert.Equal("CALL", UnityHelper.m_PhoneStatic);
		UnityHelper.Switch = false;
		Reply("Unity_SetDebugCallBack", "False");
		Assert.False(AlvaraLogger.bDebug);
		Reply("Unity_SetDebugCallBack", "True");
		Application.quitRequested = false;
		Reply("Unity_ExitAppCallBack", "0");
		Assert.False(Application.quitRequested);
		Reply("Unity_ExitAppCallBack", "1");
		Assert.True(Application.quitRequested);
		StartClassic();
		Reply("Unity_LoadScene", "");
		Assert.True(GameManager.inMainMenu());
	}

	[Fact]
	public void MalformedRepliesThrowAndGrantNothing()
	{
		Load();
		foreach (string name in new[] { "Unity_BillingCallBack", "Unity_RestoreCallBack", "Unity_ConvertCodeCallBack", "Unity_LoginCallBack", "Unity_ShareCircleCallBack" })
			Reply(name, "2");
		Reply("Unity_SetDebugCallBack", "yes");
		Assert.Equal(5, Host.exceptions.FindAll(e => e is IndexOutOfRangeException).Count);
		Assert.IsType<FormatException>(Host.exceptions[5]);
		Host.exceptions.Clear();
		Assert.False(Purchaser.hasRemoveAD() || Purchaser.hasReviveAll());
		Reply("Unity_BillingPriceCallBack", "");
		Assert.Equal("", UnityHelper.Instance.GetDicPurchasePrice["coin_pack_1"]);
		Assert.False(UnityHelper.Instance.GetDicPurchasePrice.ContainsKey("coin_pack_2"));
	}
}
