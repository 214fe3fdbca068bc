using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static DeathTests;

public class AudioTests : GameScene
{
	readonly StringWriter log = new StringWriter();

	string Played()
	{
		string played = string.Join(",", log.ToString().Split('\n').Where(l => l.StartsWith("[audio] play ")).Select(l => l.Split(' ')[2]));
		log.GetStringBuilder().Clear();
		return played;
	}

	string Events()
	{
		Host.Frames(10);
		EventManager em = EventManager.Instance;
		em.TriggerEvent(new GameEventType.EarnedExtraLife());
		em.TriggerEvent(new GameEventType.CompletedLoopEvent());
		em.TriggerEvent(new GameEventType.SmallBlastEvent());
		em.TriggerEvent(new GameEventType.ShieldStatusChanged(false));
		em.TriggerEvent(new GameEventType.AddedComboEvent(2, Vector3.one, 1));
		foreach (Pickup.EffectType t in new[] { Pickup.EffectType.Explosion, Pickup.EffectType.Star, Pickup.EffectType.Mushroom,
			Pickup.EffectType.Gravity, Pickup.EffectType.MegaJump, Pickup.EffectType.Thunderbolt, Pickup.EffectType.BlackHole })
			em.TriggerEvent(new GameEventType.PowerupCollectedEvent(t));
		em.TriggerEvent(new GameEventType.NewHighScoreReachedEvent());
		em.TriggerEvent(new GameEventType.PlayerDiedEvent(true, false, false));
		return Played();
	}

	[Fact]
	public void MusicLoopsEventsSoundOnlyWhenSoundOnAndMuteIsSaved()
	{
		Console.SetOut(log);
		Load();
		Assert.Contains("[audio] play musicClip (loop)", log.ToString());
		Assert.Equal("musicClip", Played());
		Assert.Equal("reviveSound,multiplier,smallBlast,shieldDeactivated,jumpSound,explosionPowerupSound,starSound,mushroomSound,"
			+ "gravityEffect,megaJump,thunderbolt,blackHole,newHighScore,landedSound,diedSound", Events());
		foreach (string b in new[] { "SettingsButton", "SoundIcon", "MusicIcon", "ExitButton" })
			Click(b);
		Assert.Equal("", Events());
		Assert.Empty(Host.exceptions);
		Host.Reset(saves);
		Load();
		Assert.Equal("", Events());
	}
}
