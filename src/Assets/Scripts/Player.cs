using System;
using UnityEngine;

// The ball: it orbits the ring, leaps off it at a tap (JumpPickup carries the leap), smashes white
// obstacles, dies on black ones and on landing, keeps the run's score and the records.
public class Player : MonoBehaviour
{
	public enum MedalType { NONE, BRONZE, SILVER, GOLD }

	private const float NORMAL_ANGLE_VEL = 1f;			// degrees per 1/60 s
	private const float ANGLE_VEL_DECAY = 0.965f;		// per 1/60 s, as Blast slows down
	private const float BALL_RADIUS = 0.5f;				// the ball sits on the outside of the ring
	private const float DAILY_GROUND = 14.35f;			// JumpPickup's landing height in daily
	private const int DAILY_POINTS_PER_LOOP = 50;		// MultiplierLine.getAngleFromScore
	private const int EXPLOSION_FRAMES = 10;
	private static readonly int[] MEDAL_SCORES = { 50, 100, 150 };	// bronze, silver, gold: one, two, three loops

	public static int framesSinceExplosion = -1;
	public static bool blackHole;
	public static bool magnetEnabled;
	private static int highestDistanceSession;

	// children and collider, set in the scene
	public GameObject playerOutline;
	public GameObject HandsAndFeet;
	public GameObject spikes;
	public GameObject spikesOutline;
	public GameObject outlineSpinner;
	public CircleCollider2D playerCollider;

	public float playerAngle;
	public float playerAngleTotal;
	public float playerAngleVel = NORMAL_ANGLE_VEL;
	public float thunderbolt = 1f;
	public float playerDistance;
	public Vector2 actualPlayerPos;
	public float actualPlayerVel;

	// the leap, driven by JumpPickup and the powerups
	public float jumpModifier;
	public float jumpVel;
	public float jumpMultiplier = 1f;
	public int jumpCombo;
	public bool jumpStartedFromObstacle;
	public bool megaJumping;
	public bool isBlasting;
	public bool droppedFromBlast;
	public bool blastedNoCollision;
	public bool mushroomActive;
	public float targetScale2 = 1f;
	public float xScaleTest;
	public float yScaleTest;

	public int phase = 1;

	private int combo;
	public int comboMultiplier
	{
		get { return combo; }
		set
		{
			bool finished = combo > 0 && value == 0;
			combo = value;
			if (finished) EventManager.Instance.TriggerEvent(new GameEventType.FinishedComboEvent());
		}
	}

	private bool shield;
	public bool shieldEnabled
	{
		get { return shield; }
		set
		{
			if (shield == value) return;
			shield = value;
			EventManager.Instance.TriggerEvent(new GameEventType.ShieldStatusChanged(value));
		}
	}

	private bool playing;
	private bool awaitingRevive;
	private int runStartFrame = -1;
	private int score;
	private int scoreMultiplier = 1;
	private int numObstaclesDestroyed;
	private float runTime;
	private int loopsCompleted;
	private int farthestThisRun;
	private bool optedIn;
	private bool optedOut;
	private bool sentHighScore;
	private bool sentFarthest;

	// records as they stood when the run started
	private int bestAtStart;
	private int dailyBestAtStart;
	private int multiplierAtStart;
	private int phaseAtStart;
	private int farthestAtStart;

	private JumpPickup jump;
	private TrailRenderer trail;
	private CirclePath circlePath;
	private AdManager adManager;

	void Awake()
	{
		trail = GetComponent<TrailRenderer>();

		EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);
		EventManager.Instance.AddListener<GameEventType.VideoSuccess>(OnVideoSuccess);
		EventManager.Instance.AddListener<GameEventType.EarnedExtraLife>(OnEarnedExtraLife);
		EventManager.Instance.AddListener<GameEventType.GameOverMenuBeginDispaly>(OnGameOverDisplay);
		EventManager.Instance.AddListener<GameEventType.OptedIn>(OnOptedIn);
		EventManager.Instance.AddListener<GameEventType.OptedOut>(OnOptedOut);
	}

	void Start()
	{
		circlePath = GameObject.Find("CirclePath").GetComponent<CirclePath>();
		adManager = GameObject.Find("Main").GetComponent<AdManager>();
		updatePosition();
	}

	void OnGameStarted(GameEventType.GameStartedEvent e)
	{
		playing = true;
		awaitingRevive = false;
		runStartFrame = Time.frameCount;

		playerAngle = playerAngleTotal = 0;
		playerAngleVel = NORMAL_ANGLE_VEL;
		jumpModifier = groundModifier();
		jumpVel = 0;
		jumpCombo = 0;
		combo = 0;
		shield = false;
		jumpStartedFromObstacle = false;
		if (jump) jump.enabled = false;

		score = 0;
		scoreMultiplier = 1;
		phase = 1;
		numObstaclesDestroyed = 0;
		runTime = 0;
		loopsCompleted = 0;
		farthestThisRun = 0;
		optedIn = optedOut = false;
		sentHighScore = sentFarthest = false;

		bestAtStart = getHighestScore();
		dailyBestAtStart = getHighestScoreDaily();
		multiplierAtStart = EncryptedPlayerPrefs.GetInt("multiplier", 1);
		phaseAtStart = EncryptedPlayerPrefs.GetInt("phase", 1);
		farthestAtStart = getHighestDistanceAllTime();

		updatePosition();
	}

	void Update()
	{
		if (framesSinceExplosion >= 0 && ++framesSinceExplosion > EXPLOSION_FRAMES)
			framesSinceExplosion = -1;

		if (!playing) return;

		runTime += Time.deltaTime;

		// a tap on the ring (or in JumpPickup's short grace after landing) leaps; not the tap that started the run, nor a
		// press on a button (pause)
		if (GameManager.tapped() && Time.timeScale > 0 && Time.frameCount != runStartFrame && (!leaping() || jumpModifier < groundModifier()))
			leap();

		// Blast drives the speed while it lasts, then it slows back to normal
		if (!isBlasting)
			playerAngleVel = Mathf.Max(NORMAL_ANGLE_VEL, playerAngleVel * Mathf.Pow(ANGLE_VEL_DECAY, Time.deltaTime * 60f));

		float step = playerAngleVel * thunderbolt * Time.deltaTime * 60f;
		// daily: the run is one leap, scored by the way it goes round; the ball waits on the ring for its tap
		if (GameManager.playingDaily && !leaping()) step = 0;
		playerAngle += step;
		playerAngleTotal += step;
		if (playerAngle >= 360f) playerAngle -= 360f;

		// each pass over the top of the ring during a leap completes a loop
		int loops = Mathf.FloorToInt(playerAngleTotal / 360f);
		if (loops > loopsCompleted)
		{
			loopsCompleted = loops;
			if (leaping())
			{
				scoreMultiplier++;
				EventManager.Instance.TriggerEvent(new GameEventType.CompletedLoopEvent());
			}
		}

		updatePosition();

		if (GameManager.playingDaily)
		{
			score = Mathf.Max(score, (int)(playerAngleTotal * DAILY_POINTS_PER_LOOP / 360f));
			checkHighScore();
		}
		else if (leaping() && (int)jumpModifier > farthestThisRun)
		{
			farthestThisRun = (int)jumpModifier;
			highestDistanceSession = Mathf.Max(highestDistanceSession, farthestThisRun);
			if (!sentFarthest && farthestAtStart > 0 && farthestThisRun > farthestAtStart)
			{
				sentFarthest = true;
				EventManager.Instance.TriggerEvent(new GameEventType.BeatFarthestDistance());
			}
		}

		// powerups stretch the ball for a moment
		transform.localScale = new Vector3(targetScale2 * (1f + xScaleTest), targetScale2 * (1f + yScaleTest), 1f);
		float decay = Mathf.Pow(0.9f, Time.deltaTime * 60f);
		xScaleTest *= decay;
		yScaleTest *= decay;
	}

	private float groundModifier()
	{
		return GameManager.playingDaily ? DAILY_GROUND : 0f;
	}

	private void updatePosition()
	{
		float ring = GameManager.playingDaily ? DailyChallengeLevel.CENTER_RADIUS : circlePath.getRadius() + BALL_RADIUS;
		playerDistance = ring + jumpModifier - groundModifier();
		actualPlayerPos = new Vector2(Mathf.Sin(Mathf.Deg2Rad * playerAngle), Mathf.Cos(Mathf.Deg2Rad * playerAngle)) * playerDistance;
		actualPlayerVel = playerAngleVel * thunderbolt * Mathf.Deg2Rad * playerDistance;
		transform.position = actualPlayerPos;
		transform.rotation = Quaternion.Euler(0, 0, -playerAngle);
	}

	private bool leaping()
	{
		return jump && jump.enabled;
	}

	private void leap()
	{
		jump = effect<JumpPickup>();
		jump.ApplyEffect();
		// ApplyEffect starts from 0; in daily the ring is higher
		jumpModifier = groundModifier();
	}

	private T effect<T>() where T : Component
	{
		T c = GetComponent<T>();
		return c ? c : gameObject.AddComponent<T>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("ComboSquare")) other.GetComponent<ComboSquare>().playerHasPickedUp();
		touch(other);
	}

	// a powerup becomes ready while touched; an obstacle counts once, so a revived ball is not killed again by the black it sits on
	void OnTriggerStay2D(Collider2D other)
	{
		if (other.GetComponent<Pickup>()) touch(other);
	}

	private void touch(Collider2D other)
	{
		if (!playing) return;

		Pickup pickup = other.GetComponent<Pickup>();
		if (pickup)
		{
			if (pickup.isReady()) pickup.ApplyPickup();
			return;
		}

		Obstacle obstacle = other.GetComponent<Obstacle>();
		if (!obstacle) return;

		// read before Explode: the pool may hand the same obstacle out again at once
		bool black = obstacle.isSuperBlack;
		bool special = obstacle.isSpecial;
		if (black && !mushroomActive && !isBlasting)
		{
			if (!shieldEnabled)
			{
				setPlayerDead(true);
				return;
			}
			// the shield takes one black obstacle
			shieldEnabled = false;
		}

		numObstaclesDestroyed++;
		obstacle.Explode();
		EventManager.Instance.TriggerEvent(new GameEventType.HitObstacleEvent(black, special));

		// a white obstacle touched on the ring throws the ball into a (smaller) leap
		if (!black && !leaping())
		{
			jumpStartedFromObstacle = true;
			leap();
		}
	}

	// true: the ball dies (landing, black obstacle); false: it is revived on the ring and the run goes on.
	public void setPlayerDead(bool dead)
	{
		if (dead && playing)
		{
			playing = false;
			comboMultiplier = 0;
			if (jump) jump.enabled = false;
			updatePosition();
			awaitingRevive = adManager.shouldDisplayVideoOption();
			EventManager.Instance.TriggerEvent(new GameEventType.PlayerDiedEvent(awaitingRevive, false, !awaitingRevive));
		}
		else if (!dead && awaitingRevive)
		{
			awaitingRevive = false;
			playing = true;
			jumpModifier = groundModifier();
			jumpVel = 0;
			trail.enabled = false;
			updatePosition();
		}
	}

	// the reward video revives as an extra life does
	void OnVideoSuccess(GameEventType.VideoSuccess e)
	{
		if (awaitingRevive) EventManager.Instance.TriggerEvent(new GameEventType.EarnedExtraLife());
	}

	void OnEarnedExtraLife(GameEventType.EarnedExtraLife e)
	{
		setPlayerDead(false);
	}

	void OnOptedIn(GameEventType.OptedIn e)
	{
		optedIn = true;
	}

	void OnOptedOut(GameEventType.OptedOut e)
	{
		optedOut = true;
	}

	// the run is over: keep its records
	void OnGameOverDisplay(GameEventType.GameOverMenuBeginDispaly e)
	{
		awaitingRevive = false;
		if (achievedHighScore()) EncryptedPlayerPrefs.SetInt("score", score);
		if (achievedHighScoreDaily()) EncryptedPlayerPrefs.SetInt(dailyKey(), score);
		if (achievedHighestMultiplier()) EncryptedPlayerPrefs.SetInt("multiplier", scoreMultiplier);
		if (achievedHighPhase()) EncryptedPlayerPrefs.SetInt("phase", phase);
		if (achievedHighestLeap()) EncryptedPlayerPrefs.SetInt("farthest", farthestThisRun);
		EncryptedPlayerPrefs.SetInt("playtime", EncryptedPlayerPrefs.GetInt("playtime", 0) + getCurrentRunTimeSeconds());
	}

	public void increaseScore(int points)
	{
		// the daily score is the way travelled around the ring; a ball that is not playing scores nothing
		if (GameManager.playingDaily || !playing) return;
		score += points;
		checkHighScore();
	}

	private void checkHighScore()
	{
		if (!sentHighScore && (achievedHighScore() || achievedHighScoreDaily()))
		{
			sentHighScore = true;
			EventManager.Instance.TriggerEvent(new GameEventType.NewHighScoreReachedEvent());
		}
	}

	// daily: a small Blast for an extra-points orb
	public void addTinyBlast()
	{
		effect<Blast>().ApplySmallBlast();
	}

	public void normalizeTrail()
	{
		trail.startWidth = 0.5f;
		trail.endWidth = 0f;
		trail.time = 0.25f;
	}

	public void setOutlineColor(Color c)
	{
		playerOutline.GetComponent<SpriteRenderer>().color = c;
		SpriteRenderer s = spikesOutline.GetComponent<SpriteRenderer>();
		s.color = new Color(c.r, c.g, c.b, s.color.a);
	}

	public bool isPlaying() { return playing; }
	public int getScore() { return score; }
	public int getScoreMultiplier() { return scoreMultiplier; }
	public int getNumObstaclesDestroyed() { return numObstaclesDestroyed; }
	public int getCurrentRunTimeSeconds() { return (int)runTime; }
	public bool optedInThisRun() { return optedIn; }
	public bool optedOutThisRun() { return optedOut; }

	public int getHighestScore() { return EncryptedPlayerPrefs.GetInt("score", 0); }
	public int getHighestScoreDaily() { return EncryptedPlayerPrefs.GetInt(dailyKey(), 0); }
	public int getHighestDistanceAllTime() { return EncryptedPlayerPrefs.GetInt("farthest", 0); }
	public int getHighestDistanceCurrentSession() { return highestDistanceSession; }

	public bool achievedHighScore() { return !GameManager.playingDaily && score > bestAtStart; }
	public bool achievedHighScoreDaily() { return GameManager.playingDaily && score > dailyBestAtStart; }
	public bool achievedHighestMultiplier() { return scoreMultiplier > multiplierAtStart; }
	public bool achievedHighPhase() { return phase > phaseAtStart; }
	public bool achievedHighestLeap() { return farthestThisRun > farthestAtStart; }

	// today's tournament (the date DailyChallengeLevel seeds its level with)
	private static string dailyKey()
	{
		return "daily-best-" + DateTime.UtcNow.ToString("yyyy-MM-dd");
	}

	private static MedalType medalFor(int dailyScore)
	{
		MedalType medal = MedalType.NONE;
		for (int i = 0; i < MEDAL_SCORES.Length; i++)
			if (dailyScore >= MEDAL_SCORES[i]) medal = (MedalType)(i + 1);
		return medal;
	}

	public MedalType medalAchievedThisTournament()
	{
		return medalFor(getHighestScoreDaily());
	}

	public bool earnedStarThisRound()
	{
		return GameManager.playingDaily && medalFor(score) > medalFor(dailyBestAtStart);
	}
}
