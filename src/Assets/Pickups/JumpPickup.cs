/*
 * Owns the player's jump physics. Each frame jumpVel is added into jumpModifier and then lowered
 * by a fixed gravity. When jumpModifier stays below the mode's floor for more than 0.075 s
 * unscaled, the component disables itself and kills the player. ApplyEffect starts a jump, and
 * obstacle hits and collected pickups call ProcessExtraJump to top up jumpVel and advance the
 * combo counters. Outside daily mode, a blast (player.isBlasting) pauses this integration and the
 * death check.
 */
using UnityEngine;

public class JumpPickup : PickupBehavior
{
    private Player player;
    /// <summary>
    /// Gravity per sixtieth of a second; Update scales it by the elapsed time.
    /// </summary>
    private const float NORMAL_GRAVITY = 0.0078f;
    private Vector3 velocity;

    TrailRenderer trail;

    float delay;

    float timeAtLastJump;

	private void OnEnable()
	{
		player = gameObject.GetComponent<Player>();
		trail = player.gameObject.GetComponent<TrailRenderer>();
	}

    override public void ApplyEffect()
    {
        // player is already jumping so give this to them as a combo
        bool bComboIncreased = false;
		// Counts as a combo only when a jump is already running and the player is falling (jumpVel
		// below 0).
		if (base.enabled && player.jumpVel < 0.0f)
		{
			bComboIncreased = true;
			player.comboMultiplier++;
			EventManager.Instance.TriggerEvent(new GameEventType.AddedComboEvent(player.comboMultiplier, player.transform.position, 0));

			player.jumpVel = 0.33f;
		}
		else
		{
			player.jumpVel = 0.2f;
		}


		// A jump that did not start from an obstacle always gets 0.33, overriding the 0.2 set
		// above.
		if (!player.jumpStartedFromObstacle)
		{
			player.jumpVel = 0.33f;
		}

		
        
		base.enabled = true;
		player.jumpModifier = 0;
        trail.enabled = true;

		EventManager.Instance.TriggerEvent(new GameEventType.JumpStarted( bComboIncreased, player.jumpStartedFromObstacle ));

		// reset the state of whether we started from an obstacle or not
		player.jumpStartedFromObstacle = false;

        // Restarts the grace timer LateUpdate uses before killing the player.
        delay = 0;
    }

    void Start()
    {
	
		EventManager.Instance.AddListener<GameEventType.HitObstacleEvent>(OnHitObstacle);
        EventManager.Instance.AddListener < GameEventType.PowerupCollectedEvent > (OnPowerupCollected);
    }

    void ProcessExtraJump(bool jumpedFromPickup = false, bool special = false)
    {
        delay = 0;
        float megaJumpValue = 0f;
        if (player.megaJumping)
        {
            megaJumpValue = player.jumpVel;
        }

        if (base.enabled)
        {
            // we didn't start from a pickup just a regular jump
			if (!jumpedFromPickup)
			{
				player.comboMultiplier++;
			}
            
            int realCombo = player.comboMultiplier;
            float modifierThresh = -0.1f;
            if (GameManager.playingDaily)
            {
                modifierThresh = 0f;
            }
            // jumpCombo grows while the player is still rising or only just falling (above -0.1,
            // or above 0 in daily mode), and hits less than 0.05 s apart count once; otherwise the
            // streak restarts at 1.
            if (player.jumpVel > modifierThresh)
            {
                if (Time.time - timeAtLastJump > 0.05f) //prevent for a second hit
                {
                    player.jumpCombo += 1;
                }
            }
            else
            {
                player.jumpCombo = 1;
            }
            
            timeAtLastJump = Time.time;

            if (realCombo > 18)
            {
                realCombo = 18;
            }

            float jumpFactor = player.jumpModifier;
            if (jumpFactor < 1f)
            {
                jumpFactor = 1f;
            }
            if (jumpFactor > 50f)
            {
                jumpFactor = 50f;
            }
            // jumpModifier is clamped to 1..50, mapped onto 0.575..0.925 and inverted, so a hit
            // low in the jump gives about 1.74 and one at height 50 or more gives about 1.08.
            jumpFactor = 1 / ExtensionMethods.convertToRange(jumpFactor, 1f, 50f, 0.575f, 0.925f);

            // if we start from a pickup -- ignore the combo
            if (jumpedFromPickup)
            {
                jumpFactor = 2.0f;
            }

            if (GameManager.playingDaily)
            {
                // Daily mode always uses 200/120, about 1.67, overriding both cases above.
                jumpFactor = 200f * (1.0f / 120f);
            }

            if (player.jumpVel < 0)
            {
                player.jumpVel = 0;
            }
            // Example: falling at -0.1 with jumpModifier 1, jumpVel becomes 0 and then 0.225 ×
            // 1.74 ≈ 0.39. The cap below applies before jumpMultiplier, so the final value can
            // exceed 0.45.
            player.jumpVel += 0.225f * jumpFactor;

            if (player.jumpVel > 0.45f)
            {
                player.jumpVel = 0.45f;
            }

            player.jumpVel *= player.jumpMultiplier;
            // During a mega jump the result never drops below the jumpVel held when this call
            // began.
            if (player.megaJumping && player.jumpVel < megaJumpValue)
            {
                player.jumpVel = megaJumpValue;
            }

			if (!jumpedFromPickup)
			{
				EventManager.Instance.TriggerEvent( new GameEventType.AddedComboEvent(player.comboMultiplier, player.transform.position, player.jumpCombo));
			}
        }
    }

    void OnPowerupCollected(GameEventType.PowerupCollectedEvent e)
    {
        if (e.jumpOnPickup)
        {
            if (e.type == Pickup.EffectType.MegaJump)
            {
                // The mega-jump multiplier is 1.375 outside daily mode and 2.0 in daily.
                player.jumpMultiplier = 1.45f - 0.075f;
                if (GameManager.playingDaily)
                {
                    player.jumpMultiplier = 2.0f;
                }
            }

            ProcessExtraJump(true);
            
            //make sure we don't set the mult for the particle rotation
            if (GameManager.playingDaily)
            {
                // In daily mode the multiplier goes back to 1 once this single jump has used it.
                player.jumpMultiplier = 1f;
            }

        }
    }

    void OnHitObstacle(GameEventType.HitObstacleEvent e)
    {
        // Hits on super-black obstacles give no extra jump.
        if (e.hitSuperBlack)
            return;

        ProcessExtraJump(false, e.isSpecial);
    }

    void Update()
    {
        if (GameManager.inMainMenu())
            return;
        
        if (!GameManager.playingDaily && player.isBlasting)
            return;

        // Both steps are scaled to sixtieths of a second; the position uses deltaTime while
        // gravity uses smoothDeltaTime.
        player.jumpModifier += player.jumpVel * (Time.deltaTime * 60f);
        player.jumpVel -= NORMAL_GRAVITY * (Time.smoothDeltaTime * 60f);
    }

	void LateUpdate()
	{
        if (GameManager.inMainMenu())
            return;

        float gravityOffset = 0f;
        if (GameManager.playingDaily)
        {
            gravityOffset = 14.35f;
        }

        bool soloCondition = false;
        if (GameManager.playingDaily)
        {
            soloCondition = true;
        }
        else
        {
            soloCondition = !player.isBlasting;
        }

		// The floor is 0 normally and 14.35 in daily mode, and outside daily mode a running blast
		// suspends the check.
		if (player.jumpModifier < gravityOffset && soloCondition) //daily/normal  14.35f/0f
		{
            // Only ApplyEffect and ProcessExtraJump clear delay, so time spent below the floor
            // keeps adding up across frames until a new jump.
            delay += Time.unscaledDeltaTime;
            if (delay > 0.075f)
			{
				player.jumpModifier = gravityOffset;
				// Disabling the component stops Update and LateUpdate until ApplyEffect enables it
				// again.
				enabled = false;
				trail.enabled = false;
				player.comboMultiplier = 0;
				player.setPlayerDead(true);
			}
		}
	}
}
