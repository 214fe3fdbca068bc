/*
 * Sets player.thunderbolt to 1.75, lengthens the trail and shows the spinning outline for six
 * seconds of game time, after which RemoveEffect restores the trail, thunderbolt and outline.
 */
using UnityEngine.UI;
using UnityEngine;

public class ThunderboltEffect : PickupBehavior 
{
    private Player player;

    private float timeLeft;

    private void Start()
    {
        
    }

    private void OnEnable()
    {
        if (!player)
        {
            player = GameObject.Find("Player").GetComponent<Player>();
        }
    }

    public override void ApplyEffect()
    {
        enabled = true;
        player.thunderbolt = 1.75f;
        timeLeft = 6f;

        TrailRenderer trail = player.GetComponent<TrailRenderer>();
        trail.time = 0.5f;

        player.outlineSpinner.SetActive(true);
    }

    public void RemoveEffect()
    {
        player.normalizeTrail();
        player.thunderbolt = 1f;
        enabled = false;
        player.outlineSpinner.SetActive(false);
    }

    private void Update()
    {
        // Uses scaled time, so under slow motion the effect lasts longer in real time.
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0f)
        {
            RemoveEffect();
        }
    }
}
