/*
 * Plays sound effects and background music in response to EventManager events. One manager is kept
 * across scene loads through a static reference. The sound and music flags are static; they are
 * loaded from PlayerPrefsExt and written back when the audio button event arrives. Effects play
 * through one AudioSource with PlayOneShot, combo jumps through a second source whose pitch is
 * changed, and music through a static looping source that is created once. Two timers, advanced in
 * Update with unscaled time, limit how quickly the jump and black explosion sounds can repeat.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public AudioClip blackExplosion;
    public AudioClip shieldAlert;
    public AudioClip shieldDeactivated;
    public AudioClip shieldActivated;
    public AudioClip jumpSound;
    public AudioClip landedSound;
    public AudioClip diedSound;
    public AudioClip powerupSound;
    public AudioClip slowMotionSound;
    public AudioClip starSound;
    public AudioClip mushroomSound;
    public AudioClip explosionPowerupSound;
    public AudioClip musicClip;
    public AudioClip newHighScore;
    public AudioClip gravityEffect;
    public AudioClip reviveSound;
    public AudioClip megaJump;
    public AudioClip multiplier;
    public AudioClip thunderbolt;
    public AudioClip smallBlast;
    public AudioClip blackHole;

    //static
    static AudioManager instanceRef; //this

    private AudioSource source;
    /// <summary>
    /// Static, so the music source and its playback survive when later duplicate managers are
    /// destroyed. OnEnable creates it only while it is still null.
    /// </summary>
    static private AudioSource bgMusic;

    /// <summary>
    /// These flags are shared by all instances. OnAudioButtonClicked is the only shown place that
    /// writes them back to PlayerPrefsExt.
    /// </summary>
    static private bool soundEnabled = true;
    static private bool musicEnabled = true;
    static private bool useAltExplosion = false;

    Player player;
    bool shieldUp;

    AudioSource jumpSource;

    /// <summary>
    /// Seconds since the last jump or black explosion sound. Update advances them with unscaled
    /// time, so slow motion does not stretch the throttle.
    /// </summary>
    float lastPlayedJumpSound = 0;
    float lastBlackExplosion = 0;

	// Use this for initialization
	void Start ()
	{
	    this.shieldUp = false;
        soundEnabled = PlayerPrefsExt.GetBool("sound", true);
        musicEnabled = PlayerPrefsExt.GetBool("music", true);
        player = GameObject.Find("Player").GetComponent<Player>();
	}

    public void playSound(AudioClip clip)
    {
        if (soundEnabled)
        {
            this.source.PlayOneShot(clip, 1.0f);
        }
    }

    public void pauseMusic()
    {
        // pauseMusic, resumeMusic and OnGameStarted rely on bgMusic having already been created in
        // OnEnable.
        if (musicEnabled == true && bgMusic.isPlaying == true)
        {
            bgMusic.Pause();
            Debug.Log("[AudioManager - pauseMusic] The background music is paused ");
        }
    }

    public void resumeMusic()
    {
        if (musicEnabled == true && bgMusic.isPlaying == false)
        {
            bgMusic.Play();
            Debug.Log("[AudioManager - resumeMusic] The background music is resumed ");
        }
    }

    private void subscribeEvents()
    {
        EventManager.Instance.AddListener<GameEventType.JumpStarted>(OnJumpStarted);
        EventManager.Instance.AddListener<GameEventType.AddedComboEvent>(OnIncreasedCombo);
        EventManager.Instance.AddListener<GameEventType.FinishedComboEvent>(OnFinishedCombo);
        EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>(OnPlayerDied);
        EventManager.Instance.AddListener<GameEventType.PowerupCollectedEvent>(OnPowerupCollected);
        EventManager.Instance.AddListener<GameEventType.AudioButtonClicked>(OnAudioButtonClicked);
        EventManager.Instance.AddListener<GameEventType.ShieldStatusChanged>(OnShieldChanged);
        EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);
        EventManager.Instance.AddListener<GameEventType.ScoreIncreasedEvent>(OnScoreIncreased);
        EventManager.Instance.AddListener<GameEventType.EarnedExtraLife>(OnEarnedExtraLife);
        EventManager.Instance.AddListener<GameEventType.CompletedLoopEvent>(OnCompletedLoop);
        EventManager.Instance.AddListener<GameEventType.SmallBlastEvent>(OnSmallBlast);
        EventManager.Instance.AddListener<GameEventType.NewHighScoreReachedEvent>(OnNewHighScoreReached);
    }

    void Awake()
    {
        // The first manager persists across scene loads. Any later copy subscribes the persisting
        // instance's handlers again and then destroys itself immediately.
        if(instanceRef == null)
        {
            instanceRef = this;
            DontDestroyOnLoad(gameObject);
            subscribeEvents();
        }
        else
        {
            instanceRef.subscribeEvents();
            DestroyImmediate(gameObject);
        }
    }

    void OnEnable()
    {
        // Effects use one source and combo jumps use a separate one, so changing the jump pitch
        // never affects the other effects.
        source = gameObject.AddComponent<AudioSource>() as AudioSource;
        jumpSource = gameObject.AddComponent<AudioSource>() as AudioSource;
        soundEnabled = PlayerPrefsExt.GetBool("sound", true);
        musicEnabled = PlayerPrefsExt.GetBool("music", true);

        
        if(bgMusic == null)
        {
            bgMusic = gameObject.AddComponent<AudioSource>() as AudioSource;
            bgMusic.clip = this.musicClip;
            bgMusic.loop = true;
            if (musicEnabled)
            {
                bgMusic.Play();
            }
        }
    }

    public void playHighScoreEffect()
    {
        if (soundEnabled)
        {
            this.source.PlayOneShot(newHighScore, 1);
        }
    }

    private void OnNewHighScoreReached(GameEventType.NewHighScoreReachedEvent e)
    {
        playHighScoreEffect();
    }

    private void OnEarnedExtraLife(GameEventType.EarnedExtraLife e)
    {
        if (soundEnabled)
        {
            this.source.PlayOneShot(reviveSound, 1);
        }
    }

    private void OnCompletedLoop(GameEventType.CompletedLoopEvent e)
    {
        if (soundEnabled)
        {
            // A volume scale of 2 plays the multiplier clip at twice the normal level.
            this.source.PlayOneShot(multiplier, 2);
        }
    }

    private void OnAudioButtonClicked(GameEventType.AudioButtonClicked e)
    {
        // The stored flag is compared with the event's new flag before it is overwritten. Music
        // therefore starts only on an off-to-on change and stops only on an on-to-off change.
        if (musicEnabled == false && e.musicEnabled == true)
        {
            bgMusic.Play();
        }
        else if(musicEnabled == true && e.musicEnabled == false)
        {
            bgMusic.Stop();
        }

        AudioManager.soundEnabled = e.soundEnabled;
        AudioManager.musicEnabled = e.musicEnabled;

        PlayerPrefsExt.SetBool("sound", soundEnabled);
        PlayerPrefsExt.SetBool("music", musicEnabled);
    }

    private void OnScoreIncreased(GameEventType.ScoreIncreasedEvent e)
    {
        if (!soundEnabled)
        {
            return;
        }

        float explosionDistanceFromPlayer = e.explosionDistanceFromPlayer;
        // The distance is clamped to 1..40, the input range given to convertToRange, whose output
        // ends are 0.8 at 1 and 0.05 at 40.
        if (explosionDistanceFromPlayer < 1)
        {
            explosionDistanceFromPlayer = 1;
        }
        if (explosionDistanceFromPlayer > 40)
        {
            explosionDistanceFromPlayer = 40;
        }

        if (e.blackExplosion)
        {
            // Plays at most once per 0.2 s of real time; blasts inside that window are dropped,
            // not queued. The counter starts at 0, so none play during the first 0.2 s.
            if (lastBlackExplosion > 0.2f)
            {
                lastBlackExplosion = 0;
                source.PlayOneShot(blackExplosion, explosionDistanceFromPlayer.convertToRange(1, 40, 0.8f, 0.05f));
            }
        }
    }

    void OnGameStarted(GameEventType.GameStartedEvent e)
    {
        if (musicEnabled && !bgMusic.isPlaying)
        {
            bgMusic.Play();
        }
    }

    void OnSmallBlast(GameEventType.SmallBlastEvent e)
    {
        if (soundEnabled)
        {
            source.PlayOneShot(smallBlast);
        }
    }

    private void OnPowerupCollected(GameEventType.PowerupCollectedEvent e)
    {

        if (!soundEnabled)
        {
            return;
        }

        if (e.type == Pickup.EffectType.Explosion)
        {
            source.PlayOneShot(explosionPowerupSound);
            AudioManager.useAltExplosion = !AudioManager.useAltExplosion;
         
        }
        else if (e.type == Pickup.EffectType.Star)
        {
            source.PlayOneShot(starSound, 1f);
        }
        else if (e.type == Pickup.EffectType.Mushroom)
        {
            source.PlayOneShot(mushroomSound, 1f);
        }
        else if (e.type == Pickup.EffectType.Gravity)
        {
            source.PlayOneShot(gravityEffect, 1f);
        }
        else if (e.type == Pickup.EffectType.MegaJump)
        {
            source.PlayOneShot(megaJump, 1f);
        }
        else if (e.type == Pickup.EffectType.Thunderbolt)
        {
            source.PlayOneShot(thunderbolt, 1f);
        }
        else if(e.type == Pickup.EffectType.BlackHole)
        {
            source.PlayOneShot(blackHole, 1f);
        }
    }

    void OnPlayerDied(GameEventType.PlayerDiedEvent e)
    {
        // Both clips start together on the effects source. A death with choseSkull set plays
        // neither.
        if (soundEnabled && !e.choseSkull)
        {
            source.PlayOneShot(landedSound, 1f);
            source.PlayOneShot(diedSound, 1f);
        }
    }
    void OnJumpStarted(GameEventType.JumpStarted e)
    {


    }

    void OnIncreasedCombo(GameEventType.AddedComboEvent e)
    {
        if (!soundEnabled)
        {
            return;
        }

        // Combo jumps closer together than 0.15 s of real time are skipped.
        if (lastPlayedJumpSound > 0.15f)
        {
            // The pitch follows the combo position's distance from the world origin. The distance
            // is capped at 50 and passed to convertToRange as 5..50 mapped to 0.975..1.15.
            float len = e.pos.magnitude;

            if (len > 50)
            {
                len = 50;
            }

            jumpSource.pitch = len.convertToRange(5, 50, 0.975f, 1.15f);
            jumpSource.PlayOneShot(jumpSound, 1f);
            lastPlayedJumpSound = 0;
        }
    }

    void OnFinishedCombo(GameEventType.FinishedComboEvent e)
    {

    }

    void OnShieldChanged(GameEventType.ShieldStatusChanged e)
    {
        if (soundEnabled)
        {
            if (e.shieldActivated)
            {
                source.PlayOneShot(shieldActivated, 1);
            }
            else
            {
                source.PlayOneShot(shieldDeactivated, 1);
            }
        }
    }

    // Update is called once per frame
    void Update () {

        lastPlayedJumpSound += Time.unscaledDeltaTime;
        lastBlackExplosion += Time.unscaledDeltaTime;
	}
}
