/*
 * Runs the black hole pickup. ApplyEffect slows time, moves a shared bounding circle and particle
 * system to the pickup's position and switches them on. Update then counts in unscaled seconds: it
 * restores normal time after about a third of a second and later ends the effect through
 * RemoveEffect. The pulling itself is done by the bounding circle's BlackHoleEffect; this class
 * only switches that component and the static Player.blackHole flag on and off. Awake must find
 * the named scene objects before ApplyEffect runs.
 */
using UnityEngine;

public class BlackHole : PickupBehavior
{
    /// <summary>
    /// Written into Time.timeScale while the effect opens; 0.1 makes game time run at a tenth of
    /// real time.
    /// </summary>
    private const float SLOW_MOTION_SPEED = 0.1f;
    private float timeSinceEnabled;
    private float timeSinceBlackHole;

    private GameObject boundingBlackHole;
    private CameraLogic cameraObj;

    ParticleSystem blackHoleParticles;

    public BlackHole()
    {
    }

    private void Start()
    {
    }

    void OnEnable()
    {
    }

    void Awake()
    {
        // These lookups run in Awake, so the named scene objects must exist before this component
        // wakes, and ApplyEffect relies on them being set.
        cameraObj = GameObject.Find("Main Camera").GetComponent<CameraLogic>();
        boundingBlackHole = GameObject.Find("BlackHoleBoundingCircle");
        blackHoleParticles = GameObject.Find("BlackHoleParticles").GetComponent<ParticleSystem>();
    }

    public override void ApplyEffect()
    {
        timeSinceBlackHole = 0.0f;
        timeSinceEnabled = 0.0f;

        Time.timeScale = SLOW_MOTION_SPEED;
        // Matches the slow timescale: 0.002 scaled seconds at scale 0.1 is 0.02 real seconds, the
        // same physics step RemoveEffect restores, so physics keeps stepping at its usual
        // real-time rate.
        Time.fixedDeltaTime = 0.002f;

        Player.blackHole = true;
        // Turns this component on so Update starts its timers; RemoveEffect turns it back off,
        // which stops Update.
        base.enabled = true;

        boundingBlackHole.transform.position = this.transform.position;
        boundingBlackHole.GetComponent<CircleCollider2D>().enabled = true;
        boundingBlackHole.GetComponent<BlackHoleEffect>().enabled = true;

        // black hole explosion
        GameObject lightExplosion;
        // The light explosion is used only if the pool hands one out; otherwise the effect goes
        // ahead without it.
        if (PoolManager.lightPool.TryGetNextObject(this.transform.position, Quaternion.identity, out lightExplosion, false))
        {
            if (lightExplosion)
            {
                lightExplosion.GetComponent<LightExplosion>().setAsBlackHole();
            }
        }

        // black hole particle system
        blackHoleParticles.transform.position = this.transform.position;
        blackHoleParticles.Play();


        startBlackHoleEffect();
    }

    public void RemoveEffect()
    {
        base.enabled = false;

        Player.blackHole = false;
        blackHoleParticles.Stop();
        // Clears the static points tally so the next black hole starts counting from zero.
        BlackHolePointsLogic.totalPoints = 0;
        Time.timeScale = 1.0f;
        Time.fixedDeltaTime = 0.02f;

        boundingBlackHole.GetComponent<CircleCollider2D>().enabled = false;
        boundingBlackHole.GetComponent<BlackHoleEffect>().enabled = false;

        Debug.Log("-----------------------------------------------black hole RemoveEffect()");
    }

    private void startBlackHoleEffect()
    {
        timeSinceBlackHole = 0.0f;

        cameraObj.shakeCamera(3.5f, 0.965f, true);
    }

    private void Update()
    {
        if (timeSinceEnabled < 1.0f)
        {
            // Unscaled time is needed here because timeScale is 0.1; scaled delta would make the
            // 0.33 s wait last ten times longer in real time.
            timeSinceEnabled += Time.unscaledDeltaTime;

            if (timeSinceEnabled >= 0.33f)
            {
                Time.timeScale = 1.0f;
                Time.fixedDeltaTime = 0.02f;
            }
        }

        // This timer only runs once the timescale is back at 1, so its marks count from the end of
        // the slow phase. Example: slow motion ends near 0.33 s real time, the particles stop near
        // 0.58 s and the effect is removed near 1.08 s.
        if (Time.timeScale >= 1.0f && timeSinceBlackHole < 0.75f)
        {
            timeSinceBlackHole += Time.unscaledDeltaTime;

            if (timeSinceBlackHole > 0.25f)
            {
                if (blackHoleParticles.IsAlive())
                {
                    blackHoleParticles.Stop();
                }

            }

            if (timeSinceBlackHole >= 0.75f)
            {
                Debug.Log("-----------------------------------------------timer for black hole expired, removing blackole");
                RemoveEffect();
            }
        }

        // timescale sanity check
        if (Time.timeScale >= 1.0f)
        {
            // Once time is normal, the effect also ends when no obstacle has been sucked in for
            // more than 0.35 s of scaled time; this class reads and advances that static timer but
            // never resets it.
            BlackHolePointsLogic.timeSinceLastObstacleSucked += Time.deltaTime;
            if (BlackHolePointsLogic.timeSinceLastObstacleSucked > 0.35f)
            {
                RemoveEffect();
            }
        }
    }
}
