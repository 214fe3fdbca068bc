/*
 * Spawns powerup pickups from a pool on a timer, except in daily mode and the main menu; in the
 * tutorial it waits until TutorialManager allows it. Types come from a shuffled list of the first
 * seven effect values, read in order, with a random chance of Explosion taken first.
 * Collected-powerup events lower the available count and re-arm spawning. Start registers the
 * listeners and builds the list, and ChooseRandomPowerup reads that list.
 */
using UnityEngine;

public class PickupManager : MonoBehaviour {

	private const bool FORCE_MUSHROOM_POWERUP = false;

	/// <summary>
	/// Static, so every PickupManager shares one order, which is refilled and reshuffled whenever
	/// any instance runs Start.
	/// </summary>
	private static Pickup.EffectType[] types = new Pickup.EffectType[7];
	private bool spawnCloser;
	/// <summary>
	/// Cap on the available count; the forced spawn after 2 s stops once the count reaches 12.
	/// </summary>
	public const int MAX_POWERUPS_AVAILABLE = 12;
	public const int NUM_TYPES = 7;

    public PickupManager()
    {
        timeSinceLastPowerupSpawned = 0f;
        timeSinceLastPowerupCollected = 0f;
        numPowerupsAvailable = 0;
    }


	private void reshuffle(Pickup.EffectType[] type)
	{
		// Knuth shuffle algorithm
		for (int t = 0; t < type.Length; t++ )
		{
			Pickup.EffectType tmp = type[t];
			// Random.Range with int arguments excludes its upper bound, so r lies between t and
			// the last index, and a slot may swap with itself.
			int r = Random.Range(t, type.Length);
			type[t] = type[r];
			type[r] = tmp;
		}
	}

	// Use this for initialization
	private void Start () {
		firstPowerup = true;
		tutorialManager = GameObject.Find("Main").GetComponent<TutorialManager>();
		EventManager.Instance.AddListener< GameEventType.JumpStarted > (OnJumpStarted);
		EventManager.Instance.AddListener< GameEventType.FinishedComboEvent > (OnComboFinished);
		EventManager.Instance.AddListener< GameEventType.PowerupCollectedEvent > (OnPowerupCollected);

		for (int t = 0; t < NUM_TYPES; t++)
		{
            // Fills the list with the enum values 0 through 6 in order, before the shuffle.
            types[t] = (Pickup.EffectType)t;
		}

		reshuffle (types);
	}

	private void OnPowerupCollected(GameEventType.PowerupCollectedEvent e)
	{
		// reset timer since no powerups have been collected (for the regular mode spawning)
		timeSinceLastPowerupCollected = 0f;
		// increment/decrement count
		numPowerupsAvailable--;
		// next time we have open space, spawn a new pickup
		readyToSpawnPowerup = true;
		// also update the spawn time for the tutorial mode
		nextPowerupSpawn += Random.Range(1.0f, 3.0f);
	}

	private void OnJumpStarted(GameEventType.JumpStarted e)
	{
		// if we didn't start our jump by colliding with an obstacle
		// then facts have changed and we are now ready to spawn a jump again
		if (!e.jumpStartedFromObstacle)
		{
			readyToSpawnJump = true;
		}
	}

	private void OnComboFinished(GameEventType.FinishedComboEvent e)
	{
	}

	Pickup.EffectType ChooseRandomPowerup()
	{
		// Random.Range(0, 100) gives 0..99, so 39 of every 100 draws pick Explosion. This branch
		// never picks it twice in a row, but the list below can still return that type if it holds
		// it.
		if (Random.Range(0, 100) > 60 && lastPowerupSpawned != Pickup.EffectType.Explosion)
		{
			return Pickup.EffectType.Explosion;
		}

		Pickup.EffectType ret = types[nextTypeIndex];
        // The index wraps to the start of the same order; the list is not reshuffled on wrap.
        if (++nextTypeIndex >= NUM_TYPES)
		{
			nextTypeIndex = 0;
		}

		return ret;
		
	}

	// processes spawning normal powerups outside of the tutorial
	private void processPowerupSpawning()
	{
        timeSinceLastPowerupSpawned += Time.deltaTime;
        timeSinceLastPowerupCollected += Time.deltaTime;

        if (nextPowerupSpawn > 0.0f)
		{
            nextPowerupSpawn -= Time.deltaTime;
		}

        // After more than 2 s without a spawn, and while under the cap, a spawn is forced at once
        // and the next pickup is asked to spawn closer.
        if (timeSinceLastPowerupSpawned > 2f && numPowerupsAvailable < MAX_POWERUPS_AVAILABLE)
        {
            readyToSpawnPowerup = true;
            nextPowerupSpawn = 0f;
            spawnCloser = true;
        }

        if (nextPowerupSpawn <= 0.0f && readyToSpawnPowerup)
		{
			spawnNewPickup(ChooseRandomPowerup());
			readyToSpawnPowerup = false;
			// The next regular spawn waits 1 to 3 s and also needs readyToSpawnPowerup set again,
			// either by a collection or by the 2 s rule.
			nextPowerupSpawn = Random.Range(1.0f, 3.0f);
            timeSinceLastPowerupSpawned = 0f;
            spawnCloser = false;
		}
	}
	
	// Update is called once per frame
	private void Update () {

	    // daily doesn't spawn powerups
	    if (GameManager.playingDaily)
	        return;

		if (GameManager.inMainMenu())
			return;

        if (!GameManager.tutorialModeOn())
        {
			processPowerupSpawning();
			return;
        }

		if (tutorialManager.readyToSpawnPoewerup())
        {
			processPowerupSpawning();
        }

	}
	
	private GameObject getInactivePickup()
	{
		GameObject pickup = null;
        PoolManager.pickupPool.TryGetNextObject(transform.position, Quaternion.identity, out pickup, false);
		return pickup;
	}

	private void spawnNewPickup(Pickup.EffectType type)
	{
		GameObject pickupObj = getInactivePickup();
		// With an empty pool nothing spawns and the count is unchanged, though the caller still
		// resets its timers.
		if (pickupObj == null)
			return;

		lastPowerupSpawned = type;

		if (type == Pickup.EffectType.None)
		{
            Debug.LogError("Attempting to spawn a Pickup of type None.");
			return;
		}

		numPowerupsAvailable++;

		// The first tutorial spawn is always a Star, whatever type was chosen.
		if (GameManager.tutorialModeOn() && firstPowerup)
        {
            firstPowerup = false;
			tutorialManager.powerupSpawned = true;
            pickupObj.GetComponent<Pickup>().setType(Pickup.EffectType.Star, spawnCloser, true, -1f, -1f);
            return;
        }
		pickupObj.GetComponent<Pickup>().setType(type, spawnCloser, false, -1f, -1f);
	}

	
	private float timeSinceLastPowerupSpawned;
	private float timeSinceLastPowerupCollected;

	private int numPowerupsAvailable;
	private float nextJumpSpawn = 2.0f;
	private bool readyToSpawnJump = true;

	private float nextPowerupSpawn = 1.0f;
	private bool readyToSpawnPowerup = true;
	private bool firstPowerup = true;
	private TutorialManager tutorialManager;

	private int nextTypeIndex;
	private Pickup.EffectType lastPowerupSpawned = Pickup.EffectType.None;
}
