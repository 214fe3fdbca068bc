/*
 * Builds the daily-challenge obstacle course. On a game-start event in daily mode it seeds an
 * MTRandom generator from the current UTC date, so every device draws the same sequence, then
 * spawns obstacles along a circular track ahead of the player. Update calls
 * updateSpawnBasedOnPlayerAngle, which repeatedly calls spawnNewObstacle. That call goes through
 * getNextGroupSpawnParam, which decides whether a black group, line or wall is under way and
 * delegates to getNextSingleSpawnParam or getNextSingleSpawnParamFromProb, and it then adds a
 * trailing white safety orb. State passes between calls through shared fields such as idCounter,
 * nextSpawnAngle, lastSpawnParam and the last*ID markers, so random draws and state changes must
 * keep their order for the layout to stay identical. It also fills the world-space tournament
 * header with the date, medal stars and leaderboard visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using System.Text;

using UnityEngine.UI;
using TMPro;

using System.Linq;

public class DailyChallengeLevel : MonoBehaviour
{
	/// <summary>
	/// Random movement for ordinary spawns starts only once idCounter passes this count.
	/// </summary>
	private const int STEPS_AHEAD = 15;

	/// <summary>
	/// Radius of the ring where triangle shooters are placed.
	/// </summary>
	public const float CENTER_RADIUS = 15f;
	public const bool STATIC_CAMERA = true;

	const int NUM_OBSTACLE_TYPES = 4;

	/// <summary>
	/// Static, so it keeps its value across scene loads; it stays -1 until the first daily game
	/// builds a date seed.
	/// </summary>
	static int currentSeed = -1;
	public static int getCurrentSeed(){ return currentSeed;}

	public GameObject TestRandomButton;
	public GameObject StopTest;
	public GameObject seedTest;
	private int idCounter = 0;

	/// <summary>
	/// Angular gap between white safety orbs, recomputed in SpawnBottomWhiteOrb from how far the
	/// course has progressed.
	/// </summary>
	private float safteyOrbSpacing = 15f;
	private float orbLadderDist = 18;
	/// <summary>
	/// Grows by 10 on every angle advance and never wraps, unlike nextSpawnAngle, so the safety-orb
	/// lane can compare progress across laps.
	/// </summary>
	private float nextSpawnAngleAbsolute = 0;
	/// <summary>
	/// The last*ID fields hold the idCounter value at which each feature last appeared, and the
	/// spawn rules gate on the gap since then.
	/// </summary>
	private int lastWorthExtraID = 0;
	private int lastShooterID = 0;
	private int lastJumpID = 0;
	private int lastSwingSquareID = 0;
	private bool useProbParams = false;
	private SpawnParamProb probParams;
	private float lastBottomWhiteAngle = -1;
	/// <summary>
	/// Absolute angle of the next white safety orb; it lags behind nextSpawnAngleAbsolute and
	/// catches up by safteyOrbSpacing per orb.
	/// </summary>
	private float nextSpawnAngleWhiteAbsolute = 0f;
	/// <summary>
	/// Count of remaining spawns in the current group, line or wall; while it is above zero,
	/// getNextGroupSpawnParam keeps using the group's settings.
	/// </summary>
	private int spawnsLeftInGroup = 0;
	/// <summary>
	/// When set, UpdateNextSpawnParams turns off black for the next spawn; checkColliders clears
	/// it.
	/// </summary>
	private bool previousMoving = false;
	/// <summary>
	/// Guards the one-time init of pooled obstacles in OnGameStarted.
	/// </summary>
	private bool _needsInitilization = true;
	private float distance;

	public GameObject triangleSpawnerPrefab;

	private float spawnAngleDiff = 30f; //in degrees from last spawned angle
	private float timeSinceLastSpawn = 1f; //start with 1 second instead of 0 so that we spawn immediatlte when game starts

	/// <summary>
	/// Current black line or wall: the radial gap between pieces, their scale and their type.
	/// </summary>
	private float blackLineSeperation = 1f;
	private float lastWhiteDistance = 0f;
	private float blackLineScale = 1f;
	private SpawnParam.ObstacleType blackLineType = SpawnParam.ObstacleType.NONE;
	private SpawnParam.ObstacleType groupType = SpawnParam.ObstacleType.NONE;

	/// <summary>
	/// Count of scoreboard rows already added; it sets each row's vertical offset and rank number.
	/// </summary>
	private int numEntries = 0;
	private const float SPACING = 1.6f;
	private Player player;
	public GameObject ScoreboardEntryPrefab;
	public GameObject lineToPlayer;
	public TextMeshProUGUI tapToStart;
	public GameObject EntryList;

	private bool startedPlaying = false;

	public GameObject pauseIcon;

	public GameObject worldSpaceLeaderboard;
	public GameObject worldSpaceTouramentNumber;
	public TextMeshProUGUI TournamentID;
	public SpriteRenderer worldSpaceStar1;
	public SpriteRenderer worldSpaceStar2;
	public SpriteRenderer worldSpaceStar3;


	private int lastBlackLineID = 0;
	private int lastBlackGroupID = 0;
	private int lastBlackRowID = 0;
	private GroupMovement groupMovement = GroupMovement.NONE;
	/// <summary>
	/// Ramps up with idCounter in UpdateNextSpawnParams; several group rules also use it as a
	/// difficulty threshold.
	/// </summary>
	private float chanceOfSuperBlack = .1f;
	private bool spawnBlackLine = false;
	private float blackLineAngle = 0;
	private float blackLineStartingDistance = 0;
	private bool blackWall = false;


	enum GroupMovement
	{
		NONE,
		VERTICAL,
		HORIZONTAL
	};
	/// <summary>
	/// Four type weights built by initProbs and sorted ascending, used to pick the shape of a black
	/// obstacle.
	/// </summary>
	private List<Prob> probs = new List<Prob>(NUM_OBSTACLE_TYPES);
	/// <summary>
	/// Decided one step ahead in UpdateNextSpawnParams and read by the next getNextSingleSpawnParam
	/// call.
	/// </summary>
	private bool shouldBeSuperBlack = false;

	private void OnPlayerDied(GameEventType.PlayerDiedEvent e)
	{
	}

	/// <summary>
	/// Arc length is 2πr times the fraction of a full turn, with 6.28 used for 2π; angle 90 at
	/// distance 20 gives 6.28*20*0.25 = 31.4.
	/// </summary>
	private float calcArcLength(float angle, float distance){
		return 6.28f * distance * (angle / 360);
	}
	/// <summary>
	/// Stays null until the first spawn; UpdateNextSpawnParams skips its black roll while it is
	/// null.
	/// </summary>
	private SpawnParam lastSpawnParam = null;

	/// <summary>
	/// Runs after each spawn that consumes an angle step. It moves both spawn angles 10 degrees on
	/// and decides whether the next single spawn will be black.
	/// </summary>
	private void UpdateNextSpawnParams()
	{
		bool shouldAlwaysSpawnBlackAndWhite = !noWhiteGroup;

		if(idCounter < 75)
			shouldAlwaysSpawnBlackAndWhite = true;

		float minVelocity = 30f;
		float maxVelocity = 40f;
		if(lastSpawnParam != null)
		{
			// Black is turned off right after a black spawn while alternation is in force (before
			// id 75 or outside a no-white group), and within 3 ids of a shooter.
			if( (shouldAlwaysSpawnBlackAndWhite && lastSpawnParam.superBlack) || idCounter - lastShooterID < 3)
			{
				minVelocity = CENTER_RADIUS;
				maxVelocity = 30f;
				shouldBeSuperBlack = false;
			}
			else
			{
				// The roll uses the chance set by the previous call, because chanceOfSuperBlack is
				// only updated further down.
				shouldBeSuperBlack = (pRNG.Range(.001f,1f) <= chanceOfSuperBlack);
				if(shouldBeSuperBlack)
				{
					minVelocity = CENTER_RADIUS;
					maxVelocity = 30f;
				}
			}
		}

		if(previousMoving)
		{
			shouldBeSuperBlack = false;
			minVelocity = 10;
			maxVelocity = 20;
		}

		if(idCounter < 3)
		{
			shouldBeSuperBlack = false;
		}

		nextSpawnAngleAbsolute += 10f;

		nextSpawnAngle += 10f;
		// Wraps once into 0–360, which is enough because each step adds only 10.
		if (nextSpawnAngle > 360)
		{
			nextSpawnAngle -= 360;
		}
		if(idCounter < 4)
		{
			chanceOfSuperBlack = .1f;
		}
		else
		{
			// Ramps linearly: id 50 gives 0.1 + 0.35 = 0.45, and from id 129 on the sum passes 1
			// and is clamped.
			chanceOfSuperBlack = .1f + (idCounter * .007f);
			if(chanceOfSuperBlack > 1)
				chanceOfSuperBlack = 1;
			Debug.Log("chance of super black = " + chanceOfSuperBlack);

		}


	}

	/// <summary>
	/// True when no 2D collider overlaps a circle of half the new object's radius at
	/// startingPosition.
	/// </summary>
	public bool findEmptyPosition(float radiusOfNewObj, Vector2 startingPosition, Vector2 direction)
	{

		if(Physics2D.OverlapCircle(startingPosition,radiusOfNewObj*.5f) == null)
			return true;
		else
			return false;
	}

	/// <summary>
	/// The overlap radius is 40% of the scale; a scale of 2.5 probes a circle of radius 1 at the
	/// spawn position.
	/// </summary>
	private bool spawnedInEmptySpace(SpawnParam p)
	{
		Vector2 pos = p.pos;
		float radius = p.scale.x;
		Vector2 direction = pos.normalized;
		Collider2D hit = Physics2D.OverlapCircle(pos,radius*.4f);

		if(hit == null)
			return true;
		return false;
	}

	/// <summary>
	/// Moves an overlapping spawn. A circle cast from the origin along the spawn's radial direction
	/// finds the blocking collider, and the spawn is pulled back half a radius from the hit point.
	/// If no cast hit, it is pushed outward instead. When the spawn ends up near the center or
	/// still overlapping, it tries six ring positions.
	/// </summary>
	private void checkColliders(SpawnParam p)
	{
		previousMoving = false;
		Vector2 pos = p.pos;
		float radius = p.scale.x;
		Vector2 direction = pos.normalized;
		Collider2D hit = Physics2D.OverlapCircle(pos,radius*.4f);

		if(hit == null)
			return;

		RaycastHit2D hitInfo = Physics2D.CircleCast(new Vector3(0,0,0),p.scale.x*.4f, direction, 10);

		if(hitInfo && hitInfo.collider)
		{
			pos = hitInfo.point - direction*radius*.5f;
			p.pos = pos;

			 
			// The inner edge of the moved spawn within 5 units of the center counts as too close,
			// which starts the ring search.
			if((pos - direction*(radius*.5f)).magnitude < 5f)
			{
				//circle check
				for(int angle = 0; angle < 360; angle += 60)
				{
					
					float x = Mathf.Sin (Mathf.Deg2Rad * angle) * (radius * 2);
					float y = Mathf.Cos (Mathf.Deg2Rad * angle) * (radius * 2);
					Vector2 newPos = pos + new Vector2(x,y);

					if(Physics2D.OverlapCircle(newPos,radius*.4f) == null){
						p.type = SpawnParam.ObstacleType.CIRCLE;
						p.superBlack = false;
						p.pos = newPos;
						p.spawnAngle = getAngleFromPos(newPos);
						break;
					}
				}
			}


		}
		else
		{
			pos+= direction*radius*.5f;
			p.pos = pos;
			//hit a planet -- spawn a white circle
			if(Physics2D.OverlapCircle(pos,radius*0.33f) != null)
			{
				

				//circle check
				for(int angle = 0; angle < 360; angle += 60)
				{
					
					float x = Mathf.Sin (Mathf.Deg2Rad * angle) * (radius * 2);
					float y = Mathf.Cos (Mathf.Deg2Rad * angle) * (radius * 2);
					Vector2 newPos = pos + new Vector2(x,y);

					if(Physics2D.OverlapCircle(newPos,radius*.4f) == null){
						p.type = SpawnParam.ObstacleType.CIRCLE;
						p.superBlack = false;
						p.pos = newPos;
						p.spawnAngle = getAngleFromPos(newPos);
						break;
					}
				}
			}
		}
	}

	void reshuffle(SpawnParam.ObstacleType[] type) {
	    // Knuth shuffle algorithm
	    for (int t = 0; t < type.Length; t++ )
	    {
	        SpawnParam.ObstacleType tmp = type[t];
	        // Uses the seeded generator, so the shuffled order depends on the seed and on every
	        // draw made before it.
	        int r = pRNG.Range(t, type.Length, false);
	        type[t] = type[r];
	        type[r] = tmp;
	    }
	}

	/// <summary>
	/// Gives each of the four types a random weight taken from a shrinking pool of 100, where each
	/// weight is at most half of what remains. The list is then sorted ascending so the cascade in
	/// getNextSingleSpawnParam can compare a roll against the weights in turn.
	/// </summary>
	private void initProbs()
	{
		probs.Clear();
		int population = 100;
		SpawnParam.ObstacleType[] types = new SpawnParam.ObstacleType[NUM_OBSTACLE_TYPES];
		for(int i = 0; i < NUM_OBSTACLE_TYPES; i++)
		{
			// Maps the first four enum values by their underlying number; the shuffle then decides
			// which type gets which weight.
			types[i] = (SpawnParam.ObstacleType) i;
			probs.Add(new Prob());
		}

		reshuffle(types);
		for(int i = 0; i < NUM_OBSTACLE_TYPES; i++)
		{
			Debug.Log("i = " + i);
			probs[i].type = types[i];
			// Example: the first weight is drawn from 0–50; a draw of 30 leaves 70, so the next is
			// drawn from 0–35.
			probs[i].p = pRNG.Range(0,(int)(population * .5f), true);
			population -= probs[i].p;
			if(population < 0)
				population = 0;
		}
		// Create the lambda expression for the sort method
		Comparison<Prob> FirstNameComparison =
		    delegate( Prob c1, Prob c2 )
		{
		    return c1.p.CompareTo(c2.p);
		};
		probs.Sort (FirstNameComparison);
		for(int i = 0; i < NUM_OBSTACLE_TYPES; i++)
		{
			Debug.Log ("probs[" + i + "] = " + probs[i].p + " -> " + probs[i].type);
		}

	}

	 /// <summary>
	 /// Every random draw in this class goes through this generator, so adding, removing or
	 /// reordering draws changes the whole daily layout.
	 /// </summary>
	 private MTRandom pRNG;  /*seeded RNG object to generate a SHARED seed for all devices
	 so that daily levelObj seed is the same for everyone*/

	float nextSpawnAngle = 0f; //current spawnAngle, + an offset

	/// <summary>
	/// Places a shooter on the CENTER_RADIUS ring. x = sin and y = cos measure the angle clockwise
	/// from +Y, so angle 90 gives (15, 0).
	/// </summary>
	void createBlackTriangleShooter(float angle)
	{
		GameObject triangleSpawner = (GameObject) Instantiate(triangleSpawnerPrefab);
		float x = Mathf.Sin (Mathf.Deg2Rad * angle) * CENTER_RADIUS;
		float y = Mathf.Cos (Mathf.Deg2Rad * angle) * CENTER_RADIUS;
		triangleSpawner.transform.position = new Vector3(x,y,0);

		triangleSpawner.GetComponent<TriangleShooter>().init(angle, pRNG.Range(1,3.5f), pRNG.Range(5f,10f));
		
	}

	/// <summary>
	/// Returns null when the pickup pool has no object to give; callers must check.
	/// </summary>
	GameObject getInactivePickup()
	{
		GameObject obj = null;
		PoolManager.pickupPool.TryGetNextObject(transform.position, Quaternion.identity, out obj, false);
		return obj;
	}

	private void SpawnJumpPowerup(float angle)
	{
		GameObject pickup = getInactivePickup();
		if(pickup == null)
			return;
		pickup.GetComponent<Pickup>().setType(Pickup.EffectType.MegaJump, false,false,angle, pRNG.Range(17f,18f));
	}

	/// <summary>
	/// Lays white orbs at distance 18 along a second lane that trails the main spawn angle, so the
	/// player always has somewhere to land. It spawns nothing while the white lane is ahead of the
	/// main lane.
	/// </summary>
	private void SpawnBottomWhiteOrb(){
		if(nextSpawnAngleWhiteAbsolute > nextSpawnAngleAbsolute)
			return;
		float convertAngle = nextSpawnAngleAbsolute;
		float maxPossibleAngleAbsolute = 1800f;
		if(convertAngle > maxPossibleAngleAbsolute)
			convertAngle = maxPossibleAngleAbsolute;

		// The absolute angle, clamped at 1800 (five laps), is mapped from 0–1800 onto a spacing of
		// 15–45 degrees, so the orbs thin out as the run goes on.
		safteyOrbSpacing = ExtensionMethods.convertToRange(convertAngle,0,maxPossibleAngleAbsolute, 15f,45);
		// Passes forceWhite and bottomWhiteSaftey, so the orb is never black and leaves
		// lastSpawnParam and the white-distance limit alone; updateSpawnParam false keeps the main
		// angle where it is.
		SpawnParam param = getNextSingleSpawnParam(18,true,nextSpawnAngleWhiteAbsolute, 
			SpawnParam.ObstacleType.CIRCLE,1,false,true, false, true);
		if(param != null){
			GameObject objToSpawn = getNextObstacle();
			if(objToSpawn) {
				// The white angle advances only after a pool object was found, so an empty pool
				// makes the next call retry the same angle.
				lastBottomWhiteAngle = nextSpawnAngleWhiteAbsolute;
				nextSpawnAngleWhiteAbsolute += safteyOrbSpacing;
				objToSpawn.GetComponent<Obstacle>().spawn(param, false);
			}
		}

	}

	/// <summary>
	/// Places a small run of worth-extra white orbs at distance 45–54, starting just past the
	/// current spawn angle. forceWorthExtra makes getNextSingleSpawnParam give back the id it took,
	/// so these orbs don't move id-based pacing.
	/// </summary>
	void SpawnExtraPointOrbs(){
		float spawnAngle = nextSpawnAngle +  pRNG.Range(4f,15f);
		int count = pRNG.Range(2,4, true);
		for ( int i = 0; i < count; i++ ){
			SpawnParam param = getNextSingleSpawnParam(pRNG.Range(45f,54f),true,spawnAngle, 
			SpawnParam.ObstacleType.CIRCLE,1,true,false, true, false);

			if(param != null){
				GameObject objToSpawn = getNextObstacle();
				if(objToSpawn) {
					
					objToSpawn.GetComponent<Obstacle>().spawn(param, false);
					spawnAngle += pRNG.Range(12f,18f);
				}
			}
		}
	}

	/// <summary>
	/// Builds a wall of black squares in one call, at the current spawn angle. A moving wall starts
	/// 10–18 beyond the last spawn and can stack up to 7 pieces. A static tall wall starts 5–20
	/// nearer and spaces its pieces three separations apart.
	/// </summary>
	void SpawnBlackWall(bool staticTallWall)
	{
		groupMovement = GroupMovement.VERTICAL;
		blackWall = true;
		spawnBlackLine = true;
		blackLineAngle = nextSpawnAngle;

		int count = 1;
		if(!staticTallWall)
		{
			blackLineStartingDistance = lastSpawnParam.distance + pRNG.Range(10f,18f);
			float distDiff = Mathf.Abs(blackLineStartingDistance - lastSpawnParam.distance);

			// A start below 20 is clamped to 20 with one piece; otherwise the gap is always at
			// least 10, so the wall has 4 pieces plus up to 3 more as idCounter approaches 500.
			if(blackLineStartingDistance < 20)
			{
				blackLineStartingDistance = 20;
				count = 1;
			}
			else if(distDiff >= 10)
			{
				count = 4;
				float dist = idCounter;
				if(dist > 500)
					dist = 500;
				 
				count += (int) ExtensionMethods.convertToRange(dist,0,500,0,3.1f);
			}
		}
		else
		{
			groupMovement = GroupMovement.NONE;

			blackLineStartingDistance = lastSpawnParam.distance - pRNG.Range(5f,20f);
		}

		lastBlackLineID = idCounter;

		blackLineType = SpawnParam.ObstacleType.SQUARE;
		blackLineScale = 4;
		blackLineSeperation = 4.5f;

		// With a single piece (always true for the static wall and for the clamped case) the
		// movement axis is re-rolled at even odds.
		if(count == 1)
		{
			if(pRNG.Range(0,100) > 50)
				groupMovement = GroupMovement.HORIZONTAL;
			else
				groupMovement = GroupMovement.VERTICAL;
		}

		for(int i = 0; i < count; i++)
		{
			// The distance is advanced before use, and the piece sits at the old value. Example: a
			// start of 37 with 4 pieces places them at 37, 41.5, 46 and 50.5.
			blackLineStartingDistance += blackLineSeperation;

			// Pieces nearer than 24 are skipped, so a wall clamped to 20 with one piece spawns
			// nothing.
			if(blackLineStartingDistance - blackLineSeperation < 24)
				continue;

			SpawnParam param = getNextSingleSpawnParam(blackLineStartingDistance-blackLineSeperation,false,blackLineAngle,blackLineType,blackLineScale,false,false, true, false);

			if(param != null){
				GameObject objToSpawn = getNextObstacle();
				if(objToSpawn) {

					
					objToSpawn.GetComponent<Obstacle>().spawn(param, false);
				}
			}
			if(staticTallWall)
			{
				blackLineStartingDistance += blackLineSeperation *2;
			}
		}
		
		// Clears the wall flags before advancing the angle, so the next ordinary spawn does not
		// inherit black or forced movement.
		groupMovement = GroupMovement.NONE;
		blackWall = false;

		spawnBlackLine = false;

		lastBlackLineID = idCounter;

		UpdateNextSpawnParams();
	}

	//returns the next SpawnParam, making sure white spaces are spawned
	private SpawnParam getNextGroupSpawnParam()
	{
		// useProbParams only lasts while a group has spawns left.
		if(spawnsLeftInGroup <= 0)
			useProbParams = false;
		// Large black group: from id 10, on a roll above 90, and more than 10 ids after the
		// previous group ended. All members are black, the shape is fixed for the group, and
		// vertical movement and spin chances are rolled once.
		if(idCounter >= 10 && spawnsLeftInGroup <= 0 && pRNG.Range(0,100) > 90 && idCounter - lastBlackGroupID > 10)
		{
			probParams.probSuperBlack = 1;
			probParams.useDistance = -1;
			int typeRoll = pRNG.Range(0,100);
			if(typeRoll < 33)
				probParams.type = SpawnParam.ObstacleType.CIRCLE;
			else if(typeRoll < 66)
				probParams.type = SpawnParam.ObstacleType.SQUARE;
			else
				probParams.type = SpawnParam.ObstacleType.TRIANGLE;
			probParams.probVertMovement = pRNG.Range(0.0f,1.0f);
			probParams.probHorizMovement = 0;
			if(probParams.type == SpawnParam.ObstacleType.CIRCLE || probParams.type == SpawnParam.ObstacleType.SQUARE)
			{
				probParams.minScale = 2.25f;
				probParams.maxScale = 3.75f;
			}
			else
			{
				probParams.minScale = 1.6875f;
				probParams.maxScale = 2.8125f;
			}
			noWhiteGroup = true;
			useProbParams = true;

			float dist = idCounter;
			if(dist > 300)
				dist = 300;
			if(dist < 0)
				dist = 0;
			 
			// The cap on group size grows from 3 at id 0 to 11 at id 300 and above; the actual
			// size is drawn between 3 and that cap.
			int spawnCount = (int) ExtensionMethods.convertToRange(dist,0,300,3,11);

			spawnsLeftInGroup = pRNG.Range(3,spawnCount,true);

			// Records where the group will end, so the 10-id gap is measured from its last member.
			lastBlackGroupID = idCounter + spawnsLeftInGroup;
			probParams.probAngularVel = pRNG.Range(0f,.75f);
			probParams.spawnAngleDiff = 45;
			//randomize angular velocity and spawnAngleDiff
			probParams.probAllBlack = 0;
		}
		// Structured black group. It cannot follow the previous block in the same call, because
		// that block leaves spawnsLeftInGroup above zero.
		if(idCounter >= 20&& 
		   spawnsLeftInGroup <= 0 
			&& pRNG.Range(0,100) > 80 
			&& idCounter - lastBlackGroupID > 10
			&& idCounter - lastShooterID > 5)
		{
			probParams.probSuperBlack = 1;
			probParams.probAllBlack = 1;

			int r = pRNG.Range(0,100);
			// Picks a column of black circles unless the roll is 50 or more, no row came in the
			// last 10 ids and id is at least 75. Otherwise it places a row of three all-black
			// squares at a shared distance of 30–35.
			if(r < 50 || (idCounter - lastBlackRowID < 10 || idCounter < 75))
			{
				probParams.type = SpawnParam.ObstacleType.CIRCLE;
				probParams.probAllBlack = 0;
				probParams.useDistance = -1;
				spawnsLeftInGroup = pRNG.Range(3,8);
			}
			else
			{

				probParams.type = SpawnParam.ObstacleType.SQUARE;
				probParams.probAllBlack = 1;
				probParams.useDistance = pRNG.Range(30f,35f);
				spawnsLeftInGroup = 3;
				lastBlackRowID = idCounter + spawnsLeftInGroup;

			}
			probParams.probVertMovement = .5f;
			probParams.minScale = 1.75f;
			probParams.maxScale = 1.75f;
			noWhiteGroup = true;
			useProbParams = true;

			lastBlackGroupID = idCounter + spawnsLeftInGroup;
			probParams.probAngularVel = 0;
			probParams.spawnAngleDiff = 0;
		}
		else if(!spawnBlackLine)
		{
			// Only once chanceOfSuperBlack exceeds 0.25, which the ramp reaches at id 22 (0.254;
			// id 21 gives 0.247).
			if(idCounter >= 10&& spawnsLeftInGroup <= 0 && chanceOfSuperBlack > .25f)
			{
				// A roll above 94 starts a short vertically moving ladder of ordinary spawns.
				if(pRNG.Range(0,100) > 94)
				{
					groupMovement = GroupMovement.VERTICAL;
					orbLadderDist = lastSpawnParam.distance;
					spawnsLeftInGroup = pRNG.Range(3,6,true);
				}
				else if(idCounter - lastBlackLineID > 6 && !lastSpawnParam.superBlack
					&& idCounter - lastShooterID > 3
					)
				{


					// A black tube line needs a static previous spawn and chance of at least 0.5
					// (id 58 onward), plus a roll above 75. It then runs for two more spawns,
					// 12–15 apart, starting 4 beyond the last spawn.
					if(lastSpawnParam.movementSpeed.sqrMagnitude < .00001f && 
						lastSpawnParam.movementLength.sqrMagnitude < .00001f
						&& chanceOfSuperBlack >= .5f
						&& pRNG.Range(0,100) > 75
					)
					{
							groupMovement = GroupMovement.NONE;
							spawnBlackLine = true;
							spawnsLeftInGroup = 2;
							blackLineAngle = nextSpawnAngle;
							blackLineStartingDistance = lastSpawnParam.distance + 4;
							lastBlackLineID = idCounter;
							blackLineScale = 2;
							blackLineType = SpawnParam.ObstacleType.TUBE;
							blackLineSeperation = pRNG.Range(12f,15f);
						
					}
					else
					{
						// A worth-extra orb within the last 3 ids gets the static tall wall;
						// otherwise the wall moves. Both need 5 ids since the last line.
						if(idCounter - lastWorthExtraID >= 0
							&& idCounter - lastWorthExtraID < 3)
						{
							if(idCounter - lastBlackLineID >= 5){
								SpawnBlackWall(true);
							}
						}
						else
						{
							if(idCounter - lastBlackLineID >= 5)
							{
								SpawnBlackWall(false);
							}
						}
					}
				}

			}
		}

		// Nothing group-like is running, so the group state is reset. A black line that just ended
		// forces the next single spawn white and advances the angle, since line pieces did not.
		if(idCounter < 10 || lastSpawnParam == null || spawnsLeftInGroup <= 0)
		{
			groupMovement = GroupMovement.NONE;
			groupType = SpawnParam.ObstacleType.NONE;
			noWhiteGroup = false;
			useProbParams = false;
			probParams.useDistance = -1;

			bool reloadLastSpawnParamForWhiteOrb = false;
			if(spawnBlackLine)
			{
				reloadLastSpawnParamForWhiteOrb = true;
				spawnBlackLine = false;
				blackWall = false;
				UpdateNextSpawnParams();
			}
			return getNextSingleSpawnParam(-1,reloadLastSpawnParamForWhiteOrb,-1, 
				SpawnParam.ObstacleType.NONE,-1,false,false, true, false);
		}
		else
		{
			// Inside a group: line pieces share one angle and step outward by the separation, prob
			// groups use probParams, and ladders use the normal generator under groupMovement.
			spawnsLeftInGroup--;
			if(spawnBlackLine)
			{
				if(!blackWall)
					groupMovement = GroupMovement.NONE;
				
				blackLineStartingDistance += blackLineSeperation;
				
				return getNextSingleSpawnParam(blackLineStartingDistance-blackLineSeperation,false,blackLineAngle,blackLineType,blackLineScale,false,false, true, false);
			}
			else if(useProbParams)
				return getNextSingleSpawnParamFromProb(probParams);
			else
				return getNextSingleSpawnParam(-1,false,-1, 
				SpawnParam.ObstacleType.NONE,-1,false,false, true, false);
		}


	}

	/// <summary>
	/// True with probability about p. Because the draw lies between 0.00001 and 0.9999, p = 1
	/// always passes and p = 0 never does.
	/// </summary>
	private bool calcProb(float p)
	{
		float min = .00001f;
		float max = .9999f;
		if(pRNG.Range(min,max)< p)
		{
			return true;

		}
		else return false;
	}

	/// <summary>
	/// Builds one obstacle purely from a probability profile. Unlike getNextSingleSpawnParam it
	/// does no overlap check, so it never returns null.
	/// </summary>
	private SpawnParam getNextSingleSpawnParamFromProb(SpawnParamProb prob)
	{
		SpawnParam p = new SpawnParam();
		p.id = ++idCounter;
		p.forceWorthExtra = false;
		p.type = prob.type;
		if(p.type == SpawnParam.ObstacleType.NONE)
		{
			// With no fixed type, the 0–100 roll is split into quarters across circle, square,
			// triangle and tube.
			float r = pRNG.Range(0,100);
			if(r < 25)
				p.type = SpawnParam.ObstacleType.CIRCLE;
			else if(r < 50)
				p.type = SpawnParam.ObstacleType.SQUARE;
			else if(r < 75)
				p.type = SpawnParam.ObstacleType.TRIANGLE;
			else p.type = SpawnParam.ObstacleType.TUBE;
		}

		p.rotationalVelocityAroundPath = 0;
		p.superBlack = calcProb(prob.probSuperBlack);
		if(p.superBlack)
		{
			p.allBlack = calcProb(prob.probAllBlack);
		}
		p.angularVelocity = new Vector3(0,0,0);
		if(calcProb(prob.probAngularVel))
		{
			p.angularVelocity = new Vector3(0,0,1);
		}
		float offset = pRNG.Range(prob.minScale,prob.maxScale);
		p.scale = new Vector3(offset,offset,1f); 


		if(p.type == SpawnParam.ObstacleType.TUBE)
		{
			//make tunnel length smaller
			float maxTubeScale = 2.35f;
			if(p.scale.x > maxTubeScale)
			{
				p.scale = new Vector3(maxTubeScale,maxTubeScale,1f);
			}
		}

		p.spawnAngle = nextSpawnAngle;
		if(prob.useDistance > 0)
		{
			p.distance = prob.useDistance;
		}
		else{
			// A useDistance of zero or below means a random distance of 21.5–35.
			p.distance = pRNG.Range(21.5f,35);
		}
		float x = Mathf.Sin (Mathf.Deg2Rad * p.spawnAngle) * p.distance;
		float y = Mathf.Cos (Mathf.Deg2Rad * p.spawnAngle) * p.distance;
		p.pos = new Vector3(x,y,0);

		if(calcProb(prob.probVertMovement))
		{
			p.movementLength = new Vector2(0,4);
			p.movementSpeed = new Vector2(0,.03f);
		}
		else if(calcProb(prob.probHorizMovement))
		{
			p.movementLength = new Vector2(5,0);
			p.movementSpeed = new Vector2(.03f,0);
		}

		// The obstacle faces the center (spawn angle + 180), jittered by ±spawnAngleDiff and
		// wrapped once; spawn angle 300 gives 480, then 120.
		p.obstacleAngle = p.spawnAngle + 180f;
		p.obstacleAngle += pRNG.Range(-prob.spawnAngleDiff,prob.spawnAngleDiff);
		if(p.obstacleAngle > 360)
			p.obstacleAngle -= 360;

		// Only vertical movers get a guide line.
		if(p.movementLength.y > 0 && p.movementSpeed.y != 0)
		{
			p.lineObject = createLineObject(p);
		}

		lastSpawnParam = p;

		UpdateNextSpawnParams();

		return p;
	}

	//if no forced values, then randomize values for spawnParam
	private SpawnParam getNextSingleSpawnParam(float distance = -1, bool forceWhite = false, float angle = -1, 
		SpawnParam.ObstacleType type = SpawnParam.ObstacleType.NONE, float size = -1, 
		bool forceWorthExtra = false, bool forceNoMovement = false, bool updateSpawnParam = true, bool bottomWhiteSaftey = false)
	{
		// The id is taken first and is given back by the caller when this returns null, or at the
		// end here for worth-extra orbs, so ids stay dense.
		SpawnParam param = new SpawnParam();
		
		param.id = ++idCounter;
		if(forceWorthExtra)
			param.forceWorthExtra = true;
		else
			param.forceWorthExtra = false;
		// An explicit angle above 360 is wrapped; -1 still means use nextSpawnAngle.
		if(angle > 360)
			angle %= 360;
		
		
		param.type = SpawnParam.ObstacleType.CIRCLE;

		param.rotationalVelocityAroundPath = 0;


		param.superBlack = shouldBeSuperBlack;
		if(idCounter < 4)
		{
			param.superBlack = false;
		}

		// Only a positive explicit angle marks line and wall pieces black; an explicit angle of
		// exactly 0 does not.
		if(angle > 0)
		{
			if(spawnBlackLine || blackWall)
			{
				param.superBlack = true;
			}
		}

		if(forceWhite)
		{
			param.superBlack = false;
		}

		if(param.superBlack)
		{
			
			 
			if(type != SpawnParam.ObstacleType.NONE)
			{
				param.type = type;
			}
			else if(groupType != SpawnParam.ObstacleType.NONE)
			{
				param.type = groupType;
			}
			else
			{
				// The roll is checked against the ascending weights in turn, and the
				// largest-weight type also catches everything above. Example: weights 5, 12, 20,
				// 40 and roll 15 pick probs[2]; a roll of 45 picks probs[3].
				int r = pRNG.Range(0,50, true);


				if(r < probs[0].p)
					param.type = probs[0].type;
				else if(r < probs[1].p)
					param.type = probs[1].type;
				else if(r < probs[2].p)
					param.type = probs[2].type;
				else if(r < probs[3].p)
					param.type = probs[3].type;
				else param.type = probs[3].type;
			}

			if(!blackWall)
			{
				if(spawnBlackLine)
				{
					//blackLine ? Alternate rotation?
					if(idCounter % 2 == 0)
					{
						param.angularVelocity = new Vector3(0,0,-1);
					}
					else
					{
						param.angularVelocity = new Vector3(0,0,1);
					}
				}
				else
				{
					param.angularVelocity = new Vector3(0,0,pRNG.Range(-1.25f,1.25f));
				}
			}
			//randomize angular velocity
		}

		// From id 101, on a roll above 85, spawning white and away from lines and recent rows and
		// shooters, it also places a triangle shooter 5 degrees past the spawn angle.
		if(idCounter - lastShooterID > 7 && 
			idCounter > 100 && 
			!spawnBlackLine
			&& !param.superBlack
			&& idCounter - lastBlackRowID > 5
			 && chanceOfSuperBlack >= .25f
			&& pRNG.Range(0,100) > 85
			)
		{
			lastShooterID = idCounter;

			createBlackTriangleShooter(nextSpawnAngle + 5);
		}

		//need to have it set to false in case spawnblackline crosses over
		param.allBlack = false;
		if(spawnBlackLine && param.superBlack)
		{
			param.allBlack = true;
		}

		//swingy square
		if(!param.allBlack && param.superBlack && idCounter > 200 && pRNG.Range(0,100)> 50)
		{
			param.allBlack = true;
			param.type = SpawnParam.ObstacleType.SQUARE;
			param.angularVelocity = new Vector3(0,0,2);
		}

		if(!forceNoMovement)
		{

			// Random movement starts after STEPS_AHEAD ids and stays off near black lines. Here
			// distance is the parameter, so horizontal sliding on a roll above 95 only happens
			// when no distance was forced.
			if(idCounter > STEPS_AHEAD && !spawnBlackLine && idCounter - lastBlackLineID > 3)
			{
				//this part is for randomized movements group black

				if(groupMovement == GroupMovement.NONE)
				{
					int r = pRNG.Range(0,100);
					if(r > 80 && !param.superBlack)
					{

						if(r > 95 && distance == -1)
						{
							param.movementLength = new Vector2(5,0);
							param.movementSpeed = new Vector2(.025f,0);
						}
						else
						{
							param.movementLength = new Vector2(0,4);
							param.movementSpeed = new Vector2(0,.03f);
						}

						
					}
				}
				else if(groupMovement == GroupMovement.HORIZONTAL)
				{
					param.movementLength = new Vector2(5,0);
					param.movementSpeed = new Vector2(.025f,0);
				}
				else if(groupMovement == GroupMovement.VERTICAL)
				{
					param.movementLength = new Vector2(0,4);
					param.movementSpeed = new Vector2(0,.03f);
				}
			}

			if(blackWall && groupMovement == GroupMovement.VERTICAL)
			{
				param.movementLength = new Vector2(0,4);
				param.movementSpeed = new Vector2(0,.03f);
			}
		}
		// Group movement also reaches spawns that used forceNoMovement, such as wall pieces; only
		// safety orbs are exempt.
		if(!bottomWhiteSaftey)
		{
			if(groupMovement == GroupMovement.HORIZONTAL)
			{
				param.movementLength = new Vector2(5,0);
				param.movementSpeed = new Vector2(.03f,0);
			}
			else if(groupMovement == GroupMovement.VERTICAL)
			{
				param.movementLength = new Vector2(0,4);
				param.movementSpeed = new Vector2(0,.03f);
			}
		}
		
		// The first spawn always sits at 23, so the opening is the same in every run.
		if(idCounter == 1)
		{
			param.distance = 23f;
		}
		else{
			if(distance >= 0)
			{
				param.distance = distance;
			}
			else{
				param.distance = pRNG.Range(22f,35);
			}

			// Limits how far out a white obstacle can jump. With the last white at 24 and a roll
			// of 33, it lands at 34.
			if(spawnsLeftInGroup <= 0 && 
				!forceWorthExtra &&
				lastSpawnParam != null && 
				!lastSpawnParam.forceWorthExtra && 
				!param.superBlack &&
				lastWhiteDistance > 0 &&
				param.distance - lastWhiteDistance > 10)
			{
				param.distance = lastWhiteDistance + 10;
			}
		}

		
		

		if(angle < 0)
		{
			param.spawnAngle = nextSpawnAngle;
		}
		else
			param.spawnAngle = angle;

		if(size <= 0){
			float offset = pRNG.Range(2f,3.5f);
			param.scale = new Vector3(offset,offset,1f); 
		}
		else{
			param.scale = new Vector3(size,size,1f); 
		}
		if(param.type == SpawnParam.ObstacleType.TUBE)
		{
			//make tunnel length smaller
			float maxTubeScale = 2.35f;
			if(param.scale.x > maxTubeScale)
			{
				param.scale = new Vector3(maxTubeScale,maxTubeScale,1f);
			}
		}
		
		float x = Mathf.Sin (Mathf.Deg2Rad * param.spawnAngle) * param.distance;
		float y = Mathf.Cos (Mathf.Deg2Rad * param.spawnAngle) * param.distance;
		param.pos = new Vector3(x,y,0);

		 
		// Sometimes swaps a lone black obstacle for a black square that swings sideways, at most
		// once every 4 ids. It reads lastSpawnParam, which earlier spawns have set by the time
		// idCounter exceeds 10.
		if(param.superBlack && !param.allBlack && idCounter > 10 && chanceOfSuperBlack > 0 && !spawnBlackLine && !blackWall
			&& !lastSpawnParam.superBlack &&
			idCounter - lastSwingSquareID > 3
			&& pRNG.Range(0f,100f) > 50)
		{
			param.scale = new Vector3(2,2,1);
			param.angularVelocity = new Vector3(0,0,2);
			param.type = SpawnParam.ObstacleType.SQUARE;
			param.movementLength = new Vector2(6,0);
			param.movementSpeed = new Vector2(.025f,0);
			lastSwingSquareID = idCounter;
		}

		// A black obstacle that would overlap something is dropped before lastSpawnParam or the
		// angle change, so _spawn can retry at the same angle.
		if(param.superBlack && !spawnedInEmptySpace(param))
		{
			return null;
		}
		
		if(!bottomWhiteSaftey)
		{
			lastSpawnParam = param;
			if(!param.superBlack && !param.forceWorthExtra)
				lastWhiteDistance = param.distance;
			// The remembered white distance is capped at 35, so the 10-unit limit above allows at
			// most 45.
			if(lastWhiteDistance > 35)
				lastWhiteDistance = 35;
		}
		

		// Line pieces, worth-extra orbs and safety orbs do not move the spawn angle; their callers
		// advance it.
		if(!spawnBlackLine && 
			!forceWorthExtra && 
			updateSpawnParam)
			UpdateNextSpawnParams();

		if(forceWorthExtra)
		{
			idCounter--;
		}

		// After more than 12 ids without a worth-extra orb, white spawns at 22 or beyond may
		// become one. The gap, clamped to 7–50, maps from 1 down to a floor that itself falls from
		// 0.1 to 0.75 over ids 0–400. A draw above that value marks the orb. The vertical movement
		// is applied whether or not it is marked.
		if(!param.superBlack && (idCounter - lastWorthExtraID > 12) && param.distance >= 22)
		{
			float max = idCounter - lastWorthExtraID;
			if(max < 7)
				max = 7;
			if(max > 50)
				max = 50;

			float max2 = idCounter;
			if(max2 > 400)
				max2 = 400;
			
			float newMax2 = ExtensionMethods.convertToRange (max2,0,400,.1f,.75f);
			max = (ExtensionMethods.convertToRange(max,7,50,1,newMax2));

			if(pRNG.Range(0f,1f) > max && !forceWhite)
			{
				param.forceWorthExtra = true;
				lastWorthExtraID = idCounter;
			}
			param.movementLength = new Vector2(0,4);
			param.movementSpeed = new Vector2(0,.03f);
		}
		  
		if(param.movementLength.y > 0 && param.movementSpeed.y != 0)
		{
			param.lineObject = createLineObject(param);
		}
		return param;
	}

	/// <summary>
	/// Draws the radial track of a vertical mover; distance 30 with movement length 4 runs from 26
	/// to 34 along the spawn angle. Returns null when the line pool is empty.
	/// </summary>
	LineObject createLineObject(SpawnParam p)
	{
		GameObject obj = null;
		PoolManager.linePool.TryGetNextObject(Vector3.zero, Quaternion.identity, out obj, true);
		if(obj)
		{
			obj.transform.position = Vector3.zero;

			LineRenderer lineRenderer = obj.GetComponent<LineRenderer>();
			
			lineRenderer.positionCount = 2;

			lineRenderer.SetPosition(0, getPos(p.spawnAngle, p.distance - p.movementLength.y));
			lineRenderer.SetPosition(1, getPos(p.spawnAngle, p.distance + p.movementLength.y));
			 return obj.GetComponent<LineRenderer>().GetComponent<LineObject>();
		}
		return null;
	}
	/// <summary>
	/// Same polar convention as the spawn code: the angle is clockwise from +Y in degrees.
	/// </summary>
	Vector2 getPos(float angle, float distance)
	{
		float x = Mathf.Sin (Mathf.Deg2Rad * angle) * distance;
		float y = Mathf.Cos (Mathf.Deg2Rad * angle) * distance;
		return new Vector2(x,y);
	}
	 
	private GameObject getNextObstacle()
	{
		GameObject obj = null;
		 
		PoolManager.obstaclePool.TryGetNextObject(Vector3.zero, Quaternion.identity, out obj, true);
		
		return obj;
	}

	 
	 
	/// <summary>
	/// Spawns the next main obstacle. When the parameter is null or the pool is empty, the id is
	/// handed back so the next attempt reuses it.
	/// </summary>
	void _spawn()
	{

		SpawnParam p = getNextGroupSpawnParam();


		if(p != null)
		{
			GameObject objToSpawn = getNextObstacle();
			if(objToSpawn) {
				timeSinceLastSpawn = 0;
				objToSpawn.GetComponent<Obstacle>().spawn(p, false);
			}
			else
			{
				Debug.LogError("could not spawn new obstacle from Pool");
				idCounter--;
			}
		}
		else
		{
			//do not create param -- TRY AGAIN next frame
			idCounter--;
		}
	}
	/// <summary>
	/// The main spawn must come first, because the safety orb checks its own angle against the
	/// just-advanced main angle.
	/// </summary>
	private void spawnNewObstacle()
	{
		_spawn();
		SpawnBottomWhiteOrb();
	}

	public void SetObstacleInactive(GameObject obj)
	{
		obj.SetActive(false);
	}

	/// <summary>
	/// Brings the signed angle from +Y into 0–360 so it matches spawnAngle.
	/// </summary>
	float getAngleFromPos(Vector3 pos)
	{
		float angle = ObstacleManager.AngleSigned( new Vector3(0,1,0), pos, new Vector3(0,0,-1f));
		if(angle < 0)
			angle += 360;
		else if(angle > 360)
			angle -= 360;
		return angle;
	}

	  /// <summary>
	  /// Shortest angular distance in 0–180; 350 and 10 give 340, then 360 - 340 = 20.
	  /// </summary>
	  int angleDiff(int alpha, int beta)
	{
	    int diff = (Mathf.Abs(beta - alpha)) % 360;
	    int distance = diff > 180 ? 360 - diff : diff;
	    return distance;
	}

	 

	/// <summary>
	/// Spawns until the next spawn angle is at least 100 degrees from the player along the shorter
	/// arc. Example: with the player at 0 and the spawn angle at 60, four 10-degree advances reach
	/// 100. A null parameter leaves the angle unchanged, so the loop tries again with fresh random
	/// draws.
	/// </summary>
	void updateSpawnBasedOnPlayerAngle()
	{
		
		int playerAngle = (int)player.playerAngle;
		 
		int spawnAngle = (int) nextSpawnAngle;

		float diff= angleDiff(playerAngle,spawnAngle);
		

		while( diff < 100)
		{

			spawnNewObstacle();
			spawnAngle = (int) nextSpawnAngle;
			 
			diff = angleDiff(playerAngle,spawnAngle);
			 
		}
	}

	/// <summary>
	/// Returns an exploded obstacle to the pool by deactivating it; a missing Obstacle component is
	/// logged but the object is still deactivated.
	/// </summary>
	void OnObstacleExploded(GameEventType.ObstacleExploded e)
	{
		
		if(e.obstacle)
		{
			int id = -1;
			Obstacle o = e.obstacle.GetComponent<Obstacle>();
			if(o)
			{
				id = o.mId;
			}
			else
			{
				Debug.LogError("OnObstacleExploded: Obstacle component is null");
			}
			SetObstacleInactive(e.obstacle);
		}
		else
		{
			Debug.LogError("Obstacle in OnObstacleExploded event is a null object");
		}
	}

	public bool decideExtraPoints()
	{

		 	return false ;
	}
	void Start()
	{
		player = GameObject.Find("Player").GetComponent<Player>();
	}

	/// <summary>
	/// True for null, empty or all-whitespace strings.
	/// </summary>
	private bool IsNullOrWhiteSpace(string value)
	{
	    if (value != null)
	    {
	        for (int i = 0; i < value.Length; i++)
	        {
	            if (!char.IsWhiteSpace(value[i]))
	            {
	                return false;
	            }
	        }
	    }

	    return true;
	}

	/// <summary>
	/// Adds one leaderboard row below the previous rows; child 0 holds the score text and child 1
	/// the row background. The third row (numEntries 2) sits at y = -3.2, reads "3. name" and gets
	/// 15% opacity.
	/// </summary>
	void AddEntry(string playerName, int score, bool isThisUser)
	{
		GameObject entry = Instantiate(ScoreboardEntryPrefab, EntryList.transform) as GameObject;

		if(isThisUser)
		{
			// For the current user, a stored non-blank name replaces the passed-in name.
			string name = EncryptedPlayerPrefs.GetString("player-name", string.Empty);
			if(name != null && name.Length > 0 && !IsNullOrWhiteSpace(name))
				playerName = name;
		}
		entry.GetComponent<RectTransform>().anchoredPosition = new Vector3(-2.3f,-numEntries*SPACING);
		entry.transform.GetComponent<TextMeshProUGUI>().text = (numEntries+1).ToString() + ". " + playerName;

		entry.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = score.ToString();

		//even -> 15% opacity
		//odd -> 30% opacity
		float opacity = .3f;
		if(numEntries % 2 == 0)
		{
			opacity = .15f;
		}

		Color c = entry.transform.GetChild(1).GetComponent<SpriteRenderer>().color;
		entry.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(c.r,c.g,c.b,opacity);

		entry.SetActive(true);
  		numEntries++;
	}

	/// <summary>
	/// Shows the world-space leaderboard only when there is at least one entry, capped at five.
	/// </summary>
	void UpdateWorldSpaceScoreboard()
	{
		int num = 0;

		if(num > 5)
			num = 5;

		if(num == 0)
		{
			worldSpaceLeaderboard.SetActive(false);
		}
		else{
			worldSpaceLeaderboard.SetActive(true);
		}
	}

	void OnGameStarted(GameEventType.GameStartedEvent e)
	{
		// Created before the daily check, so the group code always finds a profile.
		probParams = new SpawnParamProb();
		if(!GameManager.playingDaily)
		{
			return;
		}

		chanceOfSuperBlack = .1f;

		if(!player) player = GameObject.Find("Player").GetComponent<Player>();
		Obstacle.zSort = 0;
		pauseIcon.SetActive(false);
		lineToPlayer.SetActive(false);
		tapToStart.gameObject.SetActive(true);

		worldSpaceLeaderboard.SetActive(true);
		worldSpaceTouramentNumber.SetActive(true);

		UpdateWorldSpaceScoreboard();

		Player.MedalType medalWon = player.medalAchievedThisTournament();
		if(medalWon == Player.MedalType.BRONZE)
		{
			worldSpaceStar1.sprite = SpriteManager.Instance.filledStar;
		}
		else if(medalWon == Player.MedalType.SILVER)
		{
			worldSpaceStar1.sprite = SpriteManager.Instance.filledStar;
			worldSpaceStar2.sprite = SpriteManager.Instance.filledStar;
	
		}
		else if(medalWon == Player.MedalType.GOLD)
		{
			worldSpaceStar1.sprite = SpriteManager.Instance.filledStar;
			worldSpaceStar2.sprite = SpriteManager.Instance.filledStar;
			worldSpaceStar3.sprite = SpriteManager.Instance.filledStar;

		}

		int month = DateTime.UtcNow.Month;
		int day = DateTime.UtcNow.Day;
		int year = DateTime.UtcNow.Year;
		TournamentID.text = month + "." + day + "." + year;

		GameObject furthestDistanceText = GameObject.Find("FurthestDistance");
		if(furthestDistanceText)
			furthestDistanceText.SetActive(false);

		idCounter = 0;

		// The seed joins the day, year and month digits; with a four-digit year that is at most
		// eight digits, which fits in an int.
		string dateSeed = string.Empty + day + year + month;
		if(currentSeed != Int32.Parse(dateSeed))
		{
		currentSeed = Int32.Parse(dateSeed);
		}
		// Every draw after this point comes from this seed. The background pick, initProbs and the
		// first 16 spawns consume it in that order, which is what keeps the course identical
		// across devices.
		pRNG = new MTRandom(currentSeed);


		BackgroundColorManager bkgManager = GameObject.Find("Main").GetComponent<BackgroundColorManager>();
		if(bkgManager)
		{
			bkgManager.setColorIndex(pRNG.Range(0,bkgManager.BackgroundColors.Length -1));
		}

		initProbs();
		EventManager.Instance.AddListener<GameEventType.ObstacleExploded>(OnObstacleExploded);
		EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>(OnPlayerDied);
		
		// Initialises the first 200 pooled obstacles once per component lifetime.
		if(_needsInitilization)
		{
			GameObject obj = null;
			for(int i = 0; i < 200; i++)
			{
				
				obj = PoolManager.obstaclePool.AvailableObjects[i];
				if(obj)
					obj.GetComponent<Obstacle>().init();
			}

			_needsInitilization = false;
		}

		// Pre-spawns 16 obstacles so the track ahead is filled before play begins.
		for(int i = 0; i < 16; i++){
			spawnNewObstacle();
		}

		Time.timeScale = 0f;
		// startedPlaying is set here, so Update starts angle-driven spawning on the next frame.
		startedPlaying = true;

		Time.timeScale = 1f;
		tapToStart.gameObject.SetActive(false);
		lineToPlayer.SetActive(true);
		pauseIcon.SetActive(true);
	}
	/// <summary>
	/// A type and its weight from initProbs, used as a threshold in the type cascade.
	/// </summary>
	class Prob{
		public int p;
		public SpawnParam.ObstacleType type;

	}
	/// <summary>
	/// While a black group runs, this lets black spawns follow each other instead of alternating
	/// with white.
	/// </summary>
	private bool noWhiteGroup = false;
	/// <summary>
	/// Probability profile for getNextSingleSpawnParamFromProb. The defaults give a random type at
	/// scale 1, no movement, no spin, never black and a random distance.
	/// </summary>
	public class SpawnParamProb
	{
		public float probVertMovement;
		public float probHorizMovement;
		public float minScale;
		public float maxScale;
		public SpawnParam.ObstacleType type = SpawnParam.ObstacleType.NONE;
		public float probAngularVel;
		public float probSuperBlack;
		public float probAllBlack;
		public float spawnAngleDiff;
		public float useDistance = -1;

		public SpawnParamProb()
		{
			this.probVertMovement = 0;
			this.probHorizMovement = 0;
			this.minScale = 1;
			this.maxScale = 1;
			this.type = SpawnParam.ObstacleType.NONE;
			this.probAngularVel = 0;
			this.probSuperBlack = 0;
			this.probAllBlack = 0;
			this.spawnAngleDiff = 0;
			this.useDistance = -1;
		}
	}

	void Awake()
	{
		// Subscribing in Awake means the start event is heard even if it fires before Start.
		EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);


	}

	void Update()
	{
		timeSinceLastSpawn += Time.deltaTime;
		if(startedPlaying){
			updateSpawnBasedOnPlayerAngle();
	 	}
		



		if(GameManager.playingDaily && Time.timeScale == 0 && !startedPlaying)
		{
			if (Input.GetKeyDown(KeyCode.Q) || Input.touchCount > 0)
			{
				// Tap or Q starts a daily run paused at time scale 0, unpausing it and switching
				// the HUD from the prompt to the pause icon and player line.
				startedPlaying = true;
				Time.timeScale = 1;
				EventManager.Instance.TriggerEvent(new GameEventType.TappedToStart());
				tapToStart.gameObject.SetActive(false);
				lineToPlayer.SetActive(true);
				pauseIcon.SetActive(true);
			}

		}

		//only hide leaderboard if AFTER the first turn
		if((worldSpaceLeaderboard.activeInHierarchy || worldSpaceTouramentNumber.activeInHierarchy)){
				// The header hides once the player's angle passes 180, half a lap in.
				if(player.playerAngle > 180)
				{
					worldSpaceLeaderboard.SetActive(false);
					worldSpaceTouramentNumber.SetActive(false);
			}
		}
	}
}
