using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PowerupTests : GameScene
{
	readonly List<Pickup.EffectType> collected = new List<Pickup.EffectType>();

	// A pickup from the pool, set up as PickupManager does, kept on the ball until it is ready and touched.
	void Collect(Pickup.EffectType type)
	{
		EventManager.Instance.AddListener<GameEventType.PowerupCollectedEvent>(e => collected.Add(e.type));
		PoolManager.pickupPool.TryGetNextObject(Vector3.zero, Quaternion.identity, out GameObject go, false);
		go.GetComponent<Pickup>().setType(type, false, true);
		for (int i = 0; i < 60 && go.activeSelf; i++) {
			go.transform.position = player.transform.position;
			Host.Frame();
		}
		Assert.Equal(new[] { type }, collected);
		// no other powerup from here on (PickupManager's first comes after a second)
		Main.GetComponent<PickupManager>().enabled = false;
	}

	[Fact]
	public void PickupManagerSpawnsPowerupsInRunsOnly()
	{
		Load();
		Host.Frames(120);
		Assert.Equal(0, PoolManager.pickupPool.ActiveObjectCount());
		StartClassic();
		Host.Frames(70);
		Assert.True(PoolManager.pickupPool.ActiveObjectCount() > 0);
	}

	[Fact]
	public void MagnetPullsWhitesTowardTheBall()
	{
		Load();
		StartClassic();
		Collect(Pickup.EffectType.Magnet);
		Host.Frames(20);
		Assert.Contains(PoolManager.obstaclePool.ObjectList, o => o.activeSelf && o.GetComponent<Obstacle>().gravityEffected
			&& Vector2.Dot(o.GetComponent<Rigidbody2D>().velocity, player.transform.position - o.transform.position) > 0);
	}

	[Fact]
	public void MushroomSmashesBlacksShowsPatternThenFlashesAndEnds()
	{
		var invincible = new List<bool>();
		int smashed = 0;
		Load();
		StartClassic();
		MeshRenderer pattern = GameObject.Find("Pattern").GetComponent<MeshRenderer>();
		string runPattern = pattern.material.name;
		Collect(Pickup.EffectType.Mushroom);
		Assert.True(pattern.enabled);
		Assert.NotEqual(runPattern, pattern.material.name);
		EventManager.Instance.AddListener<GameEventType.InvincibilityChanged>(e => invincible.Add(e.isInvincible));
		EventManager.Instance.AddListener<GameEventType.HitObstacleEvent>(e => smashed += e.hitSuperBlack ? 1 : 0);
		// more than the shield's one black
		Spawn(true, player.transform.position, 0.2f);
		Spawn(true, player.transform.position, 0.2f);
		Host.Frames(20);
		Assert.True(smashed >= 2);
		Assert.True(player.isPlaying());
		Host.Frames(450);
		Assert.Equal(new[] { false }, invincible);
		Assert.False(player.mushroomActive);
		Assert.False(player.spikes.activeSelf);
	}

	[Fact]
	public void MegaJumpDuringLeapLeapsHigherThanNormal()
	{
		Load();
		StartClassic();
		Host.Tap();
		Collect(Pickup.EffectType.MegaJump);
		Assert.True(player.jumpVel > 0.45f);
	}

	[Fact]
	public void ThunderboltSpeedsBallThenWearsOff()
	{
		Load();
		StartClassic();
		Collect(Pickup.EffectType.Thunderbolt);
		float angle = player.playerAngleTotal;
		Host.Frame();
		Assert.Equal(1.75f, player.playerAngleTotal - angle, 3);
		Host.Frames(360);
		Assert.Equal(1f, player.thunderbolt);
	}

	[Fact]
	public void StarBlastSpinsBallFastThenSlowsDown()
	{
		Load();
		StartClassic();
		Collect(Pickup.EffectType.Star);
		Host.Frame();
		float vel = player.playerAngleVel;
		Assert.True(vel >= 30);
		for (int i = 0; i < 20; i++) {
			Host.Frame();
			Assert.True(player.playerAngleVel < vel);
			vel = player.playerAngleVel;
		}
		Host.Frames(60);
		Assert.False(player.isBlasting);
		Assert.True(player.playerAngleVel < 5);
	}

	[Fact]
	public void ExplosionSpikesSmashBlacksAround()
	{
		bool smashed = false;
		Load();
		StartClassic();
		Spawn(true, Vector3.zero, 1);
		Collect(Pickup.EffectType.Explosion);
		EventManager.Instance.AddListener<GameEventType.ScoreIncreasedEvent>(e => smashed |= e.blackExplosion);
		Host.Frames(12);
		Assert.True(smashed);
		Assert.Equal(-1, Player.framesSinceExplosion);
	}

	[Fact]
	public void BlackHoleSucksBlacksInForPointsThenTimeRuns()
	{
		Load();
		StartClassic();
		Collect(Pickup.EffectType.BlackHole);
		int score = player.getScore();
		EventManager.Instance.AddListener<GameEventType.ScoreIncreasedEvent>(e => score += e.points);
		Spawn(true, player.transform.position * 0.3f, 0.2f);
		Host.Frames(18);
		Assert.Equal(score + player.getScoreMultiplier(), player.getScore());
		Assert.Equal("+1", GameObject.Find("BlackHolePoints").GetComponent<TMPro.TextMeshProUGUI>().text);
		Host.Frames(40);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Player.blackHole);
	}
}
