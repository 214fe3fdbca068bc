/*
 * Slows the game for four real seconds. ApplyEffect sets the time scale to 0.175 and raises
 * player.thunderbolt, Update keeps reapplying the slow scale while counting unscaled time, and
 * RemoveEffect restores normal speed and thunderbolt.
 */
using UnityEngine;

public class SlowMotionPickup : PickupBehavior 
{
    private float timeElapsed;

    private const float SLOW_MOTION_SPEED = 0.175f;
    private const float EFFECT_TIME = 4f;

    private float slowMotionSpeed = SLOW_MOTION_SPEED;

    // Use this for initialization
    void Start()
    {

    }

    public override void ApplyEffect()
    {
        Player player = GameObject.Find("Player").GetComponent<Player>();
        timeElapsed = 0f;
        enabled = true;
        slowMotionSpeed = SLOW_MOTION_SPEED;
        Time.timeScale = slowMotionSpeed;
        // Scaling the fixed step with the time scale keeps physics at 50 steps per real second,
        // each 0.0035 game seconds here.
        Time.fixedDeltaTime = slowMotionSpeed * 0.02f;
        player.thunderbolt = 5.5f;
    }

    private void RemoveEffect()
    {
        Player player = GameObject.Find("Player").GetComponent<Player>();
        player.thunderbolt = 1f;
        slowMotionSpeed = 1f;
        Time.timeScale = slowMotionSpeed;
        Time.fixedDeltaTime = slowMotionSpeed * 0.02f;
        enabled = false;
    }

    private void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A time scale of zero is left alone, so a paused game stays paused and the timer stops.
        if(Time.timeScale <= 0f)
        {
            return;
        }

        timeElapsed += Time.unscaledDeltaTime;
        Time.timeScale = slowMotionSpeed;
        Time.fixedDeltaTime = slowMotionSpeed * 0.02f;

        if (timeElapsed > EFFECT_TIME)
        {
            RemoveEffect();
        }
    }
}
