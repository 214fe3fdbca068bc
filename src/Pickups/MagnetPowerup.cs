/*
 * Runs the magnet pickup. ApplyEffect enables the shared gravity circle's collider and
 * GravityEffect, plays the particles and sets Player.magnetEnabled; RemoveEffect undoes all of it.
 * The effect ends after 6 seconds of scaled time, after seven non-special obstacle hits while
 * enabled, or when the player dies.
 */
using UnityEngine;

public class MagnetPowerup : PickupBehavior
{
    GameObject boundingGravityCircle;

    private const int MAX_CIRCLES_ATTRACTED = 7;

    int numWhitesHit = 0;

    ParticleSystem magnetParticles;

    private float timeLeft = 6f;

    public MagnetPowerup()
    {
    }

    void Start()
    {
        EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>(OnPlayerDied);
        EventManager.Instance.AddListener<GameEventType.HitObstacleEvent>(OnHitObstacle);
    }

    void OnHitObstacle(GameEventType.HitObstacleEvent e)
    {
        // Hits are ignored while the magnet is off, and special hits are never counted.
        if (base.enabled)
        {
            if (e.isSpecial)
            {
                return;
            }

            // Because of the pre-increment, the seventh counted hit ends the effect.
            if (++numWhitesHit >= MAX_CIRCLES_ATTRACTED)
            {
                RemoveEffect();
            }
        }
    }

    void Awake()
    {
        // Found in Awake, so ApplyEffect and RemoveEffect can use them straight away.
        boundingGravityCircle = GameObject.Find("GravityBoundingCircle");
        magnetParticles = GameObject.Find("MagnetParticles").GetComponent<ParticleSystem>();
    }

    void OnPlayerDied(GameEventType.PlayerDiedEvent e)
    {
        // Runs on every player death, even with no magnet active, and simply switches everything
        // off again.
        RemoveEffect();
    }

    void RemoveEffect()
    {
        base.enabled = false;
        magnetParticles.Stop();

        Player.magnetEnabled = false;

        numWhitesHit = 0;

        boundingGravityCircle.GetComponent<CircleCollider2D>().enabled = false;
        boundingGravityCircle.GetComponent<GravityEffect>().enabled = false;
    }

	override public void ApplyEffect()
    {
        base.enabled = true;
        numWhitesHit = 0;

        Player.magnetEnabled = true;

        Debug.Log("magnet effect enabled");

        // Restarts the countdown, so a magnet collected mid-effect extends it to a full 6 s.
        timeLeft = 6f;
        magnetParticles.Play();

        boundingGravityCircle.GetComponent<CircleCollider2D>().enabled = true;
        boundingGravityCircle.GetComponent<GravityEffect>().enabled = true;
    }

    void Update()
    {
        // Update only runs while the component is enabled, so the countdown only advances during
        // the effect.
        timeLeft -= Time.deltaTime;

        if (timeLeft < 0f)
        {
            RemoveEffect();
        }
    }
}
