using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeathTests : GameScene
{
	static GameObject Helper { get { return GameObject.Find("UnityHelper"); } }

	internal static bool Called(string method) { return AndroidJavaObject.calls.Exists(c => c.Contains(method)); }

	internal static void Click(string button) { GameObject.Find(button).GetComponent<Button>().onClick.Invoke(); }

	static void UntilDead()
	{
		for (int i = 0; i < 200 && player.isPlaying(); i++) Host.Frame();
		Assert.False(player.isPlaying());
		Host.Frame();
	}

	// a leap that falls back at once
	static void Land()
	{
		Host.Tap();
		Host.Frame();
		player.jumpVel = -0.2f;
		UntilDead();
	}

	// a black obstacle from the pool, spawned on the ring ahead of the ball: grown when the ball gets there
	static void HitBlack()
	{
		float a = (player.playerAngle + 40) * Mathf.Deg2Rad;
		Vector3 at = new Vector3(Mathf.Sin(a), Mathf.Cos(a)) * player.playerDistance;
		Spawn(true, at, 1);
		UntilDead();
	}

	// a classic run of a player with 5 minutes played; a CD key that removed the ads makes the video available
	void Play(bool cdKey, int score)
	{
		EncryptedPlayerPrefs.SetInt("playtime", 300);
		Load();
		if (cdKey) Helper.SendMessage("Unity_ConvertCodeCallBack", "2|KillAd");
		StartClassic();
		player.increaseScore(score);
	}

	[Fact]
	public void DeathOffersOneVideoReviveThenGameOverSavesRecordAndTapPlaysAgain()
	{
		Play(true, 60);
		Helper.SendMessage("Unity_GetVideoADCallBack", "2");
		Land();
		Click("PlayVideoButton");
		Host.Frames(30);
		Assert.True(Called("Android_PlayVideoAD"));
		Helper.SendMessage("Unity_PlayVideoADEndCallBack", "2");
		Host.Frames(5);
		Assert.True(player.isPlaying());
		HitBlack();
		Assert.Null(GameObject.Find("OptInMenu"));
		Assert.Equal(player.getScore(), EncryptedPlayerPrefs.GetInt("score", 0));
		// a finger still on the screen is no tap
		Host.Hold(true);
		Host.Frames(3);
		Host.Hold(false);
		Assert.False(player.isPlaying());
		Host.Tap();
		Host.Frames(3);
		Assert.True(player.isPlaying());
		Assert.Equal(0, player.getScore());
	}

	[Fact]
	public void FailedVideoOfBoughtGameEndsRunAtGameOver()
	{
		Play(true, 60);
		Helper.SendMessage("Unity_GetVideoADCallBack", "2");
		Land();
		Click("PlayVideoButton");
		Host.Frames(30);
		Helper.SendMessage("Unity_PlayVideoADEndCallBack", "1");
		Host.Frames(2);
		Assert.Null(GameObject.Find("OptInMenu"));
		Assert.Equal(60, EncryptedPlayerPrefs.GetInt("score", 0));
		Host.Tap();
		Host.Frames(3);
		Assert.True(player.isPlaying());
	}

	[Fact]
	public void ObstaclesExplodedAfterDeathScoreNothing()
	{
		Play(false, 31);
		Land();
		Spawn(true, Vector3.zero, 1).Explode();
		Host.Frames(2);
		Assert.Equal(31, player.getScore());
		Assert.Equal(31, EncryptedPlayerPrefs.GetInt("score", 0));
	}

	[Theory]
	[InlineData(false, false, 60, false)]
	[InlineData(true, false, 40, false)]
	[InlineData(false, true, 0, true)]
	public void ReviveOfferNeedsBoughtGameAndScoreOverBaselineOrTestSwitch(bool cdKey, bool testSwitch, int score, bool offered)
	{
		AdManager.TEST_OPT_IN_VIDEO_ADS = testSwitch;
		Play(cdKey, score);
		Land();
		Assert.Equal(offered, GameObject.Find("OptInMenu") != null);
	}

	[Theory]
	[InlineData("2|coin_pack_2", true)]
	[InlineData("2|coin_pack_3", true)]
	[InlineData("1|coin_pack_2", false)]
	public void RevivePurchaseRevivesOnlyWhenGrantedElseNoThanksEndsRun(string reply, bool revived)
	{
		Play(true, 60);
		Land();
		Click("ReviveOneButton");
		Assert.True(Called("Android_Billing(coin_pack_2)"));
		Helper.SendMessage("Unity_BillingCallBack", reply);
		Host.Frame();
		Assert.Equal(revived, player.isPlaying());
		Assert.Equal(reply == "2|coin_pack_3", Purchaser.hasReviveAll());
		if (revived) return;
		Click("NoThanksButton");
		Host.Frames(2);
		Assert.Equal(60, EncryptedPlayerPrefs.GetInt("score", 0));
	}

	[Fact]
	public void ReviveAfterBlackDeathResumesRun()
	{
		Play(true, 60);
		HitBlack();
		Helper.SendMessage("Unity_BillingCallBack", "2|coin_pack_2");
		Host.Frames(10);
		Assert.True(player.isPlaying());
	}

	[Theory]
	[InlineData(29, false)]
	[InlineData(30, true)]
	public void InterstitialOnlyOnDeathAtThirtyPoints(int score, bool shown)
	{
		Play(false, score);
		Land();
		Assert.Equal(shown, Called("Android_PopAD"));
	}

	[Fact]
	public void BannersShowOnlyOnBeatingEarlierRecordsWhichGameOverSaves()
	{
		EncryptedPlayerPrefs.SetInt("score", 5);
		EncryptedPlayerPrefs.SetInt("farthest", 2);
		Play(false, 5);
		Assert.Null(GameObject.Find("NewHighScore"));
		player.increaseScore(1);
		Assert.NotNull(GameObject.Find("NewHighScore"));
		Host.Tap();
		for (int i = 0; i < 30 && player.jumpModifier < 3.5f; i++) Host.Frame();
		Assert.NotNull(GameObject.Find("FarthestLeap"));
		player.jumpVel = -0.5f;
		UntilDead();
		Assert.Equal(player.getScore(), EncryptedPlayerPrefs.GetInt("score", 0));
		Assert.True(EncryptedPlayerPrefs.GetInt("farthest", 0) >= 3);
	}
}
