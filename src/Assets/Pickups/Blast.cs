/*
 * Drives the player's blast. ApplyEffect or ApplySmallBlast sets a starting angular speed from the
 * player's distance, flags the player as blasting, turns on motion blur when allowed and shortens
 * the trail. Update then feeds that speed into player.playerAngleVel and decays it each frame.
 * Once the speed falls below an end threshold, blasting is cleared and RemoveEffect switches the
 * blur and this component off. The component sits on the same object as Player, and OnEnable
 * caches Player and its TrailRenderer from there.
 */
using UnityEngine;

public class Blast : PickupBehavior
{
    private Player player;

    private bool shrinkShield;

    UnityStandardAssets.ImageEffects.CameraMotionBlur blur;

    TrailRenderer trail;


    private float vel = 20.0f;

    public Blast()
    {
    }

    private void Start()
    {
        EventManager.Instance.AddListener< GameEventType.HitObstacleEvent > (OnHitObstacle);
    }

    private void OnHitObstacle(GameEventType.HitObstacleEvent e)
    {
    }

    void OnEnable()
    {
        // Each lookup runs only while its reference is unset, so re-enabling the component does
        // not search again.
        if (!blur)
            blur = GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.CameraMotionBlur>();

        if (!player)
        {
            player = gameObject.GetComponent<Player>();
        }

        if (!trail)
            trail = player.GetComponent<TrailRenderer>();
    }

    public void ApplySmallBlast()
    {
        player.yScaleTest = 0f;
        player.xScaleTest = 0.5f;

        if (GameManager.useMotionBlur())
			blur.enabled = true;

        

        player.isBlasting = true;

        // starting normal blast vel
        float factor = player.playerDistance;
        if (factor > 70)
        {
            factor = 70f;
        }
        if (factor < 18)
        {
            factor = 18f;
        }

        // The distance is clamped to 18..70 and mapped onto 1.5..2.5, so the starting speed 20 ×
        // factor runs from 30 at distance 18 or less up to 50 at 70 or more.
        factor = ExtensionMethods.convertToRange(factor, 18, 70, 1.5f, 2.5f);
        vel = 20 * factor;
		base.enabled = true;
        shrinkShield = false;
        player.droppedFromBlast = false;

        // set wind up trail
        trail.endWidth = 0f;
        trail.time = 0.5f;

        // Only the small blast raises this event; ApplyEffect does not.
        EventManager.Instance.TriggerEvent(new GameEventType.SmallBlastEvent());
    }

    override public void ApplyEffect()
    {
        // In daily mode the full blast does nothing, and player state and this component stay as
        // they were.
        if (GameManager.playingDaily)
            return;

        //to trigger mid air color change
        player.yScaleTest = 0f;
		player.xScaleTest = 0.5f;

		if (GameManager.useMotionBlur())
			blur.enabled = true;
        
        
        //to inhibit turn while blasting
        player.isBlasting = true;

        //reverse current jump power, exagerrated for reverse of blaster jump factor
        player.jumpVel = -0.4f;

        // starting normal blast vel
        float factor = player.playerDistance;
        if (factor > 70)
        {
            factor = 70f;
        }
        if (factor < 10)
        {
            factor = 10f;
        }

        // Same mapping as the small blast, but over a 10..70 distance range and with a base of 30,
        // so the speed starts between 45 and 75.
        factor = ExtensionMethods.convertToRange(factor, 10, 70, 1.5f, 2.5f);
        vel = 30 * factor;
        player.droppedFromBlast = false;
        base.enabled = true;
        shrinkShield = false;

        // RemoveEffect does not clear this flag.
        player.blastedNoCollision = true;

        // set wind up trail
        trail.endWidth = 0f;
        trail.time = 0.5f;
    }

    public void RemoveEffect()
    {
        if (blur.enabled)
        {
            blur.enabled = false;
        }

        player.droppedFromBlast = false;
        player.isBlasting = false;
        base.enabled = false;
        
        trail.startWidth = 1.0f;
    }

    void FixedUpdate()
    {

    }

    void Update()
    {
        //only spin reduces velocity
        if (!shrinkShield)
        {
            player.playerAngleVel = vel;
            // Frame-rate independent decay of 0.965 per sixtieth of a second: at 30 fps each frame
            // multiplies by about 0.931. Starting from 45, the speed falls under 4 after about 68
            // sixtieths, roughly 1.1 s.
            vel *= Mathf.Pow(0.965f, Time.deltaTime * 60.0f);
            // Width maps speeds 4..13 onto 1..1.25; the check below keeps it from dropping under
            // 1.
            trail.startWidth = ExtensionMethods.convertToRange(vel, 4, 13, 1f, 1.25f);

            if (vel < 7)
            {
                // Below a speed of 7 the trail shortens from 0.5 s toward 0.25 s and is held at
                // 0.25 s at the low end.
                trail.time = ExtensionMethods.convertToRange(vel, 4, 7, 0.25f, 0.50f);
                if (trail.time < 0.25f)
                {
                    trail.time = 0.25f;
                }
            }

            if (trail.startWidth < 1.0f)
            {
                trail.startWidth = 1.0f;
            }
        }

        // increase the velocity threshold where the blast effect ends
        // if we're in daily because of the velocity differences
        float velocityForEnd = 4.0f;
        if (GameManager.playingDaily)
        {
            velocityForEnd = 5.0f;
        }

        // Runs once per blast: it sets shrinkShield, and the block below then calls RemoveEffect
        // in the same frame, which disables the component until the next ApplyEffect clears
        // shrinkShield.
        if (vel < velocityForEnd && !shrinkShield)
        {
            shrinkShield = true;
            player.isBlasting = false;

            //don't pop through bolts -- jumpVel for blasting not applied when not blasting
            if (!GameManager.playingDaily)
            {
                player.jumpVel = 0;
            }
        }

        //remove this effect
        if (shrinkShield)
        {
            RemoveEffect();
        }
    }
}
