using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static DeathTests;

public class DailyTests : GameScene
{
	// the obstacles out: type, colour and place of each
	static string Layout()
	{
		return string.Join(";", PoolManager.obstaclePool.ObjectList.Where(o => o.activeSelf)
			.Select(o => o.GetComponent<Obstacle>().currentType + " " + o.GetComponent<Obstacle>().isSuperBlack + o.transform.position));
	}

	// quits the run from the pause menu and presses the daily button again
	static string Replay()
	{
		Click("PauseButton");
		Click("QuitButton");
		Host.Frames(2);
		Click("DailyButton");
		Host.Frames(2);
		return Layout();
	}

	static bool[] Stars()
	{
		return new[] { "Star1", "Star2", "Star3" }.Select(s => GameObject.Find(s).GetComponent<SpriteRenderer>().sprite == SpriteManager.Instance.filledStar).ToArray();
	}

	[Fact]
	public void DailyButtonStartsTodaysLevelTheSameOnEveryStart()
	{
		Load();
		// pressed as a finger does: the press is the button's, not a tap that starts a classic run
		Host.Click(GameObject.Find("DailyButton"));
		Host.Frames(3);
		DateTime d = DateTime.UtcNow;
		Assert.True(GameManager.playingDaily && player.isPlaying());
		BackgroundColorManager colors = Main.GetComponent<BackgroundColorManager>();
		Assert.True(colors.pRNGColorIndex >= 0);
		Assert.Equal(colors.TournamentBackgroundColors[colors.pRNGColorIndex], GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor);
		Assert.Equal(int.Parse("" + d.Day + d.Year + d.Month), DailyChallengeLevel.getCurrentSeed());
		Assert.Equal(d.Month + "." + d.Day + "." + d.Year, GameObject.Find("TournamentID").GetComponent<TextMeshProUGUI>().text);
		string level = Layout();
		Assert.NotEmpty(level);
		Assert.Equal(level, Replay());
	}

	[Fact]
	public void StarsShowTheDaysMedalAfterARunEarnsIt()
	{
		Load();
		Click("DailyButton");
		Host.Frames(2);
		Assert.Equal(new[] { false, false, false }, Stars());
		player.playerAngleTotal = 720; // two loops round the ring: 100 points, silver
		Host.Frame();
		player.setPlayerDead(true);
		Host.Frames(2);
		Host.Tap();
		for (int i = 0; i < 5 && !player.isPlaying(); i++) Host.Frame();
		Assert.True(GameManager.playingDaily);
		Assert.Equal(new[] { true, true, false }, Stars());
	}
}
