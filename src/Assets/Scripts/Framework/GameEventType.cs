using UnityEngine;

// The game's events, sent through EventManager.
public class GameEventType
{
	public class GameEvent
	{
	}

	// Player and run

	public class GameStartedEvent : GameEvent
	{
	}

	public class TappedToStart : GameEvent
	{
	}

	public class PlayerDiedEvent : GameEvent
	{
		public bool possibleRevival;
		public bool choseSkull;
		public bool showAd;

		public PlayerDiedEvent(bool possibleRevival, bool choseSkull, bool showAd)
		{
			this.possibleRevival = possibleRevival;
			this.choseSkull = choseSkull;
			this.showAd = showAd;
		}
	}

	public class EarnedExtraLife : GameEvent
	{
	}

	public class JumpStarted : GameEvent
	{
		public bool comboIncreased;
		public bool jumpStartedFromObstacle;

		public JumpStarted(bool comboIncreased, bool jumpStartedFromObstacle)
		{
			this.comboIncreased = comboIncreased;
			this.jumpStartedFromObstacle = jumpStartedFromObstacle;
		}
	}

	public class AddedComboEvent : GameEvent
	{
		public int comboMultiplier;
		public Vector3 pos;
		public int jumpCombo;

		public AddedComboEvent(int comboMultiplier, Vector3 pos, int jumpCombo)
		{
			this.comboMultiplier = comboMultiplier;
			this.pos = pos;
			this.jumpCombo = jumpCombo;
		}
	}

	public class FinishedComboEvent : GameEvent
	{
	}

	public class CompletedLoopEvent : GameEvent
	{
	}

	public class HitObstacleEvent : GameEvent
	{
		public bool hitSuperBlack;
		public bool isSpecial;

		public HitObstacleEvent(bool hitSuperBlack, bool isSpecial)
		{
			this.hitSuperBlack = hitSuperBlack;
			this.isSpecial = isSpecial;
		}
	}

	public class ScoreIncreasedEvent : GameEvent
	{
		public float angle;
		public float obstacleDist;
		public int points;
		public bool blackExplosion;
		public float explosionDistanceFromPlayer;
		public Vector3 pos;
		public bool extraPoints;

		public ScoreIncreasedEvent(float angle, float obstacleDist, int points, bool blackExplosion, float explosionDistanceFromPlayer, Vector3 pos, bool extraPoints)
		{
			this.angle = angle;
			this.obstacleDist = obstacleDist;
			this.points = points;
			this.blackExplosion = blackExplosion;
			this.explosionDistanceFromPlayer = explosionDistanceFromPlayer;
			this.pos = pos;
			this.extraPoints = extraPoints;
		}
	}

	public class ObstacleExploded : GameEvent
	{
		public GameObject obstacle;

		public ObstacleExploded(GameObject obstacle)
		{
			this.obstacle = obstacle;
		}
	}

	public class NewLevelReached : GameEvent
	{
		public int levelNumber;

		public NewLevelReached(int levelNumber)
		{
			this.levelNumber = levelNumber;
		}
	}

	public class SpawnSpikesAlert : GameEvent
	{
		public float timeUntilNextSpike;

		public SpawnSpikesAlert(float timeUntilNextSpike)
		{
			this.timeUntilNextSpike = timeUntilNextSpike;
		}
	}

	public class NewHighScoreReachedEvent : GameEvent
	{
	}

	public class BeatFarthestDistance : GameEvent
	{
	}

	public class NewAchievementEarned : GameEvent
	{
	}

	public class CollectedCoin : GameEvent
	{
	}

	// Powerups

	public class PowerupCollectedEvent : GameEvent
	{
		public Pickup.EffectType type;
		// every powerup gives an extra leap when picked up
		public bool jumpOnPickup;

		public PowerupCollectedEvent(Pickup.EffectType type)
		{
			this.type = type;
			jumpOnPickup = type != Pickup.EffectType.None;
		}
	}

	public class ShieldStatusChanged : GameEvent
	{
		public bool shieldActivated;

		public ShieldStatusChanged(bool shieldActivated)
		{
			this.shieldActivated = shieldActivated;
		}
	}

	public class InvincibilityChanged : GameEvent
	{
		public bool isInvincible;

		public InvincibilityChanged(bool isInvincible)
		{
			this.isInvincible = isInvincible;
		}
	}

	public class SmallBlastEvent : GameEvent
	{
	}

	// Menus and input

	public class BackButtonPressed : GameEvent
	{
	}

	public class BackExitGameButtonPressed : GameEvent
	{
	}

	public class AppLostFocus : GameEvent
	{
	}

	public class QuitGame : GameEvent
	{
	}

	public class GameOverMenuBeginDispaly : GameEvent
	{
	}

	public class SettingsMenuClosed : GameEvent
	{
	}

	public class AudioButtonClicked : GameEvent
	{
		public bool soundEnabled;
		public bool musicEnabled;

		public AudioButtonClicked(bool soundEnabled, bool musicEnabled)
		{
			this.soundEnabled = soundEnabled;
			this.musicEnabled = musicEnabled;
		}
	}

	public class ConvertCode : GameEvent
	{
	}

	public class MoreGamesTapped : GameEvent
	{
	}

	public class LeaderboardsOrAchievementsTapped : GameEvent
	{
		public string button;

		public LeaderboardsOrAchievementsTapped(string button)
		{
			this.button = button;
		}
	}

	public class PlayerTriggeredSignInAttempt : GameEvent
	{
		public bool signInFinishedProcessing;

		public PlayerTriggeredSignInAttempt(bool signInFinishedProcessing)
		{
			this.signInFinishedProcessing = signInFinishedProcessing;
		}
	}

	public class ReviewDialogTriggeredAttempt : GameEvent
	{
		public bool wasFirstTime;

		public ReviewDialogTriggeredAttempt(bool wasFirstTime)
		{
			this.wasFirstTime = wasFirstTime;
		}
	}

	public class RateGameChoiceMade : GameEvent
	{
		public string choice;

		public RateGameChoiceMade(string choice)
		{
			this.choice = choice;
		}
	}

	// Ads and purchases

	public class OptedIn : GameEvent
	{
	}

	public class OptedOut : GameEvent
	{
	}

	public class HideOpinMenu : GameEvent
	{
	}

	public class AdShown : GameEvent
	{
		public bool isRewardVideo;

		public AdShown(bool isRewardVideo)
		{
			this.isRewardVideo = isRewardVideo;
		}
	}

	public class VideoSuccess : GameEvent
	{
	}

	public class VideoFailure : GameEvent
	{
		public bool SDKFailure;

		public VideoFailure(bool SDKFailure)
		{
			this.SDKFailure = SDKFailure;
		}
	}

	public class PurchaseFailure : GameEvent
	{
		public bool SDKFailure;

		public PurchaseFailure(bool SDKFailure)
		{
			this.SDKFailure = SDKFailure;
		}
	}

	public class RemoveAdsTapped : GameEvent
	{
	}

	public class PurchaseSuccessful : GameEvent
	{
	}
}
