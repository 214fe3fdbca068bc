/*
 * Pulls obstacles flagged isSuperBlack toward this object while they overlap its trigger. Each one
 * is turned to face the centre, faded and stretched as it nears, and captured once it is within
 * one unit. A capture stops the body, reports the position and points to the static
 * blackHolePoints, adds the same points to the player's score and hands the obstacle back to
 * ObstacleManager. BlackHole enables and disables this component together with its collider.
 */
using UnityEngine;

public class BlackHoleEffect : MonoBehaviour
{

    Player player;
    ObstacleManager obstacleManager;

    public int numObstaclesEffected = 1;

    /// <summary>
    /// Static and never assigned in this class, so it must be set elsewhere before an obstacle is
    /// captured, because the capture path calls it.
    /// </summary>
    public static BlackHolePointsLogic blackHolePoints;

    void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
        obstacleManager = GameObject.Find("Main").GetComponent<ObstacleManager>();
    }

    void OnEnable()
    {
        numObstaclesEffected = 1;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Obstacle"))
        {
            Obstacle obst = other.GetComponent<Obstacle>();

            // Obstacles that are not super-black are left entirely untouched.
            if (!obst.isSuperBlack)
                return;

            // init
            other.GetComponent<Rigidbody2D>().isKinematic = false;
            obst.suckedIn = true;

            Rigidbody2D rb = other.GetComponent<Rigidbody2D>();
            Vector3 dir = transform.position - other.transform.position;
            float magnitude = dir.magnitude;           
 
            // angle for rotation
            float angle = Mathf.Atan2(dir.normalized.y, dir.normalized.x) * Mathf.Rad2Deg;
            
            obst.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle + 90f));
            const float startFactor = 2.5f;
            float factor = startFactor;
            float applicableMag = magnitude;
            if (applicableMag < 1f)
                applicableMag = 1f;
            if (applicableMag > 25f)
                applicableMag = 25f;
            // The distance is clamped to 1..25 before mapping, so the stretch goes from 3.5 at one
            // unit or closer down to 1 at 25 or farther, and the alpha goes from 0.05 up to 1 over
            // the same span.
            factor = ExtensionMethods.convertToRange(applicableMag, 1, 25, 3.5f, 1f);
            float alpha = ExtensionMethods.convertToRange(applicableMag, 1, 25, 0.05f, 1f);

            // fade and stretch toward the black hole
            other.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
            other.transform.localScale = new Vector3(obst.actualScale, obst.actualScale * factor, 1);
            
            // Capture happens either within one unit of the centre or, wherever the obstacle is,
            // when its speed exceeds 200.
            if (magnitude < 1f || rb.velocity.magnitude > 200f)
            {
                // An inactive or disabled collider skips the capture and falls through to the pull
                // below.
                if (other.isActiveAndEnabled)
                {
                    rb.velocity = Vector2.zero;
                    rb.angularVelocity = 0f;
                    rb.inertia = 0;
                    rb.angularDrag = 0f;
                    
                    rb.isKinematic = true;
                    
                    int points = player.getScoreMultiplier();
                    blackHolePoints.obstacleSucked(this.gameObject.transform.position, points);
                    player.increaseScore(points);
                    
                    obstacleManager.SetObstacleInactive(other.gameObject);
                    return;
                }
            }

            // add force toward black hole; gets larger as it gets closer
            dir.Normalize();
            // Scales the whole velocity by the cosine between its heading and the direction to the
            // centre, clamped to 0..1. Motion away from the centre is zeroed, and motion at 60
            // degrees keeps half its speed in the same direction.
            float dot = Vector3.Dot(dir, rb.velocity.normalized);
            if (dot < 0f)
            {
                dot = 0f;
            }
            else if (dot > 1f)
            {
                dot = 1f;
            }
            rb.velocity *= dot;
            
            if (magnitude > 25f)
            {
                magnitude = 25f;
            }
            else if (magnitude < 0f)
            {
                magnitude = 0f;
            }

            // The clamped 0..25 distance maps onto 0.1..1 and is then inverted, so the impulse
            // grows as the obstacle closes in: at distance 0 it is 1/0.1 × 5 = 50 per step, and at
            // 25 it is 5.
            float force = ExtensionMethods.convertToRange(magnitude, 0f, 25f, 0.1f, 1f);
            rb.AddForce(dir * (1 / force) * 5f, ForceMode2D.Impulse);
        }
    }

    void Update()
    {
    }
}
