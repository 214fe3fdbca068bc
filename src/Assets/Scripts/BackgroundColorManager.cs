/*
 * Drives the camera background color and the light gradient sprite's color. Start picks the first
 * color, or a tournament color in daily play. Reaching a new level advances to the next color and
 * starts a short fade. Completing a loop flashes the light white and enlarges the gradient object,
 * then both ease back. Getters expose whichever color pair is active.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class BackgroundColorManager : MonoBehaviour
{
    Camera myCamera;
    public Color[] BackgroundColors;
    public Color[] LightGradientColors;
    public Color[] TournamentBackgroundColors;
    public Color[] TournamentLightGradientColors;
    public SpriteRenderer light;
    const float NORM_LIGHT_ALPHA = 0.75f;
    float lightAlpha = NORM_LIGHT_ALPHA;
    float lightUp;

    Color newBGColor;
    Color oldBGColor;
    Color currentBGColor;
    float t = 1;
    float pointsSinceLastColorChange = 0;
    public GameObject BokehPrefab;

    /// <summary>
    /// Awake resets this to -1. For Start to use it in daily play, setColorIndex must be called
    /// after Awake and before Start.
    /// </summary>
    public int pRNGColorIndex = -1;
    public bool TestColorPair;
    public int TestIndex;

    int colorIndex = 0;

    Player player;

    public GameObject backgroundLightGradientObject;

    public Image GameOverPanelBG;

    public Color MainMenuColor;

    void Awake()
    {
        pRNGColorIndex = -1;
    }

    void Start()
    {
        
        colorIndex = 0; 

        if(TestColorPair)
        {
            colorIndex = TestIndex; 
        }

        lightAlpha = 0;

        pointsSinceLastColorChange = 0;
        myCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        EventManager.Instance.AddListener<GameEventType.NewLevelReached>(OnNewLevelReached);
        EventManager.Instance.AddListener<GameEventType.CompletedLoopEvent>(OnCompletedLoop);
        player = GameObject.Find("Player").GetComponent<Player>();
        // Camera, target, start and current colors all begin equal, so no fade is pending.
        myCamera.backgroundColor = newBGColor = oldBGColor = currentBGColor = BackgroundColors[colorIndex];
        light.material.color = LightGradientColors[colorIndex];

        player.setOutlineColor(currentBGColor);
        // In daily play, a chosen index replaces the start color with a tournament color. An index
        // past the end of TournamentBackgroundColors falls back to 0.
        if (GameManager.playingDaily && pRNGColorIndex >= 0)
        {
            if (pRNGColorIndex < 0)
            {
                pRNGColorIndex = 0;
            }
            if (pRNGColorIndex >= TournamentBackgroundColors.Length)
            {
                pRNGColorIndex = 0;
            }

            colorIndex = pRNGColorIndex;
            myCamera.backgroundColor = newBGColor = oldBGColor = currentBGColor = TournamentBackgroundColors[pRNGColorIndex];
            setLightWhiteness(0);
            player.setOutlineColor(currentBGColor);
            
        }
    }

    public Color getCurrentLightColor()
    {
        // In daily play, colorIndex indexes the tournament arrays; otherwise it indexes the normal
        // ones.
        if (GameManager.playingDaily)
        {
            return TournamentLightGradientColors[colorIndex];
        }
        else
        {
            return LightGradientColors[colorIndex];
        }
    }

    public Color getCurrentBGColor()
    {
        if (GameManager.playingDaily)
        {
            return TournamentBackgroundColors[colorIndex];
        }
        else
        {
            return BackgroundColors[colorIndex];
        }
    }

    public void setColorIndex(int index)
    {
        // While TestColorPair is on, the requested index is ignored and TestIndex is used instead.
        if (TestColorPair)
        {
            pRNGColorIndex = TestIndex;
            return;
        }

        pRNGColorIndex = index;
    }

    void OnCompletedLoop(GameEventType.CompletedLoopEvent e)
    {
        lightAlpha = 1;
    }



    /// <summary>
    /// Shuffles in place. Integer Random.Range excludes its upper bound, so each slot swaps with
    /// itself or a later slot (Fisher–Yates).
    /// </summary>
    void reshuffle(int[] rgb)
    {
        for (int t = 0; t < rgb.Length; t++)
        {
            int tmp = rgb[t];
            int r = Random.Range(t, rgb.Length);
            rgb[t] = rgb[r];
            rgb[r] = tmp;
        }
    }

    void OnNewLevelReached(GameEventType.NewLevelReached e)
    {
            // Daily play keeps one color for the whole run.
            if (GameManager.playingDaily)
        {
            return;
        }

        pointsSinceLastColorChange = 0;
        // Wraps around, so after the last color the next level returns to color 0.
        colorIndex++;
        if (colorIndex >= BackgroundColors.Length)
        {
            colorIndex = 0;
        }

        newBGColor = BackgroundColors[colorIndex];
        GameOverPanelBG.color = newBGColor;

        // Resets the light to its plain gradient color for the new index. Setting t to 0 then
        // starts a fade from the current color.
        setLightWhiteness(0);

        t = 0;
        lightUp = 1;

        player.setOutlineColor(newBGColor);
    }

    void setLightWhiteness(float lightness)
    {
        if (lightness < 0)
        {
            lightness = 0;
        }
        else if (lightness > 1)
        {
            lightness = 1;
        }

        if (GameManager.playingDaily)
        {
            // Blends linearly toward white. For example, lightness 0.25 gives 75% of the gradient
            // color plus 25% white.
            light.material.color = TournamentLightGradientColors[colorIndex] * (1.0f - lightness) + Color.white * lightness;
        }
        else
        {
            light.material.color = LightGradientColors[colorIndex] * (1.0f - lightness) + Color.white * lightness;
        }
    }

    void Update()
    {
        if (lightAlpha > 0)
        {
            // At 60 fps this drops by 0.01 per frame, so a loop flash starting at 1 fades in about
            // 100 frames (≈1.7 s of real time).
            lightAlpha -= 0.01f * Time.unscaledDeltaTime * 60;
            if (lightAlpha < 0)
            {
                lightAlpha = 0;
            }

            setLightWhiteness(lightAlpha);
            float newSize = lightAlpha.convertToRange(0, 1, 75, 300);

            backgroundLightGradientObject.transform.localScale = new Vector3(newSize, newSize, newSize);
        }

        // In the main menu, the fixed menu color is reapplied every frame and the level fade below
        // does not advance.
        if (GameManager.inMainMenu())
        {
            myCamera.backgroundColor = MainMenuColor;
            return;
        }


        if (lightUp > 0)
        {
            // Decays by 5% per frame and snaps to 0 below 0.01. Starting from 1, that takes about
            // 90 frames.
            lightUp *= 0.95f;

                    if (lightUp < 0.01f)
                    {
                        lightUp = 0;
                    }

            Color a = new Color(1, 1, 1, 0.25f);
            Color b = new Color(1, 1, 1, 1);
            float l = 30;
            float r = 60;
        }

        if(t < 1)
        {
            // deltaTime × 3 completes the fade in about a third of a second of game time. At the
            // end, all colors snap to the target so the next fade starts from it.
            t += Time.deltaTime * 3;
            if (t >= 1)
            {
                t = 1;
                myCamera.backgroundColor = newBGColor;
                currentBGColor = newBGColor;
                oldBGColor = newBGColor;
            }
            else
            {
                myCamera.backgroundColor = currentBGColor = oldBGColor * (1 - t) + newBGColor * t;
            }
        }
    }
}
