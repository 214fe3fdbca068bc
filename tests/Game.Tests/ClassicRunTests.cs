using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ClassicRunTests : GameScene
{
	[Fact]
	public void TapInMainMenuStartsRunThatScoresSmashedWhites()
	{
		Load();
		Assert.True(GameManager.inMainMenu());
		StartClassic();
		Assert.False(GameManager.inMainMenu());
		Assert.Equal(16, ObstacleManager.whiteCirclesActive + ObstacleManager.blackCirclesActive);
		int scored = 0;
		EventManager.Instance.AddListener<GameEventType.ScoreIncreasedEvent>(e => scored += e.points);
		for (int i = 0; i < 600 && player.isPlaying(); i++) {
			if (i % 4 == 0) Host.Tap();
			Host.Frame();
		}
		Assert.True(scored > 0);
		Assert.Equal(scored, player.getScore());
	}

	[Fact]
	public void SmashedWhiteScoresAndLiftsTheLeapButLandingKills()
	{
		Load();
		StartClassic();
		Isolate();
		Host.Tap();
		List<Obstacle> whites = Whites(1);
		float vel = player.jumpVel;
		Smash(whites);
		Assert.Equal(1, player.getNumObstaclesDestroyed());
		Assert.Equal(1, player.getScore());
		Assert.True(player.jumpVel > vel);
		Clear();
		for (int i = 0; i < 400 && player.isPlaying(); i++) Host.Frame();
		Assert.False(player.isPlaying());
		Assert.Equal(0f, player.jumpModifier);
	}

	[Fact]
	public void PassingTheTopInALeapRaisesMultiplierFlashesLineAndMultipliesPoints()
	{
		Load();
		StartClassic();
		Isolate();
		int loops = 0;
		EventManager.Instance.AddListener<GameEventType.CompletedLoopEvent>(e => loops++);
		OrbitTo(690);
		Assert.Equal(0, loops);
		Assert.Equal(1, player.getScoreMultiplier());
		Host.Tap();
		for (int i = 0; i < 100 && loops == 0; i++) Host.Frame();
		Assert.Equal(2, player.getScoreMultiplier());
		MultiplierLine line = GameObject.Find("MultiplierLine").GetComponent<MultiplierLine>();
		Assert.True(line.line.enabled);
		Assert.Same(line.solidLine, line.line.sharedMaterial);
		Smash(Whites(1));
		Assert.Equal(2, player.getScore());
	}

	// No more obstacles or powerups spawn by themselves; the field is cleared.
	internal static void Isolate()
	{
		Main.GetComponent<ObstacleManager>().enabled = false;
		Main.GetComponent<PickupManager>().enabled = false;
		Clear();
	}

	// Fast-forwards the ball round the ring.
	internal static void OrbitTo(float angle)
	{
		Time.timeScale = 4;
		for (int i = 0; i < 300 && player.playerAngleTotal < angle; i++) Host.Frame();
		Time.timeScale = 1;
	}

	internal static void Clear()
	{
		ObstacleManager om = Main.GetComponent<ObstacleManager>();
		foreach (GameObject o in PoolManager.obstaclePool.ObjectList) if (o.activeSelf) om.SetObstacleInactive(o);
	}

	// Whites from the pool, spawned by the game's own call far from the ball, and grown.
	internal static List<Obstacle> Whites(int n)
	{
		List<Obstacle> whites = new List<Obstacle>();
		for (int i = 0; i < n; i++) whites.Add(Spawn(false, new Vector3(0, -40, 0), 1));
		for (int i = 0; i < 70 && whites.Exists(o => o.isGrowing); i++) Host.Frame();
		return whites;
	}

	// Puts the whites on the ball until it has touched them all.
	internal static void Smash(List<Obstacle> whites)
	{
		int target = player.getNumObstaclesDestroyed() + whites.Count;
		for (int i = 0; i < 5 && player.getNumObstaclesDestroyed() < target; i++) {
			foreach (Obstacle o in whites) if (!o.isSuperBlack) o.transform.position = player.transform.position;
			Host.Frame();
		}
	}

	internal static void Smash(int n) { Smash(Whites(n)); }
}
