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
}
