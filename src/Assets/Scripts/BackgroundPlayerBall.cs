/*
 * Launches a decorative ball upward from just below the screen, alternating sides. Each time the
 * ball leaves the camera's view after having been seen, it is launched again 1 to 2 s later. The
 * object deactivates itself when the game starts.
 */
using UnityEngine;

public class BackgroundPlayerBall : MonoBehaviour
{
    bool readyForReset = false;
    Rigidbody2D rb;
    private static bool left = true;
    bool invisible = true;
    float timeSinceLastReset = 0;
    float horzExtent;
    const float vertExtent = 16;
    float timeBeforeShowing = 0;
    float nextRandomShowTime = 0;

    TrailRenderer trail;
    // Use this for initialization
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        trail = gameObject.GetComponent<TrailRenderer>();
        // The half width comes from the fixed 16-unit half height and the screen aspect. For
        // example, 1920×1080 gives about 28.4.
        horzExtent = vertExtent * ((float)Screen.width / (float)Screen.height);
    }

    void Awake()
    {
        EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);
    }

    void reset()
    {
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0;
        rb.inertia = 0;
        rb.angularDrag = 0;
        float margin = 2;

        // Integer Random.Range excludes 100, so only 51..99 out of 0..99 pass: a 49% chance.
        bool buzz = Random.Range(0, 100) > 50;

        // One launch style starts below the bottom edge, within the outer 40% of the current side.
        // The other starts just past the side edge, up to 8 units higher.
        if (buzz)
        {
            if (left)
            {
                rb.MovePosition(new Vector3(-horzExtent + Random.Range(0, horzExtent * 0.4f), -vertExtent - margin, 0));
                rb.velocity = new Vector3(Random.Range(1, 5), Random.Range(20, 30), 0);
            }
            else
            {
                rb.MovePosition(new Vector3(horzExtent - Random.Range(0, horzExtent * 0.4f), -vertExtent - margin, 0));
                rb.velocity = new Vector3(Random.Range(-1, -5), Random.Range(20, 30), 0);
            }
        }
        else
        {
            if (left)
            {
                rb.MovePosition(new Vector3(-horzExtent - margin, -vertExtent - margin + Random.Range(0, 8), 0));
                
                rb.velocity = new Vector3(Random.Range(3, 10), Random.Range(20, 30), 0);
            }
            else
            {
                rb.MovePosition(new Vector3(horzExtent + margin, -vertExtent - margin + Random.Range(0, 8), 0));
                
                rb.velocity = new Vector3(Random.Range(-3, -10), Random.Range(20, 30), 0);
            }
        }

        // A negative trail time clears the trail so the jump to the new position draws no streak.
        // Update restores the 0.25 s trail after 0.1 s.
        trail.time = -1f;
        // left is static, so all balls share one side flag and flip it on every launch.
        left = !left;
        timeSinceLastReset = 0;
        readyForReset = false;
        timeBeforeShowing = 0;
    }

    void OnGameStarted(GameEventType.GameStartedEvent e)
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        timeSinceLastReset += Time.unscaledDeltaTime;
        if (timeSinceLastReset > 0.1f && trail.time <= 0)
        {
            trail.time = 0.25f;
        }

        if (invisible)
        {
            timeBeforeShowing += Time.unscaledDeltaTime;
            if (timeBeforeShowing > nextRandomShowTime)
            {
                timeBeforeShowing = 0;
                reset();
            }
        }
    }

    void OnBecameVisible()
    {
        readyForReset = true;
        invisible = false;
    }

    void OnBecameInvisible()
    {
        // Leaving view schedules the next launch only if the ball has been seen since its last
        // launch. invisible starts true with a zero delay, so the very first Update launches the
        // ball.
        if (readyForReset)
        {
            invisible = true;
            timeBeforeShowing = 0;
            nextRandomShowTime = Random.Range(1.0f, 2.0f);
        }
    }
}
