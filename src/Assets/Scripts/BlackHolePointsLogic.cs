/*
 * Shows a "+points" text that totals the points from obstacles a black hole pulls in. Start
 * registers this object with BlackHoleEffect, clears the static totals and hides it. Each
 * obstacleSucked call adds to the total and refreshes the text. If the text is hidden, the call
 * also shows it at the given position. Update grows the text along a sine curve, holds it, then
 * fades it out and deactivates it.
 */
using UnityEngine;
using TMPro;
public class BlackHolePointsLogic : MonoBehaviour
{
    TextMeshProUGUI text;
    bool isLarger;
    float alpha = 1;
    float NORMAL_SCALE = 4.75f;
    float SCALE_SPEED = 0.05f;
    bool paused;
    float dt;
    public static int totalPoints = 0;
    public static float timeSinceLastObstacleSucked = 0;
    float extraScale = 1;

    // Use this for initialization
    void Start()
    {
        BlackHoleEffect.blackHolePoints = this;
        totalPoints = 0;
        timeSinceLastObstacleSucked = 0;
        gameObject.SetActive(false);
    }

    public void obstacleSucked(Vector3 pos, int points)
    {
        timeSinceLastObstacleSucked = 0;
        totalPoints += points;
        text = GetComponent<TextMeshProUGUI>();
        text.text = "+" + totalPoints.ToString();
        text.color = new Color(1, 1, 1, 1);
        text.alignment = TextAlignmentOptions.Center;

        alpha = 1;

        // The total, clamped to 1..100, goes through convertToRange to give an extra scale between
        // 1 and 1.75.
        float len = totalPoints;
        if (len < 1)
        {
            len = 1;
        }
        if (len > 100)
        {
            len = 100;
        }

        extraScale = len.convertToRange(1, 100, 1, 1.75f);

        // While the text is already showing, only the text and size factor change; the position
        // and the running animation continue.
        if (gameObject.activeInHierarchy)
        {
            return;
        }

        gameObject.SetActive(true);


        transform.position = new Vector3(0, 0, 0);

        transform.position = pos;

        bool newIsLarger = true;

        text.raycastTarget = false;


        isLarger = newIsLarger;

        if (newIsLarger)
        {
            transform.localScale = new Vector3(4.5f, 4.5f, 1);
        }
        else
        {
            transform.localScale = new Vector3(2.75f, 2.75f, 1);
        }
        // Growth restarts from a near-zero scale, with dt at 0 and the pause cleared.
        if (newIsLarger)
        {
            transform.localScale = new Vector2(0.01f, 0.01f);
            dt = 0;
            paused = false;
        }
    }

    void OnDisable()
    {
        timeSinceLastObstacleSucked = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (alpha > 0)
        {


            if (isLarger)
            {
                float newScale = 0;
                float sine = 0;
                if (!paused)
                {
                    // The scale follows sin(dt) × 4.75 × extraScale, with dt rising 0.05 per 60
                    // fps frame. It peaks near dt 1.57 and freezes once dt passes 2 (about 40
                    // frames), at roughly 91% of the peak.
                    sine = Mathf.Sin(dt);
                    newScale = sine * NORMAL_SCALE * extraScale;
                    transform.localScale = new Vector3(newScale, newScale, 1);
                    dt += SCALE_SPEED * Time.deltaTime * 60;
                }
                else if(text.color.a > 0)
                {
                    // After freezing, the text loses 0.02 alpha per frame, so it vanishes in about
                    // 50 frames and then deactivates.
                    text.color = new Color(1, 1, 1, text.color.a - 0.02f);
                    if(text.color.a <= 0)
                    {
                        gameObject.SetActive(false);
                    }
                }

                if(dt>2)
                {
                    paused = true;
                }
            }
            else
            {
                // This branch fades the text by 0.015 alpha and moves it up 0.02 units per 60 fps
                // frame.
                alpha -= 0.015f * Time.deltaTime * 60;
                if (alpha < 0)
                {
                    alpha = 0;
                    gameObject.SetActive(false);
                }

                text.color = new Color(1, 1, 1, alpha);
                transform.position += new Vector3(0.0f, 0.02f * Time.deltaTime * 60, 0);
            }
        }
    }
}
