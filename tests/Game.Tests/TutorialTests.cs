using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameScene
{
	[Fact]
	public void FirstRunPutsItsPowerupAndFirstBlackAtTheTutorialSpawnPoint()
	{
		Load(tutorialPlayed: false);
		StartClassic();
		Assert.True(GameManager.tutorialModeOn());
		Main.GetComponent<ObstacleManager>().enabled = false;
		ClassicRunTests.Clear();
		TutorialManager tutorial = Main.GetComponent<TutorialManager>();
		Host.Tap();
		ClassicRunTests.Smash(5);
		for (int i = 0; i < 120 && !tutorial.powerupSpawned; i++) Host.Frame();
		GameObject star = PoolManager.pickupPool.ObjectList.Single(p => p.activeSelf);
		Assert.True(Vector2.Distance(TutorialManager.getNextSpawnPoint(), star.transform.position) < 0.2f);
		List<Obstacle> white = ClassicRunTests.Whites(1);
		for (int i = 0; i < 60 && star.activeSelf; i++) {
			star.transform.position = player.transform.position;
			Host.Frame();
		}
		for (int i = 0; i < 150 && player.isBlasting; i++) Host.Frame();
		Vector2 point = Vector2.zero;
		EventManager.Instance.AddListener<GameEventType.ScoreIncreasedEvent>(e => point = TutorialManager.getNextSpawnPoint());
		ClassicRunTests.Smash(white);
		Assert.True(tutorial.blackSpawned);
		GameObject black = PoolManager.obstaclePool.ObjectList.Single(o => o.activeSelf && o.GetComponent<Obstacle>().isSuperBlack);
		Assert.Equal((Vector3)point, black.transform.position);
	}

	[Fact]
	public void TutorialEndsAtGameOverSoTheNextRunIsClassic()
	{
		Load(tutorialPlayed: false);
		StartClassic();
		ClassicRunTests.Isolate();
		bool over = false;
		EventManager.Instance.AddListener<GameEventType.GameOverMenuBeginDispaly>(e => over = true);
		Host.Tap();
		for (int i = 0; i < 300 && !over; i++) Host.Frame();
		Assert.False(GameManager.tutorialModeOn());
		Host.Tap();
		Host.Frames(80);
		Assert.False(GameManager.inMainMenu());
		Assert.False(Main.GetComponent<TutorialManager>().powerupSpawned);
		Assert.Contains(PoolManager.pickupPool.ObjectList, p => p.activeSelf);
	}
}
