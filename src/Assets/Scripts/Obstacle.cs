/*
 * Controls one pooled obstacle from spawn to removal. spawn copies a SpawnParam into the instance,
 * decides whether it is worth extra points, enables the one shape component for its type and
 * starts it at a near-zero scale. Update grows it, enables its collider through initCollider once
 * it reaches full size, moves it in daily mode, and fades it back to the pool when it expires,
 * leaves range or is sucked in. Explode awards score and hands the object back. Scene references
 * are static, and player-death and extra-life events freeze and restore its velocity.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{

    public bool rotate;
    public bool middle;
    Vector2 movementLength;
    Vector2 movementSpeed;

    /// <summary>
    /// Scene references shared by all obstacles; each is looked up by object name only while it is
    /// still null.
    /// </summary>
    private static DailyChallengeLevel dailyChallenge;

    private float localAngle;

    private float tempAngle;
    private float mRot;
    private float rotationalVelocity;

    public bool needsPhysicsReset;

    public int mId = -1;

    public bool isSuperBlack;

    public bool playerTouching;

    public bool allBlack;
    /// <summary>
    /// Spawn angle minus player angle in daily mode; its sign tells Update whether the player still
    /// has to pass this obstacle.
    /// </summary>
    float spawnPlayerAngleDiff;

    public bool suckedIn = false;
    public bool gravityEffected = false;

    private bool forceColliderEnabled;

    /// <summary>
    /// Daily expiry timer in seconds: -1 means not started, a positive value counts down, and 0
    /// means expired.
    /// </summary>
    private float timeUntilExpires = -1f;

    private const float MAX_DISTANCE = 70f;

    private bool readyForDelete;

    private bool isVisibleByCamera = true;

    public bool leftGravityField = false;

    private float rotZ;



    public float angle;

    public float dist;

    private float timeAlive;

    private Vector3 velocity;

    public float timeSincePlayerContact;

    private static CirclePath circlePath;

    public bool isSpecial;
    private bool extraPoints;

    private static ObstacleManager obstacleManager;
    public SpawnParam.ObstacleType currentType;

    public bool playerDied = false;

    private static Player player;

    private GameObject innerCircle;

    private bool active;

    public bool isDestroyer;

    public bool isGrowing = true;

    private bool isColliderEnabled = true;

    public bool velocityEffectedByGravity = false;

    /// <summary>
    /// Incremented on every spawn, so later obstacles draw on top of earlier ones.
    /// </summary>
    public static int zSort = 0;


    private float rotationalVelocityAroundPath;


    private static GravityEffect gravityEffect;

    private Vector3 velocityBeforePlayerDied;

    public float actualScale = 1;
    public float alpha = 1;

    /// <summary>
    /// Current grown scale; Update raises it toward actualScale.
    /// </summary>
    private float tempScale = 0.001f;

    private SpriteRenderer sprite;

    private Rigidbody2D rb;

    // Use this for initialization

    void Awake()
    {
        mId = -1;
    }
    void Start()
    {

		if (!dailyChallenge) dailyChallenge = GameObject.Find("Main").GetComponent<DailyChallengeLevel>();

        rb = gameObject.GetComponent<Rigidbody2D>();

		if (!gravityEffect) gravityEffect = GameObject.Find("GravityBoundingCircle").GetComponent<GravityEffect>();

		if (!obstacleManager) obstacleManager = GameObject.Find("Main").GetComponent<ObstacleManager>();

        velocityBeforePlayerDied = Vector3.zero;

        if (!player) player = GameObject.Find("Player").GetComponent<Player>();

        if (!circlePath) circlePath = GameObject.Find("CirclePath").GetComponent<CirclePath>();

        sprite = gameObject.GetComponent<SpriteRenderer>();


		EventManager.Instance.AddListener<GameEventType.FinishedComboEvent>(OnFinishedCombo);
		EventManager.Instance.AddListener<GameEventType.JumpStarted>(OnJumpStarted);

		EventManager.Instance.AddListener<GameEventType.ShieldStatusChanged>(OnShieldChanged);
		EventManager.Instance.AddListener<GameEventType.PowerupCollectedEvent>(OnPowerupCollected);

		EventManager.Instance.AddListener<GameEventType.ScoreIncreasedEvent>(OnScoreIncreased);

		EventManager.Instance.AddListener<GameEventType.EarnedExtraLife>(OnEarnedExtraLife);
		EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>(OnPlayerDied);

		velocityBeforePlayerDied = Vector3.zero;


    }

    private void OnEarnedExtraLife(GameEventType.EarnedExtraLife e)
    {
        // Restores the velocity saved by OnPlayerDied; it is zero when no death has been recorded
        // since spawn.
        if (rb.IsSleeping())
            rb.WakeUp();

        rb.velocity = velocityBeforePlayerDied;

        playerDied = false;
    }

    private void OnPlayerDied(GameEventType.PlayerDiedEvent e)
    {
        playerDied = true;

        // Velocity is saved before it is zeroed, and Update returns early while playerDied is set.
        velocityBeforePlayerDied = rb.velocity;
        rb.velocity = Vector3.zero;


    }

    private void OnScoreIncreased(GameEventType.ScoreIncreasedEvent e) {
        // A score increase from any obstacle brings a faded one (alpha 0.25 after an alphaOnly
        // spawn) back to full opacity, once it has lived more than half a second.
        if (alpha < 0.5f && timeAlive > 0.5f) {
            alpha = 1;
            GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        }
    }

    private void OnPowerupCollected(GameEventType.PowerupCollectedEvent e) {

    }


    private void OnShieldChanged(GameEventType.ShieldStatusChanged e) {

    }

    private void determineSwitch() {
    }

    private void OnFinishedCombo(GameEventType.FinishedComboEvent e) {

        if (!gameObject.activeInHierarchy) return;

    }

    private void OnJumpStarted(GameEventType.JumpStarted e) {

        if (!gameObject.activeInHierarchy) return;

    }



    /// <summary>
    /// Deactivates and unparents the pooled inner circle so it does not stay attached when this
    /// obstacle is reused.
    /// </summary>
    private void removeInnerCircle(){
        if (extraPoints && innerCircle != null) {
            innerCircle.SetActive(false);
            innerCircle.transform.SetParent(null);
        }
    }

    public void Explode(bool earnPoints = true) {

        if (!gameObject.activeInHierarchy) return;

        removeInnerCircle();

        GameObject go = null;
		// The explosion sprite takes the obstacle's current x scale and is black for super-black
		// obstacles, white otherwise.
		if (PoolManager.spriteExplosionPool.TryGetNextObject(transform.position, Quaternion.identity, out go, false) && go)
        {
			go.SetActive(true);
			go.GetComponent<ExplosionSprite>().setScale(transform.localScale.x);
            if (isSuperBlack) {
                go.GetComponent<ExplosionSprite>().setColor(new Color(0,0,0,1));
            }
            else {
                go.GetComponent<ExplosionSprite>().setColor(new Color(1,1,1,1));
            }
        }


        if (earnPoints) {
            int scoreIncrementAmount = 0;

            // Base score is 1, a non-super-black obstacle with extraPoints gives 5, and the result
            // is multiplied: extra points with multiplier 3 give 15, which is also the amount sent
            // in ScoreIncreasedEvent.
            if (isSuperBlack) {
                scoreIncrementAmount = 1;
            }

            else {
                scoreIncrementAmount = 1;
                if (extraPoints){
                    scoreIncrementAmount = 5;

					if (GameManager.playingDaily) {
						player.addTinyBlast();
					}
				}
            }

			scoreIncrementAmount *= player.getScoreMultiplier();
			
			player.increaseScore(scoreIncrementAmount);

            float distanceFromPlayer = (player.transform.position - transform.position).magnitude;

            EventManager.Instance.TriggerEvent(new GameEventType.ScoreIncreasedEvent(angle, dist, scoreIncrementAmount, isSuperBlack, distanceFromPlayer, transform.position, extraPoints));

        }

        GameObject go1;

        if (PoolManager.obstacleExplosionPool.TryGetNextObject(transform.position, Quaternion.identity, out go1, false) && go1)
        {
            go1.GetComponent<ParticleSystem>().Play();
        }

        // Outside daily mode the obstacle manager is told directly; daily mode broadcasts
        // ObstacleExploded instead.
        if (!GameManager.playingDaily) {
            obstacleManager.ObstacleExploded(gameObject, earnPoints);
        }
        else {
            EventManager.Instance.TriggerEvent(new GameEventType.ObstacleExploded(gameObject));
        }
    }


    void OnTriggerEnter2D(Collider2D other)
    {

      

    }

    /// <summary>
    /// Turns off whichever shape components are enabled; GetComponent returning null for any of the
    /// four would throw here, so all four must be on the object.
    /// </summary>
    private void DisableObstacleTypes() {

        if (gameObject.GetComponent<CircleObstacle>().enabled) {
            gameObject.GetComponent<CircleObstacle>().DisableObstacleType();
        }


        if (gameObject.GetComponent<RectObstacle>().enabled) {
            gameObject.GetComponent<RectObstacle>().DisableObstacleType();
        }

        if (gameObject.GetComponent<TriangleObstacle>().enabled) {
            gameObject.GetComponent<TriangleObstacle>().DisableObstacleType();
        }

        if (gameObject.GetComponent<TubeObstacle>().enabled) {
            gameObject.GetComponent<TubeObstacle>().DisableObstacleType();
        }

    }

    /// <summary>
    /// Puts the obstacle in its idle pool state: inactive, with no shape, and deactivated.
    /// </summary>
    public void init(){
        tag = "Obstacle";

        active = false;

        DisableObstacleTypes();

        currentType = SpawnParam.ObstacleType.NONE;

        gameObject.SetActive (false);
    }

    private void onGravityEffectExpired() {
        




    }

    private void resetRigidBody() {
        // Super-black obstacles are kinematic and others are dynamic; all motion and drag are
        // cleared so a reused body starts still.
        if (isSuperBlack)
            rb.isKinematic = true;
        else
            rb.isKinematic = false;
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0f;
        rb.inertia = 0f;
        rb.angularDrag = 0f;
        rb.gravityScale = 0;

        if (rb.IsSleeping())
            rb.WakeUp();

    }

    private void setColliderEnabled(bool enabled) {
        // Unchanged states are skipped, so nothing is forwarded twice; the flag is stored even for
        // NONE, where no shape component is called.
        if (isColliderEnabled == enabled) return;

        isColliderEnabled = enabled;

        if (currentType == SpawnParam.ObstacleType.CIRCLE) {
            gameObject.GetComponent<CircleObstacle>().EnableCollider(enabled);

        }

        else if (currentType == SpawnParam.ObstacleType.SQUARE) {
            gameObject.GetComponent<RectObstacle>().EnableCollider(enabled);

        }

        else if (currentType == SpawnParam.ObstacleType.TRIANGLE) {
            gameObject.GetComponent<TriangleObstacle>().EnableCollider(enabled);

        }

        else if (currentType == SpawnParam.ObstacleType.TUBE) {
            gameObject.GetComponent<TubeObstacle>().EnableCollider(enabled);
        }

    }



    private void initCollider() {
        // The flag is cleared first so setColliderEnabled(true) gets past its unchanged-state
        // check and really enables the collider.
        isColliderEnabled = false;
        setColliderEnabled(true);

        resetRigidBody();

        
		// Body rotation matches the spawn transform at -angle; daily obstacles with localAngle
		// from 0 to 360 get rb.rotation set to localAngle instead.
		rb.rotation = -angle;
		if (GameManager.playingDaily && localAngle >= 0 && localAngle <= 360) {
			rb.rotation = localAngle;
		}

        rb.velocity = velocity;

        // mRot starts from this rotation, so the spin that Update applies continues from it.
        mRot = rb.rotation;

    }

    /// <summary>
    /// Uses the same clockwise-from-+Y mapping: angle 90 and distance 10 move the body to (10,0).
    /// </summary>
    public void setPos(float newAngle, float _distance) {
        float newX = Mathf.Sin(Mathf.Deg2Rad * (float)(newAngle)) * _distance;
        float newY = Mathf.Cos(Mathf.Deg2Rad * (float)(newAngle)) * _distance;
        rb.MovePosition(new Vector2(newX,newY));
    }

    public void spawn(SpawnParam p, bool alphaOnly = false)
    {
		if (!player) {
			player = GameObject.Find ("Player").GetComponent<Player> ();
		}

		if (GameManager.playingDaily) {
			rotationalVelocity = p.angularVelocity.z;
		} else {
			rotationalVelocity = 0;
		}

        movementLength = p.movementLength;
        movementSpeed = p.movementSpeed;

		if (p.lineObject != null) {
			p.lineObject.obstacle = gameObject;
		}

        tempAngle = 0;


        timeUntilExpires = -1;

		if (GameManager.playingDaily) {
			// Only one wrap is applied, so 365 becomes 5; values below 1, such as 0 or 0.5, are
			// raised to 1.
			if (p.spawnAngle >= 360) {
				p.spawnAngle -= 360;
			}

			if (p.spawnAngle < 1) {
				p.spawnAngle = 1;
			}

			spawnPlayerAngleDiff = p.spawnAngle - player.playerAngle;



			// A spawn up to 0.25 degrees behind the player counts as level: spawn 100 with the
			// player at 100.1 gives -0.1, which becomes 0.
			if (spawnPlayerAngleDiff > -0.25 && spawnPlayerAngleDiff < 0) {
				spawnPlayerAngleDiff = 0;
			}

		}


        mId = p.id;
        allBlack = p.allBlack;

        suckedIn = false; gravityEffected = false; forceColliderEnabled = false;
        isColliderEnabled = true;

        playerDied = false;
        leftGravityField = false;
        velocityEffectedByGravity = false;

        isGrowing = true;

        active = true;

        velocityBeforePlayerDied = Vector3.zero;

        readyForDelete = false;
        velocity = p.velocity;
        rotZ = p.rotZ;

        timeAlive = 0;
       

        isSuperBlack = p.superBlack;

        innerCircle = null;
        

        extraPoints = false;

        // Extra points need a score of at least 10 or a forced daily flag, and they apply only to
        // circle obstacles (type 0) that are not super black.
        if (player.getScore() >= 10 || (GameManager.playingDaily && p.forceWorthExtra) ) {

            if (!isSuperBlack && (int)p.type == 0){

                if (!GameManager.playingDaily) {
                    // Random.Range(0,100) yields 0 to 99, so the values 91 to 99 give a 9 percent
                    // chance.
                    extraPoints = (Random.Range(0, 100) > 90);
                }
                else {
					if (!dailyChallenge) dailyChallenge = GameObject.Find("Main").GetComponent<DailyChallengeLevel>();

                    if (dailyChallenge) {
                        if (p.forceWorthExtra) {
                            extraPoints = true;
                        }
                        else {
                            extraPoints = dailyChallenge.decideExtraPoints();
                        }
                    }

                }


                if (extraPoints) {
                    // If no pooled inner circle is available, extraPoints is cleared so neither
                    // the score nor the scale treats the obstacle as special.
                    if (PoolManager.extraPointCirclePool.TryGetNextObject(transform.position, Quaternion.identity, out innerCircle, false)) {
                        if (innerCircle) {

                            transform.localScale = new Vector3(1, 1, 1);
                            innerCircle.transform.SetParent(gameObject.transform);

                            if (GameManager.playingDaily) {
                                innerCircle.GetComponent<SpriteRenderer>().sprite = GenericSingleton<SpriteManager>.Instance.ShortBlast;
                            }

                            innerCircle.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                        }
                        else {
                            extraPoints = false;
                        }
                    }
                    else {
                        extraPoints = false;
                    }

                }
            }
        }

        currentType = p.type;

        // All shapes are switched off before one is enabled; only the circle gets a spawn call.
        DisableObstacleTypes();

        if ((int)p.type == 0) {
            gameObject.GetComponent<CircleObstacle>().enabled = true;
            gameObject.GetComponent<CircleObstacle>().spawn();
        }

        else if (p.type == SpawnParam.ObstacleType.SQUARE) {
            gameObject.GetComponent<RectObstacle>().enabled = true;
        }

        else if (p.type == SpawnParam.ObstacleType.TRIANGLE) {
            gameObject.GetComponent<TriangleObstacle>().enabled = true;
        }

        else if (p.type == SpawnParam.ObstacleType.TUBE) {
            gameObject.GetComponent<TubeObstacle>().enabled = true;
        }

        isSpecial = false;

        timeSincePlayerContact = 0;

        playerTouching = false;

        tempScale = 0.001f;
        needsPhysicsReset = true;


        GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);

		gameObject.layer = LayerMask.NameToLayer ("ObstacleLayer");

        if (isSuperBlack) {
            GetComponent<SpriteRenderer>().sortingLayerName = "BlackObstacleLayer";

        }

        else {
            GetComponent<SpriteRenderer>().sortingLayerName = "ObstacleLayer";
        }

        isDestroyer = p.isDestroyer;


        actualScale = p.scale.x;

        if (extraPoints) actualScale = 1f;
        
        // The obstacle starts nearly invisible; Update grows it to actualScale and only then sets
        // up physics through initCollider.
        transform.localScale = new Vector3(0.001f,0.001f,1);
        transform.position = p.pos;

		 transform.rotation = Quaternion.Euler (new Vector3(0,0,-p.spawnAngle));
		 localAngle = p.obstacleAngle;

		if (GameManager.playingDaily && localAngle >= 0 && localAngle <= 360) {
			transform.rotation = Quaternion.Euler (new Vector3(0,0, -localAngle));
		}
		

        angle = p.spawnAngle;


        dist = p.distance;


        rotationalVelocityAroundPath = p.rotationalVelocityAroundPath;


        if (alphaOnly) {
            alpha = 0.25f;
            // alphaOnly spawns are tinted with p.color at 25 percent opacity; other spawns are
            // opaque white.
            GetComponent<SpriteRenderer>().color = new Color(p.color.r, p.color.g, p.color.b, 0.25f);
        }

        else {
            alpha = 1;
        }


        if (!alphaOnly) GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);

        if (!isSuperBlack) {
            if (!circlePath) circlePath = GameObject.Find("CirclePath").GetComponent<CirclePath>();
            
			// Scale depends on how far outside the circle path the obstacle sits: the distance is
			// clamped to 1..12 (40..60 in daily mode) and passed to convertToRange with a target
			// range running from 1.5 down to 0.8.
			float newDist = transform.position.magnitude - circlePath.getRadius();

            float newScaleMin = 1f;
            float newScaleMax = 12f;

			if (GameManager.playingDaily) {
				newScaleMin = 40f;
				newScaleMax = 60f;
			}
            
            if (newDist < newScaleMin) newDist = newScaleMin;
            if (newDist > newScaleMax) newDist = newScaleMax;

            actualScale = ExtensionMethods.convertToRange(newDist, newScaleMin, newScaleMax, 1.5f, 0.8f);
        }

        if (extraPoints) {

            // Extra-point obstacles always end at scale 1.75, overriding the distance-based scale.
            actualScale = 1.75f;
        }

        GetComponent<SpriteRenderer>().sortingOrder = zSort++;


    }

    /// <summary>
    /// Shortest angular gap: 350 and 10 give |10-350| = 340, which folds to 20.
    /// </summary>
    private int distance(int alpha, int beta)
    {
        int phi = Mathf.Abs(beta - alpha) % 360;      
        int distance = phi > 180 ? 360 - phi : phi;
        return distance;
    }

    private void checkWithinPlayerRange() {
        // Off-screen ordinary obstacles lose their collider at once.
        if (!isVisibleByCamera && !isSuperBlack) {
            if (isColliderEnabled) {
                setColliderEnabled(false);
            }
            return;
        }


        float distSqrd = (player.transform.position - gameObject.transform.position).sqrMagnitude;

        // && binds tighter than ||, so an active black hole alone is enough; within a squared
        // distance of 1000 (about 31.6 units) the collider is forced on.
        if (isSuperBlack && Player.framesSinceExplosion >= 0 && !forceColliderEnabled || Player.blackHole) {

            if (distSqrd < 1000) {
                forceColliderEnabled = true;

                if (!isColliderEnabled) {
                    setColliderEnabled(true);
                }

            }
        }

        if (forceColliderEnabled) {

            // A forced collider stays on, skipping the distance checks below, until no spikes
            // remain and no black hole is active.
            if (Spike.spikesInScene <= 0 && !Player.blackHole) {
                forceColliderEnabled = false;
            }


            else return;

        }




		if (!isVisibleByCamera && !forceColliderEnabled) {
			if (isColliderEnabled) {
				setColliderEnabled(false);
			}
			return;
		}



        // The collider turns on below 30 and off above 60 squared units (about 5.5 and 7.7 units);
        // the gap keeps it from toggling every frame at one boundary. Magnet mode widens this to
        // 80/100 for ordinary obstacles, and tubes use 100/150 regardless.
        float distSqrdToBeOnEdge = 30f;
        float distSqrdToRemoveFrom = 60f;

        if (!isSuperBlack && Player.magnetEnabled) {
            distSqrdToBeOnEdge = 80f;
            distSqrdToRemoveFrom = 100f;
        }

        if (currentType == SpawnParam.ObstacleType.TUBE) {
            distSqrdToBeOnEdge = 100f;
            distSqrdToRemoveFrom = 150;
        }

        

        if (!isColliderEnabled && distSqrd < distSqrdToBeOnEdge) {
            setColliderEnabled(true);
        }

        else if (isColliderEnabled && distSqrd > distSqrdToRemoveFrom) {

            setColliderEnabled(false);
        }

    }

    private void OnBecameVisible(){
        isVisibleByCamera = true;
    }

    private void OnBecameInvisible(){
        isVisibleByCamera = false;

        // An expiring daily obstacle returns to the manager as soon as it leaves the camera,
        // without fading out.
        if (GameManager.playingDaily && timeUntilExpires > 0) {
            removeInnerCircle();
            obstacleManager.SetObstacleInactive(gameObject); // daily
        }

    }



    void Update()
    {

        // Idle pooled obstacles, and all obstacles while the player is dead, skip every update,
        // including growth and expiry.
        if (!active)
        {
            return;
        }

        if (playerDied) {
            return;
        }

		if (GameManager.playingDaily) {
			if (!suckedIn) {
				if (rotationalVelocity != 0) {
					// Spin is rotationalVelocity degrees per 60 fps frame, scaled by the smoothed
					// frame time.
					mRot -= rotationalVelocity * Time.smoothDeltaTime * 60.0f;
					rb.MoveRotation(mRot);
				}

			}

			if (movementLength.y > 0) {
				tempAngle += movementSpeed.y * Time.smoothDeltaTime * 60f;

				// Radial oscillation: tempAngle is in radians, so the distance swings by
				// movementLength.y on either side of dist.
				setPos(angle, dist + movementLength.y * Mathf.Sin(tempAngle));
			}

		} 

		else if (!suckedIn) {
			if (currentType == SpawnParam.ObstacleType.TUBE) {
				// Non-daily tubes turn one degree per 60 fps frame.
				mRot -= 1 * Time.deltaTime * 60.0f;
				rb.MoveRotation(mRot);
			}
		}

		if (GameManager.playingDaily) {
			// Once the player passes an obstacle that spawned ahead, a 6-second timer starts. If
			// the obstacle was level or behind and the player is now behind it again, the gap is
			// recomputed so the next pass counts: spawn 10 with the player at 350 gives -340, and
			// when the player wraps to 5 the gap becomes 5, so passing 10 starts the timer.
			if (timeUntilExpires < 0 && spawnPlayerAngleDiff >= 0 && player.playerAngle > angle) {
				
				timeUntilExpires = 6;

			} else if (timeUntilExpires < 0 && spawnPlayerAngleDiff <= 0 && player.playerAngle < angle) {
				spawnPlayerAngleDiff = angle - player.playerAngle;

			}
		}

		if (GameManager.playingDaily && timeUntilExpires > 0) {
			timeUntilExpires -= Time.deltaTime;

			// Clamping to 0 keeps both positive-timer checks from firing again.
			if (timeUntilExpires <= 0) {
				timeUntilExpires = 0;
				readyForDelete = true;
			}
		}

        if (gameObject.activeInHierarchy) {
            // An obstacle more than 70 units from the origin and off camera, or one sucked in
            // after the black hole ends, starts fading out.
            if (transform.position.magnitude > MAX_DISTANCE && !isVisibleByCamera) {

                readyForDelete = true;

            }

            if (!Player.blackHole && suckedIn) readyForDelete = true;




            if (readyForDelete) {

                removeInnerCircle();

                // fade out
                sprite.color = new Color(1, 1, 1, sprite.color.a * 0.85f);

                // Alpha is multiplied by 0.85 each frame, so from 1 it drops below 0.05 after 19
                // frames.
                if (sprite.color.a < 0.05f) {
					obstacleManager.SetObstacleInactive(gameObject);
                }
            }
        }



        if (!isSuperBlack && velocityEffectedByGravity)
        {
            // Ordinary obstacles pushed by gravity slow by 2.5 percent per frame once they are
            // outside the field or the effect is off, until their speed drops below 2.
            if (!gravityEffect.enabled || leftGravityField) {
                
                if (rb.velocity.sqrMagnitude > 4)
                {
                    
                    rb.velocity *= 0.975f;

                    if (rb.velocity.sqrMagnitude < 4) {
                        velocityEffectedByGravity = false;
                    }
                }
                

            }
        }

        timeAlive += Time.deltaTime;
        timeSincePlayerContact += Time.deltaTime;

        if (isGrowing) {

            // Growth pauses while fading out. The rate is 0.075 per 60 fps frame in daily mode and
            // 0.03 otherwise, in unscaled time, so at 0.03 a target scale of 1.5 is reached in 50
            // frames.
            if (tempScale < actualScale && !readyForDelete) {

                float growthRate = 0.075f;

                if (!GameManager.playingDaily) {
                    growthRate = 0.03f;
                }



                if (GameManager.tutorialModeOn()){
                   
                    
                    tempScale += growthRate * Time.unscaledDeltaTime * 60f;
                }
                        
                else {

                    tempScale += growthRate * Time.unscaledDeltaTime * 60f;
                }

                // At full size the collider and body are initialised and growth stops for good;
                // outside daily mode, control then passes to checkWithinPlayerRange.
                if (tempScale >= actualScale) {
                    tempScale = actualScale;
                    initCollider();
                    isGrowing = false;
                }

                transform.localScale = new Vector3(tempScale, tempScale, 1);

                // Opacity follows the scale fraction, so the obstacle fades in as it grows.
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, ExtensionMethods.convertToRange(tempScale, 0, actualScale, 0, 1));

            }

        }

		else if (!GameManager.playingDaily) {
			checkWithinPlayerRange();
		}

    }





}
