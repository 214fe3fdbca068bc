using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static DeathTests;

public class AnalyticsTests : GameScene
{
	// a new launch of the app: AnalyticsManager reads its statistics again
	void LoadNewSession()
	{
		typeof(AnalyticsManager).GetField("mInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Load();
	}

	static void Die(string button)
	{
		AdManager.TEST_OPT_IN_VIDEO_ADS = true;
		player.setPlayerDead(true);
		Host.Frames(2);
		Click(button);
	}

	[Fact]
	public void SessionsRunsAndOptOutsCountedAfterGameOver()
	{
		LoadNewSession();
		Assert.Equal(1, PlayerPrefs.GetInt("A:num_sessions_all_time"));
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		StartClassic();
		Assert.Contains("[analytics] New Run Start {[run] game mode = Classic", log.ToString());
		player.increaseScore(40 - player.getScore());
		Die("NoThanksButton");
		Host.Frames(2);
		Assert.Equal(1, PlayerPrefs.GetInt("A:opt_out_all_time"));
		Assert.Equal(1, PlayerPrefs.GetInt("A:num_runs_all_time"));
		Assert.Equal(40, PlayerPrefs.GetInt("A:last_score_made"));
		Assert.Equal(0, PlayerPrefs.GetInt("A:num_runs_since_high_score", -1));
		Assert.Contains("[analytics] Game Over {[run] score = 50; [run] multiplier = 1; [run] phase = 1; [run] score/high-score % = 100", log.ToString());
		Assert.Contains("[run] opted in? = No (Opted Out)", log.ToString());
		LoadNewSession();
		Assert.Equal(2, PlayerPrefs.GetInt("A:num_sessions_all_time"));
		Assert.Equal(1, AnalyticsManager.NumRunsAllTime);
	}

	[Fact]
	public void OptInAndCancelledVideoCounted()
	{
		AdManager.isMediaPrepared = true;
		LoadNewSession();
		StartClassic();
		Die("PlayVideoButton");
		GameObject.Find("UnityHelper").SendMessage("Unity_PlayVideoADEndCallBack", "1");
		Host.Frames(2);
		Assert.Equal(1, PlayerPrefs.GetInt("A:opt_in_all_time"));
		Assert.Equal(1, PlayerPrefs.GetInt("A:incomplete_videos_all_time"));
		Assert.Equal(1, PlayerPrefs.GetInt("A:user_cancelled_video_all_time"));
		Assert.Equal(0, PlayerPrefs.GetInt("A:sdk_error_videos"));
		Assert.Equal(1, PlayerPrefs.GetInt("A:num_runs_all_time"));
		AdManager.isMediaPrepared = false;
	}
}
