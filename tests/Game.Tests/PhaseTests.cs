using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class PhaseTests : GameScene
{
	[Fact]
	public void EveryTwentyFiveSmashedStartsAPhaseWithItsTextAndTwoMoreBlacksAllowed()
	{
		Load();
		StartClassic();
		ClassicRunTests.Isolate();
		ObstacleManager om = Main.GetComponent<ObstacleManager>();
		int level = 0;
		EventManager.Instance.AddListener<GameEventType.NewLevelReached>(e => level = e.levelNumber);
		Host.Tap();
		ClassicRunTests.Smash(24);
		Assert.Equal(0, level);
		Assert.Equal(24, ObstacleManager.blackCirclesActive);
		ClassicRunTests.Smash(1);
		Assert.Equal(2, level);
		Assert.Equal(2, player.phase);
		Assert.Equal(LocalizationManager.Phase + " 2", GameObject.Find("PhaseText").GetComponent<TextMeshProUGUI>().text);
		ClassicRunTests.Smash(15);
		Assert.Equal(33, ObstacleManager.blackCirclesActive);
		// from phase 3, while fewer than 65 whites are out, a smashed white brings a white instead of a black
		ClassicRunTests.Clear();
		ClassicRunTests.Smash(10);
		Assert.Equal(3, om.currentLevel);
		Assert.Equal(9, ObstacleManager.blackCirclesActive);
		ClassicRunTests.Smash(5);
		Assert.Equal(9, ObstacleManager.blackCirclesActive);
	}

	[Fact]
	public void SpikeAlertThenTenSpikesOnlyOncePhaseTwoMeetsMultiplierTwo()
	{
		Load();
		StartClassic();
		ClassicRunTests.Isolate();
		ObstacleManager om = Main.GetComponent<ObstacleManager>();
		float alert = -1;
		EventManager.Instance.AddListener<GameEventType.SpawnSpikesAlert>(e => alert = e.timeUntilNextSpike);
		ClassicRunTests.OrbitTo(330);
		Host.Tap();
		Host.Frames(35);
		Assert.Equal(2, player.getScoreMultiplier());
		player.isBlasting = true;	// holds the ball up, as a Blast does
		om.enabled = true;
		Assert.Equal(0, SpikesAfter(12));
		Assert.Equal(-1f, alert);
		ClassicRunTests.Smash(25);
		Assert.Equal(2, om.currentLevel);
		Assert.Equal(10, SpikesAfter(14));
		Assert.InRange(alert, 0f, 1.5f);
	}

	// Fast-forwarded seconds with the field cleared each frame, until spikes come: how many came.
	static int SpikesAfter(float seconds)
	{
		int spikes = 0;
		Time.timeScale = 4;
		for (float end = Time.time + seconds; Time.time < end && spikes == 0; ) {
			ClassicRunTests.Clear();
			Host.Frame();
			spikes = PoolManager.obstaclePool.ObjectList.Count(o => o.activeSelf && o.GetComponent<Obstacle>().currentType == SpawnParam.ObstacleType.TRIANGLE);
		}
		Time.timeScale = 1;
		return spikes;
	}
}
