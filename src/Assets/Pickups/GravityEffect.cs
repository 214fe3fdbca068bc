/*
 * Follows the player each frame. While obstacles that are not super-black overlap its trigger, it
 * damps their velocity toward the player and pulls those within 9 units harder the closer they
 * get. Entering and leaving keep a count of obstacles inside and set the obstacle flags
 * gravityEffected, leftGravityField and velocityEffectedByGravity. MagnetPowerup enables and
 * disables this component together with its collider.
 */
using UnityEngine;

public class GravityEffect : MonoBehaviour
{
    Player player;

    int numEntered = 0;

    void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    void OnEnable()
    {
        // The count restarts on every enable so one magnet's entries do not carry over to the
        // next.
        numEntered = 0;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Obstacle"))
        {
            Obstacle obst = other.GetComponent<Obstacle>();
            if (obst.isSuperBlack)
                return;
            obst.leftGravityField = true;
            obst.gravityEffected = false;
            numEntered--;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Obstacle"))
        {
            Obstacle obst = other.GetComponent<Obstacle>();
            if (obst.isSuperBlack)
                return;

            numEntered++;
            // Only entries made while the count is under 3 get gravityEffected, for example the
            // third obstacle in raises the count to 3 and stays unflagged; the pull below still
            // applies to every overlapping obstacle.
            if (numEntered < 3)
            {
                obst.gravityEffected = true;
            }

        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Obstacle"))
        {
            Obstacle obst = other.GetComponent<Obstacle>();
            if (obst.isSuperBlack)
                return;
            Rigidbody2D rb = other.GetComponent<Rigidbody2D>();

            Vector3 dir = player.transform.position - other.transform.position;
            float magnitude = dir.magnitude;
            dir.Normalize();
            float dot = Vector3.Dot(dir, rb.velocity.normalized);
            if (dot < 0f)
            {
                dot = 0f;
            }
            else if (dot > 1f)
            {
                dot = 1f;
            }

            // The velocity is scaled by the clamped cosine between its heading and the direction
            // to the player, so motion away from the player is zeroed.
            rb.velocity *= dot;

            if (magnitude < 9 && magnitude > 0)
            {
                // Inside 9 units the force is 50 divided by the mapped factor: 50 at the edge and
                // up to 5,000,000 right next to the player. The 0.00001 lower bound and the check
                // that magnitude is above 0 keep it finite.
                float factor = ExtensionMethods.convertToRange(magnitude, 0, 9, 0.00001f, 1f);
                rb.AddForce(dir * (1 / factor) * 50f, ForceMode2D.Force);
                obst.velocityEffectedByGravity = true;
                obst.leftGravityField = false;
            }
            else
            {
                if (rb.velocity.sqrMagnitude > 4)
                {
                    // Beyond 9 units, bodies faster than 2 units per second (squared speed over 4)
                    // lose 2.5 percent of their speed on each stay callback.
                    rb.velocity *= 0.975f;
                }
            }

        }
    }

    void Update()
    {
        transform.position = player.transform.position;
    }
}
