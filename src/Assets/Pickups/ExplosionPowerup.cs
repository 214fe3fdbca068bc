/*
 * Fires the explosion pickup. ApplyEffect enables this component, turns on motion blur when
 * allowed, spawns a ring of pooled spikes around the player and calls ExplosionManager at the
 * player's position. Update then switches the blur off after 0.6 unscaled seconds. The player
 * object and blur component are looked up once in OnEnable and reused.
 */
using UnityEngine;

public class ExplosionPowerup : PickupBehavior
{
    GameObject player = null;

    private float timeSinceExplosion;

    UnityStandardAssets.ImageEffects.CameraMotionBlur blur;

    public ExplosionPowerup()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        if (!player)
            player = GameObject.Find("Player");

        if (!blur)
            blur = GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.CameraMotionBlur>();
    }

    override public void ApplyEffect()
    {
        base.enabled = true;

        if (GameManager.useMotionBlur())
			blur.enabled = true;

        // Restarts the blur timer that Update checks.
        timeSinceExplosion = 0.0f;

        spawnSpikes();
        ExplosionManager.createExplosion(player.transform.position, 15, true, false);

        GameObject lightExplosion;
        if (PoolManager.lightPool.TryGetNextObject(this.transform.position, Quaternion.identity, out lightExplosion, false))
        {
            if (lightExplosion)
            {
            }
        }
    }

    private void spawnSpikes()
    {
        /*
         * Spikes spawn every 360/16 degrees starting from the south point
         */

        float playerAngle = this.player.GetComponent<Player>().playerAngle;
        // The ring always starts at -90 degrees, whatever the player's current angle.
        playerAngle = -90f;//South

        float numSpikes = 16.0f;

        bool addedSpikes = false;

        for (int i = 0; i < numSpikes; ++i)
        {
            GameObject spikeObj = null;
            if (PoolManager.spikePool.TryGetNextObject(this.transform.position, Quaternion.identity, out spikeObj, false))
            {
                if (spikeObj)
                {
                    // The spike direction is the vector from the player toward the world origin,
                    // rotated by the current ring angle.
                    Vector2 playerTowardMidCircle = -player.transform.position.normalized;
                    spikeObj.GetComponent<Spike>().init(player.transform.position, Quaternion.Euler(0, 0, playerAngle) * playerTowardMidCircle, playerAngle);
                    // The angle only advances when a spike was obtained, so if the pool runs short
                    // the spikes that do appear sit in consecutive 22.5 degree steps from south.
                    playerAngle += (360.0f / numSpikes);
                    addedSpikes = true;
                }
            }
        }

        if (addedSpikes)
        {
            Debug.Log("setting frames since explosion = 0");
            // Reset only when at least one spike came out of the pool.
            Player.framesSinceExplosion = 0;
        }
    }

    void Update()
    {
        // The blur is timed in unscaled seconds so a changed timescale does not stretch it; once
        // the blur is off, Update does nothing more.
        if (blur.enabled && timeSinceExplosion < 0.6f)
        {
            timeSinceExplosion += Time.unscaledDeltaTime;

            if (timeSinceExplosion >= 0.6f)
            {
                blur.enabled = false;
            }
        }
    }
}
