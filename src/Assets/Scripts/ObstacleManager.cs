/*
 * Spawns and tracks pooled obstacles for the non-daily game mode. OnGameStarted resets the
 * per-game and static state, calls init on the pool's obstacles the first time, and lays out
 * sixteen starter circles. Update then spawns a white obstacle after each random 0.1 to 0.5 second
 * gap and, under set conditions, counts down to a ring of ten spikes. ObstacleExploded releases an
 * obstacle, derives the level from the player's destroyed count, and otherwise answers a
 * point-earning white kill with a black obstacle. getNextSpawnParam picks a circle, square or tube
 * builder whose SpawnParam goes to Obstacle.spawn, while the static white and black counts limit
 * how many blacks exist.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ObstacleManager : MonoBehaviour
{
	private float time = 0;
	public const int maxObstacles = 200;
	private float triangleAngle = 0;

	private const int NUM_STARTING_OBSTACLES = 16;
	private const float MAX_OBSTACLES_ALIVE = 199;
	private const int POINTS_TO_NEXT_LEVEL = 25;
	private const bool TEST_PHASES = false;
	public const bool STRESS_TEST_ENABLED = false;
	
	/// <summary>
	/// Shared live counts: spawnNewObstacle and spawnNewSpike raise them, SetObstacleInactive
	/// lowers them, OnGameStarted zeroes them, and spawnNewObstacle reads both to decide whether a
	/// black may spawn.
	/// </summary>
	public static int blackCirclesActive;
	public static int whiteCirclesActive;

	/// <summary>
	/// Black cap, 30 at game start and raised by 2 each time a new level is reached; stepping one
	/// level at a time it is 38 at level 5 and stops at 50 from level 11.
	/// </summary>
	private float maxBlackObstacles = 30;
	private float difficulty = 0.75f;
	public enum ObstacleType
	{
		CIRCLE,
		SQUARE,
		NONE
	}

	private float starterDistance = 1.75f;
	public int currentLevel = 1;
	

	float minSpawnTime = 0.1f;
	float maxSpawnTime = 0.5f;
	
	private float[] dist = new float[3];

	private CirclePath circlePath;

	private float timeUntilNextDestroyerSpawn = 5;
	private float MIN_DESTROYER_SPAWN_TIME = 1.2f;

	private bool firstBlackObstacle = true;
	private float currentY = 0f;
	private TutorialManager tutorialManager;

	private static int numObstaclesAlive = 0;

	private int ob = 0;
	private static float lastAngle = 0;
	private static float lastDist = 2;
	/// <summary>
	/// Seconds until the next spike burst; Update only counts it down outside the tutorial, with a
	/// score multiplier of at least 2 and past level 1.
	/// </summary>
	private float timeUntilNextSpike = 10f;
	private float scoreBasedDifficulty;
	private int totalObstaclesSpawned =0;
	
	//Game object often referenced
	private GameObject player;
	private float spawnTime = 0;
	private float nextSpawnTime = 0;
	private Player playerComp;
	/// <summary>
	/// Cleared after the first game start, so the pool's obstacles get init() once per manager
	/// lifetime, not on every restart.
	/// </summary>
	private bool _needsInitilization = true;
	//End references

	void Start()
	{
		player = GameObject.Find("Player");
		playerComp = player.GetComponent<Player>();
	}

	private void Awake()
	{
		// In daily mode no listeners are registered; the handlers and Update also check the flag
		// and return early.
		if (GameManager.playingDaily)
			return;
		EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);
		EventManager.Instance.AddListener<GameEventType.ScoreIncreasedEvent>(OnScoreIncreased);	//	Triggered every time obstacles are earning points
	}

	void OnGameStarted(GameEventType.GameStartedEvent e)
	{
		if (GameManager.playingDaily)
			return;
		
		// Every per-game value, including the statics that outlive a game, is reset before the
		// starter spawns below, since spawnNewObstacle reads these counters and lastAngle.
		Obstacle.zSort = 0;
		tutorialManager = GameObject.Find("Main").GetComponent<TutorialManager>();
		firstBlackObstacle = true;
		whiteCirclesActive = 0;
		blackCirclesActive = 0;
		maxBlackObstacles = 30;
		timeUntilNextSpike = Random.Range(6, 14);
		currentLevel = 1;
		minSpawnTime = 0.1f;
		maxSpawnTime = 0.5f;

		numObstaclesAlive = 0;
		
		lastAngle = 0;
		lastDist = 1.75f;
		dist[0] = dist[1] = dist[2] = 1.75f;

		nextSpawnTime = 0.1f;
		
		circlePath = GameObject.Find("CirclePath").GetComponent<CirclePath>();
		
		player = GameObject.Find("Player");
		playerComp = player.GetComponent<Player>();
		
		//Initilize all the obstacles in the pool once
		if (_needsInitilization)
		{
			GameObject obstacle = null;

			// Indexes the first maxObstacles entries of AvailableObjects, so the pool must hold at
			// least that many; null entries are skipped.
			for (int i = 0; i < maxObstacles; i++)
			{
				obstacle = (PoolManager.obstaclePool).AvailableObjects[i];
				if (obstacle)
				{
					obstacle.GetComponent<Obstacle>().init();
				}
				else 
					continue;

			}

			_needsInitilization = false;
		}
		else
		{
			
		}
		
		starterDistance = 1.75f;
		
		//Spawn some new obstacles
		for (int i = 0; i < NUM_STARTING_OBSTACLES; i++)
		{
			// lastAngle was reset to 0, so each starter steps 22.5 degrees: 22.5, 45, up to 360,
			// one full ring of sixteen at starterDistance.
			spawnNewObstacle(true);
		}
	}

	public static int numActive()
	{ 
		// Reads the pool's own active count, separate from the counters kept in this class.
		return PoolManager.obstaclePool.ActiveObjectCount();
	}
	
	public void SetObstacleInactive(GameObject obj)
	{
		// The counter to lower is chosen by the obstacle's isSuperBlack; the clamps keep a
		// repeated release from driving a count below zero.
		numObstaclesAlive--;
		
		//If you're not a superblack, you probably count in the white obstacles count
		if (!obj.GetComponent<Obstacle>().isSuperBlack)
		{
			whiteCirclesActive--;
			if(whiteCirclesActive < 0)
				whiteCirclesActive = 0;
		}
		else
		{
			blackCirclesActive--;
			if(blackCirclesActive < 0)
				blackCirclesActive = 0;
		}

		obj.SetActive(false);
	}

	/// <summary>
	/// True when player destroys something, passes false when player is blown up
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="earnPoints"></param>
	public void ObstacleExploded(GameObject obj, bool earnPoints)
	{
		if (GameManager.playingDaily)
			return;
		
		SetObstacleInactive(obj);
		float pointsCheck = POINTS_TO_NEXT_LEVEL;
		// Level is ceil((destroyed + 0.5) / 25): 0 gives 1, 24 gives ceil(0.98) = 1, 25 gives
		// ceil(1.02) = 2, so each 25 kills starts a new level.
		int pointCheck = (int)Mathf.Ceil((playerComp.getNumObstaclesDestroyed() + 0.5f) / pointsCheck);
		
		int nextLevel = pointCheck;
		
		//New Level!
		if (currentLevel < nextLevel)
		{
			//New Level Begins!
			currentLevel = nextLevel;
			// A level-up informs the player and listeners and raises the black cap; no black
			// obstacle is spawned for that kill.
			playerComp.phase = currentLevel;
			EventManager.Instance.TriggerEvent(new GameEventType.NewLevelReached(currentLevel));
			OnNewLevelReached();
		}
		else if(earnPoints && !obj.GetComponent<Obstacle>().isSuperBlack)
		{
			// Only point-earning kills of white obstacles spawn a black; in the tutorial the first
			// black waits until the tutorial manager reports ready, and firstBlackObstacle is
			// cleared in NewCircleParam once a black circle is built in tutorial mode.
			if (GameManager.tutorialModeOn() && firstBlackObstacle)
			{
				if (tutorialManager.readyToSpawnBlackObstacle())
				{
					spawnNewObstacle(false, false, true);
					tutorialManager.blackSpawned = true;
				}
			}
			else
			{
				spawnNewObstacle(false, false, true);
			}
		}
	}

	//Called when OnScoreIncreased event is fired, which happens every time obstacle is created to earn points
	private void OnScoreIncreased(GameEventType.ScoreIncreasedEvent e)
	{
		if (GameManager.playingDaily)
			return;
		
		// ob cycles 0, 1, 2, 0, so dist keeps the three most recent obstacleDist values.
		dist[ob] = e.obstacleDist;
		
		if(++ob >= 3)
			ob = 0;
	}
	
	void OnNewLevelReached()
	{
		maxBlackObstacles += 2;
		if (maxBlackObstacles > 50)
			maxBlackObstacles = 50;
	}

	/// <summary>
	/// Spawns 10 black spikes
	/// </summary>
	private void spawnBlackSpikes()
	{
		if (GameManager.tutorialModeOn())
		{
			return;
		}

		// getNextSpikeParam advances 36 degrees per call, so ten spikes fan out in one full ring.
		for (int i = 0; i < 10; i++)
			spawnNewSpike();
	}

	void Update()
	{
		if (GameManager.playingDaily)
			return;

		if (!playerComp.isPlaying())
			return;

		// The flag records whether the timer was already at or below 1.5 before this frame's
		// decrement, so the alert fires only on the frame it crosses 1.5: 1.52 falling to 1.49
		// triggers it, later frames do not.
		bool seenPreSpawnNotification = false;

		if (timeUntilNextSpike <= 1.5f)
		{
			seenPreSpawnNotification = true;
		}
		if (!GameManager.tutorialModeOn() && playerComp.getScoreMultiplier() >= 2 && currentLevel > 1)
		{
			timeUntilNextSpike -= Time.deltaTime;
		}
		if (timeUntilNextSpike <= 1.5f && !seenPreSpawnNotification && !GameManager.tutorialModeOn())
		{
			EventManager.Instance.TriggerEvent(new GameEventType.SpawnSpikesAlert(timeUntilNextSpike));
		}
		// The burst fires at zero, then the timer restarts at a whole 6 to 13 seconds, as the int
		// overload of Random.Range excludes 14.
		if (timeUntilNextSpike <= 0)
		{
			spawnBlackSpikes();
			timeUntilNextSpike = Random.Range(6, 14);
		}

		float change = Time.deltaTime;
		time += Time.deltaTime;
		spawnTime += change;

		timeUntilNextDestroyerSpawn -= Time.deltaTime;
		if (timeUntilNextDestroyerSpawn < 0)
			timeUntilNextDestroyerSpawn = 0;

		if (currentY < player.transform.position.y + 10)
			currentY += 1.5f;
        
		//Spawn a new obstacle periodically
		if (spawnTime > nextSpawnTime)
		{
			// spawnTime accumulates frame time; once it passes nextSpawnTime one white spawns and
			// the next gap is drawn, so the first spawn comes 0.1 seconds into a game.
			spawnNewObstacle();
		
			nextSpawnTime = Random.Range(minSpawnTime, maxSpawnTime);
			spawnTime = 0;
		}
	}

	//Gets next free obstacle, or returns null if none is free.
	private GameObject getNextObstacle()
	{
		GameObject obstacle = null;
		
		PoolManager.obstaclePool.TryGetNextObject(Vector3.zero, Quaternion.identity, out obstacle, true);
		
		return obstacle;
	}

	/// <summary>
	/// Shortest gap between two whole-degree angles, 0 to 180: for 350 and 10, |10 - 350| % 360 =
	/// 340, which is over 180, giving 20.
	/// </summary>
	private int distance(int alpha, int beta) 
	{
		int phi = Mathf.Abs(beta - alpha) % 360;       // This is either the distance or 360 - distance
		int distance = phi > 180 ? 360 - phi : phi;
		return distance;
	}

	/// <summary>
	/// Signed angle in degrees from v1 to v2 about axis n, from -180 to 180; with v1 up and n = (0,
	/// 0, -1), as used below, (1, 0, 0) gives +90, matching the clockwise-from-up sin/cos layout of
	/// spawn positions.
	/// </summary>
	public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
	{
		return Mathf.Atan2(
			Vector3.Dot(n, Vector3.Cross(v1, v2)),
			Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Builds a circle's SpawnParam: angle first, then distance, position, scale, colour and
	/// velocity, with superblack deciding black or white; it also updates lastAngle, lastDist and,
	/// for the tutorial's first black, firstBlackObstacle and tutorialManager.blackPos.
	/// </summary>
	SpawnParam NewCircleParam(bool starter = false, bool closeToPlayer = false, bool superblack = true) 
	{
		SpawnParam sp = new SpawnParam();
		
		sp.type = SpawnParam.ObstacleType.CIRCLE;

		sp.rotationalVelocityAroundPath = 0;
		sp.superBlack = false;

		float percentRawAngleApplied = 100-(difficulty*50);
		if (percentRawAngleApplied < 75)
			percentRawAngleApplied = 75;
		percentRawAngleApplied = 85;
		
		sp.isDestroyer = false;

		scoreBasedDifficulty = playerComp.getScore() * 0.075f;
		
		timeUntilNextDestroyerSpawn = 1f;
		

		if (timeUntilNextDestroyerSpawn <= 0)
		{
			timeUntilNextDestroyerSpawn = 6;
			timeUntilNextDestroyerSpawn -= scoreBasedDifficulty;
			if (timeUntilNextDestroyerSpawn < MIN_DESTROYER_SPAWN_TIME)
				timeUntilNextDestroyerSpawn = MIN_DESTROYER_SPAWN_TIME;
			sp.superBlack = true;
		}

		
		//==============================================Calculate angles====================================
		float newAngle = Random.Range(0, 360);

		if (starter)
		{
			// Starters continue from the previous angle; see the ring traced in OnGameStarted.
			newAngle = lastAngle + 22.5f;
		}
		else if (closeToPlayer)
		{
			// The int overload gives 1 to 9 degrees past the player's angle.
			newAngle = playerComp.playerAngle + Random.Range(1, 10);
		}
		else
		{
			//Ensure the angle's not too close to the player
			float minAngleDist = 25;
			if (superblack)
				minAngleDist = 90;

			if (superblack)
			{
				// Blacks sit 90 to 334 degrees past the player, wrapped once: a player at 300 plus
				// 100 gives 400, then 40, so a black never lands within 26 degrees behind or 90
				// degrees ahead of the player.
				newAngle = playerComp.playerAngle + Random.Range(90, 335);
				if (newAngle > 360)
					newAngle -= 360;

			}
			else if (distance((int)newAngle, (int)playerComp.playerAngle) < minAngleDist)
			{
				// A white within 25 degrees of the player is moved to exactly 25 degrees on a
				// random side: a player at 100 and a draw of 110 give 125 or 75.
				float xxx = minAngleDist;
				if (Random.Range(0, 100) > 50)
				{
					newAngle = playerComp.playerAngle + xxx;
				}
				else
				{
					newAngle = playerComp.playerAngle - xxx;
				}

				if (newAngle > 360)
					newAngle -= 360;
			}
		}
		lastAngle = newAngle;
		
		//==============================================Calculate distances====================================
		
		float newDist = 2.75f;
		if (newDist < 1.75f)
			newDist = 1.75f;
		
		
		if (starter)
		{
			newDist = starterDistance;
		}
		else if (closeToPlayer)
		{
			newDist = (playerComp.playerDistance + Random.Range(5f, 25f))/circlePath.getRadius();
		}
		else
		{
			//Vary the distance of the new circle
			newDist = lastDist + 0.2f;
			lastDist = newDist;
		}
		
		// For every non-starter this draw sets the white distance, 1.75 to 10 path radii.
		if(!starter)
			newDist = Random.Range(1.75f, 10f);
		
		if (superblack)
		{
			// Blacks go further out, 3 to 18 path radii.
			newDist = Random.Range(3, 18f);
		}
		

		
		float actualDist = newDist*circlePath.getRadius();
		if (actualDist > 130)
			actualDist = 130;
		
		percentRawAngleApplied = ExtensionMethods.convertToRange(actualDist, 0f, 130f, 0f, 33f);

		
		if(superblack)
			sp.superBlack = true;
			
		
		//Explosion style:
		if(sp.isDestroyer)
			newDist = Random.Range(4f, 5f);
		
		sp.spawnAngle = newAngle;
		sp.distance = newDist;
		
		// x uses sin and y uses cos, so angles run clockwise from +y: 90 degrees at dist 2 with
		// radius r gives (2r, 0).
		var x2 = (Mathf.Sin(Mathf.Deg2Rad * newAngle) * circlePath.getRadius() * newDist);
		var y2 = (Mathf.Cos(Mathf.Deg2Rad * newAngle) * circlePath.getRadius() * newDist);
		sp.pos = new Vector3(x2, y2, 0);


		sp.velocity = -sp.pos.normalized * Random.Range(1.75f, 2.25f);
		sp.color = new Color(1f, 1f, 1f, Random.Range(0.8f, 1f));


		float minScale2 = 0.5f;
		float maxScale2 = 1.25f;

		if (sp.superBlack)
		{
			// Black scale grows with distance: dist 3 gives 1.275, dist 18 gives 3.9.
			float newScale = 0.75f + newDist * 0.175f;
			minScale2 = newScale;
			maxScale2 = newScale;
			sp.color = new Color(0f, 0f, 0f, 1f);
		}
		
		if (sp.isDestroyer)
		{
			sp.velocity = -sp.pos.normalized * Random.Range(0.25f, 1f);
			minScale2 = 1.333f;
			maxScale2 = 1.333f;
		}
		
		float scale = Random.Range(minScale2, maxScale2);
		sp.scale = new Vector3(scale, scale, 1);
		sp.rot = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360)));
		
		sp.velocity =  -sp.pos.normalized * Random.Range(0f, 0.66f);
		sp.velocity =  sp.pos.normalized * Random.Range(0.33f, 1.5f);
		sp.velocity = -sp.pos.normalized * Random.Range(1f, 3f);

		// Resulting motion: blacks stand still, starters drift outward at 0.05 to 0.2 with scale
		// 1.2, other whites move toward the origin at 1 to 3.
		if (sp.superBlack)
			sp.velocity *= 0;
		else if (starter)
		{
			sp.velocity = sp.pos.normalized * Random.Range(0.05f, 0.2f);
			sp.scale = new Vector3(1.2f,1.2f,1.2f);

		}
		
		//If this is the first black spawned in the tutorial, place it at the tutorial's spawn point.
		if (sp.superBlack && GameManager.tutorialModeOn() && firstBlackObstacle)
		{
			firstBlackObstacle = false;
			sp.spawnAngle = player.GetComponent<Player>().playerAngle - 15;
			sp.distance = player.GetComponent<Player>().playerDistance - 3.5f;
			if(sp.distance < 4.5f)
				sp.distance = 4.5f;
			
			
		
			// Angle and distance are recomputed from the tutorial point so they agree with pos;
			// the radius floor of 1 keeps a near-zero radius from inflating the distance.
			sp.pos = (Vector3) TutorialManager.getNextSpawnPoint();

			var angle = AngleSigned(new Vector3(0, 1, 0), sp.pos, new Vector3(0, 0, -1));
			
			if (angle < 0)
				angle += 360;
			else if (angle > 360)
				angle -= 360;
			
			
			sp.spawnAngle = angle;

			float rad = circlePath.getRadius();
			if (rad < 1)
				rad = 1;
			sp.distance = sp.pos.magnitude / rad;

			sp.scale = new Vector3(1.25f,1.25f,1);
			tutorialManager.blackPos = sp.pos;
		}
		
		return sp;
	}

      /// <summary>
      /// Builds a still black tube at a random angle and 3 to 18 units times a fixed 2.25; scale is
      /// 0.6 + 0.1 * dist, so dist 10 gives 1.6.
      /// </summary>
      SpawnParam NewTubeParam() 
    {
	    SpawnParam sp = new SpawnParam();
	    
		sp.type = SpawnParam.ObstacleType.TUBE;

		sp.spawnAngle = Random.Range(0, 360);
		
		float newDist = Random.Range(3f, 18f);

		var x2 = (Mathf.Sin(Mathf.Deg2Rad * sp.spawnAngle) * 2.25f * newDist);
		var y2 = (Mathf.Cos(Mathf.Deg2Rad * sp.spawnAngle) * 2.25f * newDist);
		sp.pos = new Vector3(x2, y2, 0);


		sp.velocity = new Vector3(0, 0, 0);
		sp.color = new Color(0f, 0f, 0f, 1f);


		float minScale2 = 0.2f;
		float maxScale2 = 0.5f;

		float newScale = 0.6f + newDist * 0.1f;
		minScale2 = newScale;
		maxScale2 = newScale;

		sp.superBlack = true;
		
		float scale = Random.Range(minScale2, maxScale2);
		sp.scale = new Vector3(scale, scale, 1);
		sp.angularVelocity = new Vector3(0, 0, 0.5f);
		
		return sp;
	}

	           /// <summary>
	           /// Same layout as the tube but SQUARE, with scale 0.75 + 0.175 * dist, so dist 10
	           /// gives 2.5.
	           /// </summary>
	           SpawnParam NewSquareParam() 
    {
	    SpawnParam sp = new SpawnParam();
	    
		sp.type = SpawnParam.ObstacleType.SQUARE;

		sp.spawnAngle = Random.Range(0, 360);
		
		float newDist = Random.Range(3f, 18f);

		var x2 = (Mathf.Sin(Mathf.Deg2Rad * sp.spawnAngle) * 2.25f * newDist);
		var y2 = (Mathf.Cos(Mathf.Deg2Rad * sp.spawnAngle) * 2.25f * newDist);
		sp.pos = new Vector3(x2, y2, 0);


		sp.velocity = new Vector3(0, 0, 0);
		sp.color = new Color(0f, 0f, 0f, 1f);


		float minScale2 = 0.75f;
		float maxScale2 = 1.5f;

		float newScale = 0.75f + newDist * 0.175f;
		minScale2 = newScale;
		maxScale2 = newScale;

		sp.superBlack = true;
		
		float scale = Random.Range(minScale2, maxScale2);
		sp.scale = new Vector3(scale, scale, 1);
		sp.angularVelocity = new Vector3(0, 0, 0.5f);
		
		return sp;
	}
	
	/// <summary>
	/// Each spike starts 0.001 from the origin along an angle 36 degrees past the last, only to
	/// give a direction, and moves outward at speed 4; allBlack is set from level 10 on.
	/// </summary>
	private SpawnParam getNextSpikeParam()
	{
		SpawnParam sp = new SpawnParam();
		
		sp.type = SpawnParam.ObstacleType.TRIANGLE;

		triangleAngle += 36;
		
		sp.spawnAngle = triangleAngle;
		
		var x = (Mathf.Sin(Mathf.Deg2Rad * sp.spawnAngle) * 0.001f);
		var y = (Mathf.Cos(Mathf.Deg2Rad * sp.spawnAngle) * 0.001f);
		sp.pos = new Vector3(x, y, 0);
		sp.velocity = sp.pos.normalized * 4;

		sp.color = new Color(0f, 0f, 0f, 1f);
		
		float minScale3 = 0.8f;
		
		sp.scale = new Vector3(minScale3, minScale3, 1);

		sp.superBlack = true;
		if (currentLevel >= 10)
			sp.allBlack = true;
		else
			sp.allBlack = false;
		return sp;
	}

	/// <summary>
	/// Whites are always circles; blacks are circles up to level 2, squares at level 3, and from
	/// level 4 squares for draws 31 to 99 (69 in 100) and tubes otherwise.
	/// </summary>
	private SpawnParam getNextSpawnParam(bool starter = false, bool closeToPlayer = false, bool superblack = false)
	{
		if (!superblack)
			return NewCircleParam(starter, closeToPlayer, superblack);
		
		if (currentLevel <= 2)
			return NewCircleParam(starter, closeToPlayer, superblack);
		if (currentLevel >= 4)
		{
			if(Random.Range(0, 100) > 30)
				return NewSquareParam();
			else
				return NewTubeParam();
		}
		
		
		return NewSquareParam();

	}
	
	
	/* Spawns a new obstacle */
	private bool spawnNewObstacle(bool starter = false, bool closeToPlayer = false, bool superblack = false)
	{
		// From level 3 a black request turns white while fewer than 65 whites are live; a black is
		// then refused only when blackCirclesActive already exceeds maxBlackObstacles.
		if (whiteCirclesActive < 65 && currentLevel >= 3)
		{
			superblack = false;
			
		}

		if (superblack && blackCirclesActive > maxBlackObstacles)
		{
			return false;
		}

		
		GameObject obstacle = getNextObstacle();
		if (obstacle)
		{
			totalObstaclesSpawned++;
			numObstaclesAlive++;
			
			// SetObstacleInactive lowers a count by the obstacle's isSuperBlack, so the counts
			// stay balanced only while this argument agrees with the built params' superBlack.
			if (!superblack)
				whiteCirclesActive++;
			else
				blackCirclesActive++;

			obstacle.GetComponent<Obstacle>().spawn(getNextSpawnParam(starter, closeToPlayer, superblack));
			return true;
		}

		return false;
	}
	
	/* Spawns a new spike */
	private void spawnNewSpike()
	{
		// Spikes count as black but skip the black cap and the white-count check that
		// spawnNewObstacle applies.
		GameObject obstacle = getNextObstacle();
		if (obstacle)
		{
			totalObstaclesSpawned++;
			numObstaclesAlive++;
			blackCirclesActive++;

			obstacle.GetComponent<Obstacle>().spawn(getNextSpikeParam());
		}
	}
}
