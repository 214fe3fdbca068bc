/*
 * Places a faint background sprite at a random point 5 to 50 units from the world origin. It also
 * gets a random alpha of 0.03 to 0.075, a size factor of 0.75 to 2.5, a unit direction and a speed
 * of 0.007 to 0.01.
 */
using UnityEngine;

public class Bokeh : MonoBehaviour
{
    float alpha = 0.03f;
    float speed;

    bool respawn;

    SpriteRenderer sprite;

    const float MAX_ALPHA = 0.075f;
    const float MIN_ALPHA = 0.03f;

    const float minRange = 5;
    const float maxRange = 50;

    float tempAlpha;

    Vector2 dir;

    // Use this for initialization
    void Start()
    {
        transform.position = Random.insideUnitCircle.normalized * Random.Range(minRange, maxRange);
        sprite = gameObject.GetComponent<SpriteRenderer>();

        alpha = tempAlpha = Random.Range(MIN_ALPHA, MAX_ALPHA);

        transform.localScale *= Random.Range(0.75f, 2.5f);

        dir = Random.insideUnitCircle.normalized;
        sprite.color = new Color(1, 1, 1, alpha);

        speed = 0.005f + Random.Range(0.002f, 0.005f);
    }
}
