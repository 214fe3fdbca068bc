/*
 * Boosts one jump. ApplyEffect raises the jump multiplier (leaving it at 1 in daily play), flags
 * mega-jumping, plays the shared particles and cancels an active Blast. Update ends the effect
 * once 0.33 real seconds have passed and jumpVel is no longer positive.
 */
using UnityEngine;

public class MegaJump : PickupBehavior
{
    private Player player;

    public const float JUMP_MULTIPLIER = 1.375f;

    public const float JUMP_MULTIPLIER_DAILY = 2f;

    private ParticleSystem particles;

    private float timeLeft = 0.33f;

    private void Start()
    {
      
    }

    private void OnEnable()
    {
        player = base.gameObject.GetComponent<Player>();
        // The particle system is found by name only on the first enable and then reused.
        if (!particles)
        {
            particles = GameObject.Find("MegaJumpParticles").GetComponent<ParticleSystem>();
        }
    }

    public override void ApplyEffect()
    {
        enabled = true;
        player.jumpMultiplier = JUMP_MULTIPLIER;
        if (GameManager.playingDaily)
        {
            player.jumpMultiplier = 1f;
        }
        timeLeft = 0.33f;
        player.megaJumping = true;
        particles.Play();
        player.yScaleTest = 0.75f;
        Blast component = player.GetComponent<Blast>();
        if (component && component.enabled)
        {
            component.RemoveEffect();
            player.droppedFromBlast = true;
        }
    }

    public void RemoveEffect()
    {
        player.jumpMultiplier = 1f;
        player.megaJumping = false;
        particles.Stop();
        enabled = false;
    }

    private void OnDisable()
    {
    }

    private void Update()
    {
        if (timeLeft > 0f)
        {
            timeLeft -= Time.unscaledDeltaTime;
        }
        // Both conditions must hold, so a jump still rising after 0.33 s keeps its multiplier
        // until jumpVel drops to zero or below.
        if (timeLeft <= 0f && player.jumpVel <= 0f)
        {
            RemoveEffect();
        }
    }
}
