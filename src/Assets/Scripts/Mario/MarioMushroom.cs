/*
 * Runs a timed grow-and-shrink power-up. ApplyEffect resets the state, shows the spikes and the
 * hands and feet, widens the trail and announces invincibility. Update then moves an angle s whose
 * sine sets the player's target scale: s rises fast to just past 120 degrees and holds there while
 * pauseTime counts down. In the last 1.5 seconds the spikes blink and the end of invincibility is
 * announced, then s rises slowly to 180, where the scale is back to 1 and RemoveEffect restores
 * the normal look.
 */
using UnityEngine;


public class MarioMushroom : PickupBehavior 
{
    private float scale;

    /// <summary>
    /// Angle in degrees that drives the scale curve; it starts at 0 and is capped at 180.
    /// </summary>
    private float s;

    private const float TIME_BEFORE_SHRINK = 6f;

    private const float MAX_SHIELD_SCALE = 1.4f;

    private const float LARGE_SCALE = 2.85f;

    private float swapTime;

    private bool willExpireSoon;

    private Player player;

    private float alpha = 1f;

    /// <summary>
    /// Real seconds left in the hold at full size, counted down only once s passes 120.
    /// </summary>
    private float pauseTime = TIME_BEFORE_SHRINK;

    private void Start()
    {
    }

    private void OnEnable()
    {
        player = base.gameObject.GetComponent<Player>();
    }

    public override void ApplyEffect()
    {
        enabled = true;
        scale = 0f;
        s = 0f;
        player.playerOutline.SetActive(false);
        willExpireSoon = false;
        player.HandsAndFeet.SetActive(true);
        player.shieldEnabled = true;
        player.spikes.SetActive(true);
        player.spikes.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        Color color = player.spikesOutline.GetComponent<SpriteRenderer>().color;
        player.spikesOutline.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1f);
        swapTime = 0f;
        alpha = 1f;
        player.mushroomActive = true;
        pauseTime = TIME_BEFORE_SHRINK;

        TrailRenderer trail = player.gameObject.GetComponent<TrailRenderer>();
        trail.startWidth = 1f;
        trail.endWidth = 0f;
        trail.time = 0.5f;

        EventManager.Instance.TriggerEvent(new GameEventType.InvincibilityChanged(true));
    }

    public void RemoveEffect()
    {
        player.playerOutline.SetActive(true);
        player.HandsAndFeet.SetActive(false);
        player.spikes.SetActive(false);
        player.mushroomActive = false;
        player.targetScale2 = 1f;
        if (player.playerCollider.radius > 0.5f)
        {
            player.playerCollider.radius = 0.5f;
        }
        enabled = false;

        TrailRenderer trail = player.gameObject.GetComponent<TrailRenderer>();
        trail.startWidth = 0.5f;
        trail.endWidth = 0f;
        trail.time = 0.25f;
    }

    private void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        this.scale = Mathf.Sin(Mathf.Deg2Rad * this.s);
        float a = LARGE_SCALE;
        float b = 1f;
        // Maps sin(s) from 0..1 onto 1..2.85, so s = 90 gives 2.85 and s = 120 gives about 2.60,
        // the size held during the pause.
        this.scale = b + (a - b) * this.scale;
        
        if (this.pauseTime < 1.5f)
        {
            if (!this.willExpireSoon)
            {
                this.willExpireSoon = true;
                EventManager.Instance.TriggerEvent(new GameEventType.InvincibilityChanged(false));
            }
            // Blinking uses scaled time, while the hold countdown below uses unscaled time.
            this.swapTime -= Time.deltaTime;

            if (this.swapTime < 0f)
            {
                this.swapTime = 0.1f;
                if (this.alpha == 0f)
                {
                    this.alpha = 1;
                }
                else
                {
                    this.alpha = 0f;
                }
                // Once the hold is over, the spikes are hidden once and the outline comes back;
                // alpha keeps toggling but is no longer applied.
                if (this.pauseTime <= 0f)
                {
                    if (this.player.spikes.activeInHierarchy)
                    {
                        this.player.spikes.SetActive(false);
                        this.player.playerOutline.SetActive(true);
                    }
                }
                else
                {
                    this.player.spikes.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, this.alpha);
                    Color color = this.player.spikesOutline.GetComponent<SpriteRenderer>().color;
                    this.player.spikesOutline.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, this.alpha);

                }
            }
        }
        if (this.s > 120 && this.pauseTime > 0f)
        {
            this.pauseTime -= Time.unscaledDeltaTime;
        }
        else {

            float time = 3.3f;
            if (this.pauseTime <= 0f)
            {
                time = 2f;
            }
            // At 60 fps this adds 3.3 degrees per frame while growing, reaching 120 in about 0.6
            // s, and 2 degrees per frame while shrinking, covering 120 to 180 in about 0.5 s.
            this.s += time * Time.deltaTime * 60f;

        }
        this.player.targetScale2 = this.scale;

        // The 0.5 branch needs the radius to already be above 0.6; otherwise each frame sets it to
        // 0.6.
        if (this.s >= 170f && this.player.playerCollider.radius > 0.6)
        {
            this.player.playerCollider.radius = 0.5f;
        }
        else {
            this.player.playerCollider.radius = 0.6f;
        }
        

        if(this.s >= 180)
        {
            this.s = 180;
            RemoveEffect();
        } 
    }
}
