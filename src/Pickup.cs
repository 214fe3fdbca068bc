/*
 * Places, animates and applies one pooled power-up on a circular field. setType picks a polar
 * spawn point, pushes it away from other active pickups through checkShortestDistance, may re-roll
 * the type, and sets the sprite. Update pulses, spins and fades the pickup in; in daily mode it
 * also moves it and expires it after the player passes. ApplyPickup deactivates it, raises
 * PowerupCollectedEvent and runs the matching PickupBehavior on the player. player, playerComp,
 * circlePath and tutorialManager are static, found by name once and shared by all pickups.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
	
	public enum EffectType {
		Magnet,
		Mushroom,
		MegaJump,
		Thunderbolt,
		Star,
		Explosion,
		BlackHole,
		None,
		Gravity
	};

	private const float MIN_SCALE_JUMP 				= 0.25f;
	private const float MAX_SCALE_JUMP 				= 0.5f;

	private const float MIN_SCALE_POWERUP 			= 1f;
	private const float MAX_SCALE_POWERUP 			= 1.5f;

	public const int NUM_JUMP_SPAWNS 				= 8;

	private static Player playerComp;
	static private GameObject player = null;
	/// <summary>
	/// Expiry timer for daily mode: -1 means not started, a positive value counts down, 0 means it
	/// has already expired.
	/// </summary>
	private float timeUntilExpires = -1;
	/// <summary>
	/// Spawn angle minus player angle; its sign tells autoRemoveFromSceneIfNeccessary whether the
	/// pickup started ahead of or behind the player.
	/// </summary>
	private float spawnPlayerAngleDiff;
	private float alpha;

	/// <summary>
	/// Oscillation phase for daily-mode movement, advanced each frame by movementSpeed.
	/// </summary>
	private float tempAngle;
	private EffectType type;
	private Vector3 movementLength;
	private Vector3 movementSpeed;
	/// <summary>
	/// Polar spawn position in degrees and units; checkShortestDistance rewrites mAngle, and setPos
	/// uses both.
	/// </summary>
	private float mAngle;
	private float mDist;
	static CirclePath circlePath;
	private static TutorialManager tutorialManager;
	SpriteRenderer sprite;

	/// <summary>
	/// Pulse phase; starting at -π/2 puts sin at -1, so the pulse begins at its minimum. setType's
	/// local a is a separate variable.
	/// </summary>
	float a = -Mathf.PI/2.0f;
	
	void Awake()
	{
		if(!tutorialManager)
		{
			tutorialManager = GameObject.Find("Main").GetComponent<TutorialManager>();
		}
		if( !player )
		{	
			player = GameObject.Find("Player");
			if( player )
				playerComp = player.GetComponent<Player>();
		}
	}
	
	void OnEnable() {
		if( !player ){
			player = GameObject.Find("Player");
			if( player )
				playerComp = player.GetComponent<Player>();
		}
		if(!circlePath)
		{
			circlePath = GameObject.Find("CirclePath").GetComponent<CirclePath>();
		}
	}
	
	/// <summary>
	/// Threshold is compared with sqrMagnitude, so it is a squared distance derived from the active
	/// count clamped to 0..12 and mapped between 115 and 60.
	/// </summary>
	Vector3 checkShortestDistance(float x, float y, float spawnDistance, int recursiveCount, int numComparisions) {

		Vector3 newPos = new Vector3(x, y, 0); //set newPos to be our newly generated spawn point
		float numPickups = PoolManager.pickupPool.ActiveObjectCount(); //count active pickups
		if (numPickups < 0) {
			numPickups = 0;
		} else if (numPickups > 12) {
			numPickups = 12;
		}
		float minDist = ExtensionMethods.convertToRange(numPickups, 0, 12, 115, 60);
		bool result = false;

		// Only the first 12 pool entries are checked, skipping this pickup itself.
		for (int i = 0; i < 12; i++) { //for all pickups in the pickup pool list
			GameObject p = PoolManager.pickupPool.ObjectList[i];
			if (p) { //if the pickup in the list exists
				if (p.activeInHierarchy) { //if a pickup in the list is active
					if ((int)p.GetInstanceID() != (int)gameObject.GetInstanceID()) {

						float dist = ((newPos - p.transform.position).sqrMagnitude);
						numComparisions++;
						if (dist < minDist) {
							result = true;
							break;
						}
					}
				}
			}
		}

		//if the generated pos is near ANY other pickup, we need to regenerate the spawn point and compare distances again
		//do this recursively
		if (result) {
			// On a clash the angle is re-rolled at the same distance and stored in mAngle, which
			// setType reads back.
			mAngle = Random.Range(0, 360);
			// Sin gives x and cos gives y, so angle 0 points up the +y axis and 90 points along
			// +x.
			x = FastMath.FastTrig.Sin(Mathf.Deg2Rad * mAngle) * spawnDistance;
			y = FastMath.FastTrig.Cos(Mathf.Deg2Rad * mAngle) * spawnDistance;

			recursiveCount++;
			// numComparisions accumulates across calls, so recursion stops once it passes 27, and
			// the last rolled point is returned even if still crowded.
			if (numComparisions <= 27) {
				return checkShortestDistance(x, y, spawnDistance, recursiveCount, numComparisions);
			} else {
				Debug.Log("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^ FAILED to find a good distance, numCompaisons > 27");
			}
		}
		return new Vector3(x, y, 0);
	}
	
	
	public void setType(EffectType et, bool spawnClose, bool spawnNextToPlayer = false, float useAngle = -1, float useDistance = -1) {
		tempAngle = 0;
		timeUntilExpires = -1;
		// With the default useAngle of -1 this is measured against -1.
		spawnPlayerAngleDiff = useAngle - playerComp.playerAngle;


		mDist = useDistance;
		
		alpha = 0;
		
		if (!sprite) {
			sprite = gameObject.GetComponentInChildren<SpriteRenderer>();
		}
		sprite.color = new Color(1, 1, 1, 0);
		sprite.transform.rotation = Quaternion.identity;

		type = et;
		float x, y;

		float a = 0;
		a = Random.Range(0, 360);
		float currentPlayerAngle = player.GetComponent<Player>().playerAngle;
		// The plain difference is used with no wraparound; a roll within 25° is moved to the far
		// side, player+180 plus 0–149, which may exceed 360.
		if (Mathf.Abs(a - currentPlayerAngle) < 25) {
			a = currentPlayerAngle + 180 + Random.Range(0, 150);
		}
		// Only a positive useAngle overrides the roll, so 0 counts as unset.
		if (useAngle > 0) {
			a = useAngle;
		}
		float d = 7.5f;
		
		// Float roll from 7 to 40 raised to at least 10; black holes use the integer overload,
		// giving 45 to 54.
		d = Random.Range(7f, 40f);

		if (d < 10) {
			d = 10;
		}
		if (type == EffectType.BlackHole) {
			d = Random.Range(45, 55);
		}

		// Daily mode uses the given distance and skips the spacing check below.
		if (GameManager.playingDaily) {
			d = useDistance;
		}
		
		x = Mathf.Sin(Mathf.Deg2Rad * (a)) * d;
		y = Mathf.Cos(Mathf.Deg2Rad * (a)) * d;
		
		mAngle = a;
		Vector3 pos = new Vector3(x, y, 0);
		if (!GameManager.playingDaily) {
			pos = checkShortestDistance(x ,y, d, 0, 0);

		}
		a = mAngle;

		if (!spawnNextToPlayer && !GameManager.playingDaily) {

			// Integer rolls 0–99: a close pickup becomes MegaJump on 86–99 (14%), otherwise a
			// MegaJump at 35 or more becomes BlackHole on 26–99 (74%).
			if (d < 20 && (Random.Range(0, 100) > 85)) {
				type = EffectType.MegaJump;
			} else if (type == EffectType.MegaJump && d >= 35 && Random.Range(0, 100) > 25) {
				type = EffectType.BlackHole;
			}
		}

		
		name = "Powerup";
		if (spawnNextToPlayer) {
			// Tutorial pickups take their position from the tutorial spawn sequence instead.
			tutorialManager.powerupPos =(Vector3)TutorialManager.getNextSpawnPoint();
			x = tutorialManager.powerupPos.x;
			y = tutorialManager.powerupPos.y;
			this.transform.position = new Vector3(x, y, 0);
		} else {
			this.transform.position = pos;
		}
		this.transform.localRotation = Quaternion.identity;

		if (type == EffectType.Star) {
			sprite.sprite = SpriteManager.Instance.Star;
		} else if (type == EffectType.Mushroom) {
			sprite.sprite = SpriteManager.Instance.Plus;
		} else if (type == EffectType.Explosion) {
			sprite.sprite = SpriteManager.Instance.Explode;
		} else if (type == EffectType.Magnet) {
			sprite.sprite = SpriteManager.Instance.Magnet;
		} else if (type == EffectType.Thunderbolt) {
			sprite.sprite = SpriteManager.Instance.Thunderbolt;
		} else if (type == EffectType.MegaJump) {
			sprite.sprite = SpriteManager.Instance.MegaJump;
			// Rotating by -a turns the sprite's local up to (sin a, cos a), the outward radial
			// direction.
			this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -a));
		} else if (type == EffectType.BlackHole) {
			sprite.sprite = SpriteManager.Instance.BlackHole;
		}
	}
	
	// Use this for initialization
	void Start () {
		sprite.transform.localScale = new Vector3(0.001f, 0.001f);
	}
	
	public void ApplyPickup()
	{
		gameObject.SetActive(false);
		EventManager.Instance.TriggerEvent(new GameEventType.PowerupCollectedEvent(type));
		
		// Star in daily mode applies both Blast and MarioMushroom.
		if(type == EffectType.Mushroom) {
			this._apply<MarioMushroom>();
		} else if(type == EffectType.Star) {
			this._apply<Blast>();		
			if( GameManager.playingDaily ) {
				this._apply<MarioMushroom>();
			}
		} else if(type == EffectType.Explosion) {
			this._apply<ExplosionPowerup>();
		} else if(type == EffectType.Magnet) {
			this._apply<MagnetPowerup>();
		} else if(type == EffectType.Thunderbolt) {
			this._apply<ThunderboltEffect>();
		} else if(type == EffectType.MegaJump) {
			this._apply<MegaJump>();
		} else if(type == EffectType.BlackHole) {
			this._apply<BlackHole>();
		}
	}

	private void _apply<T>() where T : PickupBehavior
	{
		// An existing behavior on the player is reused; otherwise the component is added first,
		// then ApplyEffect runs.
		T pickupBehavior = player.GetComponent<T>();
		if(pickupBehavior)
		{
			pickupBehavior.ApplyEffect();
		}
		else
		{
			player.AddComponent<T>().ApplyEffect();
		}
	}
	
	public void OnDisable()
	{
	}

	public bool isReady() {
			// Fade-in reaches .5 about 37 frames after spawning at 60 fps.
			return alpha >= .5f;
	}
	
	private void autoRemoveFromSceneIfNeccessary() {
		if (GameManager.playingDaily) {
			// A pickup spawned ahead starts a 6-second countdown once the player's angle passes
			// it; one spawned behind recomputes the difference while the player is still short of
			// it.
			if (timeUntilExpires < 0 && spawnPlayerAngleDiff >= 0 && playerComp.playerAngle > mAngle) {
				timeUntilExpires = 6;
			} else if (timeUntilExpires < 0 && spawnPlayerAngleDiff <= 0 && playerComp.playerAngle < mAngle) {
				spawnPlayerAngleDiff = mAngle - playerComp.playerAngle;
			}

			if (timeUntilExpires > 0) {
				timeUntilExpires -= Time.deltaTime;
				if (timeUntilExpires <= 0) {
					timeUntilExpires = 0;
					gameObject.SetActive(false);
				}
			}
		}
	}
	
	// Update is called once per frame
	
	void Update () {


		//animation the scale to be bigger and smaller, simulating a "pulsing" effect
		float MIN_SCALE = 1;
		float MAX_SCALE = MAX_SCALE_POWERUP;
		float minScale = 0;
		float maxScale = MAX_SCALE;
		// Below 0.999 the lower bound is 0, so a fresh pickup grows from nothing; afterwards it
		// pulses between 1 and 1.5.
		if (sprite.transform.localScale.x < MIN_SCALE - .001f) {
			minScale = 0;
		} else {
			minScale = MIN_SCALE;
		}
		float newScale = ExtensionMethods.convertToRange(Mathf.Sin(a), -1, 1, minScale, maxScale);
			
		sprite.transform.localScale = new Vector3(newScale, newScale);
		// Per-frame step, so one pulse takes about 63 frames regardless of frame time.
		a += .1f;

		//lazy rotation if star
		if (type == EffectType.Star) {
			sprite.transform.Rotate(new Vector3(0, 0, 1 * Time.deltaTime * 60));
		} else if (type == EffectType.BlackHole) {
			sprite.transform.Rotate(new Vector3(0, 0, 5 * Time.deltaTime * 60));
		}
		
		if (alpha < 1) {
			// Unscaled time keeps the fade-in running while the game is paused; full opacity takes
			// about 74 frames at 60 fps.
			alpha += .0135f * Time.unscaledDeltaTime * 60;
			if (alpha > 1) {
				alpha = 1;
			}
			sprite.color = new Color(1, 1, 1, alpha);
		}

		//MOVEMENT code - for daily challenge only
		if (GameManager.playingDaily) {
			autoRemoveFromSceneIfNeccessary();
		
			if (type == EffectType.MegaJump) {
				movementLength = new Vector2(7, 0);
				movementSpeed = new Vector2(.05f, 0);
			} else if (type == EffectType.Star) {
				movementLength = new Vector2(0, 0);
				movementSpeed = new Vector2(0, 0);
			}
			
			// MegaJump swings 7° each side of its spawn angle; Star is held still.
			if (movementLength.x > 0) {
				tempAngle += movementSpeed.x;
				setPos(mAngle + (movementLength.x * Mathf.Sin(tempAngle)), mDist);
			} else if (movementLength.y > 0) {
				tempAngle += movementSpeed.y;
				setPos(mAngle, mDist + (movementLength.y * Mathf.Sin(tempAngle)));
			}
			
		}
	}

	/// <summary>
	/// Converts polar to world space with the same sin-for-x, cos-for-y convention as setType.
	/// </summary>
	public void setPos(float newAngle, float _distance) {
		float x = Mathf.Sin(Mathf.Deg2Rad * (newAngle)) * _distance;
		float y = Mathf.Cos(Mathf.Deg2Rad * (newAngle)) * _distance;
		this.transform.position = new Vector3(x, y, 0);
		
	}
}
