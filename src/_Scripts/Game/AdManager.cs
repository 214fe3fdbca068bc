/*
 * Decides when to show interstitial, banner and rewarded video ads, and turns ad results into game
 * events on EventManager. Start registers the event handlers and loads the saved score baselines.
 * On the first start only, and only for players who haven't bought the game, initHeyZap restores
 * the minutes since the last ad from a PlayerPrefs timestamp. Update advances the timers every
 * frame. The checks in hasPlayedEnoughForAds, isPlayerScoreGoodEnough and showForcedAdIfAppropiate
 * read those timers when OnPlayerDied and shouldDisplayVideoOption decide what to offer. Static
 * fields keep timers and baselines across scene reloads, while instance fields reset in each
 * Start.
 */
using GooglePlayGames;
using Lean.Common;
using Lean.Touch;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;


public class AdManager : MonoBehaviour {

	

	private const bool TEST_CREATIVES = false;

	/// <summary>
	/// Compared against minutesPlayedSinceLastAd, which Update advances by deltaTime/60 and
	/// initHeyZap seeds from the stored timestamp.
	/// </summary>
	private const float MINUTES_BETWEEN_ADS = 1.5f;
	private const int TOTAL_MINUTES_BEFORE_ADS_FRESH_INSTALL = 4;
	private const int TOTAL_MINUTES_BEFORE_OPT_IN_FRESH_INSTALL = 2;
	public static bool TEST_OPT_IN_VIDEO_ADS = false;
	public const bool ALWAYS_SHOW_OPT_IN = false;
	public const bool TEST_NO_VIDEO = false;


	private static bool heyZapInit = false;
	private static bool firstStart = false;
	private static bool afterfirstrewardAds = false;
	private static bool shouldResumeAudio = true;
	private static float sessionGameplayTimeSeconds = 0F;
	private bool alreadyPlayedVideo = false;
	AudioManager audioManager;
	private static bool shouldPauseAudio = false;


	private bool presentedOptInDialogThisRun = false;
	private static bool seenCreativeThisSession = false;
	/// <summary>
	/// Countdown in seconds; when it reaches zero on the main menu, Update checks the creative
	/// again and restarts the countdown at 0.5.
	/// </summary>
	private static float timeBeforeNoodleCreative = 3.0f;
	private static float minutesPlayedSinceLastAd = 0F;
	/// <summary>
	/// Reset to 0 on every death and raised to 2 only when showForcedAdIfAppropiate passes every
	/// check.
	/// </summary>
	public static float GameOverMenuDelaySeconds = 0F;

	private const string SCORE_BASELINE = "score_baseline";
	private const int SCORE_BASELINE_HARD_MIN = 25;
	private const int SCORE_BASELINE_DEFUALT = 50;
	/// <summary>
	/// Score a run must beat to be offered the opt-in video; each failed check lowers it by 10%,
	/// and choosing the skull sets it to that run's score.
	/// </summary>
	private static int score_baseline = SCORE_BASELINE_DEFUALT;

	private const string SCORE_BASELINE_DAILY = "score_baseline_daily";
	private static int score_baseline_daily = SCORE_BASELINE_DEFUALT;
	public Player player;
	public static AdManager _Instantiate;

	private static float DateTimeStampMinutes()
	{
		// Only differences between two stamps matter, so the fixed epoch just gives the
		// "timestamp-last-ad" key a common origin.
		return (float)(System.DateTime.UtcNow - new System.DateTime(2017,1,1)).TotalMinutes;
	}

	void Update()
	{
		timeBeforeNoodleCreative -= Time.deltaTime;
		minutesPlayedSinceLastAd += Time.deltaTime/60;
		// Polls every half second while idle in the main menu; session gameplay time grows only
		// while the player is playing.
		if(!player.isPlaying() && GameManager.inMainMenu() && timeBeforeNoodleCreative <= 0 )
		{
			timeBeforeNoodleCreative = 0.5f;
			showNoodleCreativeIfAppropiate();
		}
		else if(player.isPlaying())
		{
			sessionGameplayTimeSeconds += Time.deltaTime;
		}

		// Each flag causes one music call and is then cleared. shouldResumeAudio starts true, so
		// the first Update resumes the music.
		if (shouldPauseAudio)
		{
			audioManager.pauseMusic();
			shouldPauseAudio = false;
		}

		if(shouldResumeAudio)
		{
			audioManager.resumeMusic();
			shouldResumeAudio = false;
		}
	}

	void initRewardedVideoCallbacks()
	{
		
	}

	void initInterstitialCallbacks()
	{
	
	}

	void cookNoodles()
	{
		int sizeFor = -1;
	}

	public static bool isMediaPrepared = false;

	public void initHeyZap()
	{
		// The flag is static, so later scene loads don't repeat this setup.
		if( heyZapInit )
		{
			return;
		}

		
		initInterstitialCallbacks();
		initRewardedVideoCallbacks();


		heyZapInit = true;


		// The stored value is a timestamp in minutes, not an elapsed time: a stored 1000 with now
		// at 1003.5 gives 3.5 minutes. Zero means nothing is stored yet, so the count starts at 0
		// and now is saved. A negative result, from a clock set back, is clamped to 0.
		float timeSinceLastAd = PlayerPrefs.GetFloat( "timestamp-last-ad", 0F );
		if( timeSinceLastAd > 0F )
		{
			minutesPlayedSinceLastAd = DateTimeStampMinutes() - timeSinceLastAd;
		}
		else
		{
			minutesPlayedSinceLastAd = 0F;
			PlayerPrefs.SetFloat( "timestamp-last-ad", DateTimeStampMinutes() );
		}
		if( minutesPlayedSinceLastAd < 0F )
		{
			minutesPlayedSinceLastAd = 0F;
		}
	}

	private void OnAdShown( GameEventType.AdShown e )
	{
		// Only non-reward ads restart the spacing timer; GiveReward resets it separately.
		if( !e.isRewardVideo )
		{
			resetAdTimer();
		}
	}

    void Awake () 
	{
		Debug.Log("[AdManager] Awake ");
		
	}
	
	void Start () 
	{
        _Instantiate = this;
		timeBeforeNoodleCreative = 0.5f;
		presentedOptInDialogThisRun = false;
		GameOverMenuDelaySeconds = 0F;
		EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>( OnPlayerDied );
		EventManager.Instance.AddListener<GameEventType.QuitGame>( OnQuit );
		EventManager.Instance.AddListener<GameEventType.ReviewDialogTriggeredAttempt>( OnReviewDialogTriggeredAttempt );
		EventManager.Instance.AddListener<GameEventType.AdShown>( OnAdShown );
		EventManager.Instance.AddListener<GameEventType.OptedIn>( OnOptedIn );
		EventManager.Instance.AddListener<GameEventType.OptedOut>( OnOptedOut );
		audioManager = GameObject.Find("AudioGameObject").GetComponent<AudioManager>();
		score_baseline = PlayerPrefs.GetInt( SCORE_BASELINE, SCORE_BASELINE_DEFUALT );
		score_baseline_daily = PlayerPrefs.GetInt( SCORE_BASELINE_DAILY, SCORE_BASELINE_DEFUALT );
		// firstStart is static, so this block runs once per app process.
		if(!firstStart)
		{
			if(!Purchaser.hasBoughtGame())
			{
				initHeyZap();
			}
			firstStart = true;
			seenCreativeThisSession = false;
			cookNoodles();
		}
		alreadyPlayedVideo = false;
	}

	private void OnReviewDialogTriggeredAttempt( GameEventType.ReviewDialogTriggeredAttempt e )
	{
		if( e.wasFirstTime )
		{
			// Restarting the session clock means a forced ad needs another 45 seconds of play.
			sessionGameplayTimeSeconds = 0F;
		}
	}

	private void OnQuit( GameEventType.QuitGame e )
	{
		showNoodleCreativeIfAppropiate();
	}

	public void OnApplicationPause( bool paused )
	{
		if(!paused)
		{
			
		}
	}

	public void showNoodleCreative()
	{
		
	}

	private void resetAdTimer()
	{
		PlayerPrefs.SetFloat( "timestamp-last-ad", DateTimeStampMinutes() );
		minutesPlayedSinceLastAd = 0F;
	}

	public void GiveReward()
	{
		resetAdTimer();
		// Looks the AudioManager up again if the reference is null or its object was destroyed.
		if(!audioManager)
		{
			audioManager = GameObject.Find("AudioGameObject").GetComponent<AudioManager>();
		}

		// Players who bought the game get EarnedExtraLife directly; everyone else gets
		// VideoSuccess.
		if( Purchaser.hasBoughtGame())
		{
			EventManager.Instance.TriggerEvent( new GameEventType.EarnedExtraLife() );
		}
		else
		{
			EventManager.Instance.TriggerEvent( new GameEventType.VideoSuccess() );
		}
	}

    public void HideOpinMenu()
    {
		EventManager.Instance.TriggerEvent(new GameEventType.HideOpinMenu());
	}

	public void FailedReward( bool SDKFailure = false )
	{
		if( Purchaser.hasBoughtGame())
		{
			return;
		}
		EventManager.Instance.TriggerEvent( new GameEventType.VideoFailure( SDKFailure ) );
	}

	public void FailedMoneyReward( bool SDKFailure = false )
	{
		if( Purchaser.hasBoughtGame())
		{
			return;
		}
		EventManager.Instance.TriggerEvent(new GameEventType.PurchaseFailure(SDKFailure));
	}

	/// <summary>
	/// Returning players pass at once. Otherwise stored playtime (plus the current run for reward
	/// video) is checked with a strict &gt;: 150 seconds is 2.5 minutes, which passes the 2-minute
	/// opt-in limit but not the 4-minute forced-ad limit.
	/// </summary>
	private bool hasPlayedEnoughForAds( bool forRewardVideo = false )
	{
		if( AnalyticsManager.NumSessionsAllTime > 1 )
		{
			return true;
		}

		if( forRewardVideo && AnalyticsManager.NumRunsAllTime > 3)
		{
			return true;
		}

		int numSeconds = EncryptedPlayerPrefs.GetInt( "playtime", 0 );
		if( forRewardVideo )
		{
			numSeconds += player.getCurrentRunTimeSeconds();
		}

		float minutes = (numSeconds/60.0f);
		if( forRewardVideo )
		{
			return ( minutes > TOTAL_MINUTES_BEFORE_OPT_IN_FRESH_INSTALL );
		}
		else
		{
			return ( minutes > TOTAL_MINUTES_BEFORE_ADS_FRESH_INSTALL );
		}
	}

	private bool isPlayerScoreGoodEnough()
	{
		if( GameManager.playingDaily )
		{
			if( player.getScore() > score_baseline_daily )
			{
				return true;
			}
			// Each miss decays the bar and saves it: 50 → 45 → 41, because RoundToInt(4.5) rounds
			// to even 4. The bar never drops below 25.
			score_baseline_daily -= Mathf.RoundToInt( score_baseline_daily * 0.10f );
			if( score_baseline_daily < SCORE_BASELINE_HARD_MIN )
			{
				score_baseline_daily = SCORE_BASELINE_HARD_MIN;
			}
			PlayerPrefs.SetInt( SCORE_BASELINE_DAILY, score_baseline_daily );
			return false;
		}
		else
		{
			if( player.getScore() > score_baseline )
			{
				return true;
			}
			score_baseline -= Mathf.RoundToInt( score_baseline * 0.10f );
			if( score_baseline < SCORE_BASELINE_HARD_MIN )
			{
				score_baseline = SCORE_BASELINE_HARD_MIN;
			}
			PlayerPrefs.SetInt( SCORE_BASELINE, score_baseline );
			return false;
		}
	}

	private bool playerBeatHighScore()
	{
		// This local lookup by object name shadows the player field.
		Player player = GameObject.Find("Player").GetComponent<Player>();
		if( !GameManager.playingDaily )
		{
			return player.achievedHighScore();
		}
		else
		{
			// In daily mode, earning a star also counts as a success and suppresses the forced ad.
			return (player.achievedHighScoreDaily() || player.earnedStarThisRound());
		}
	}

	private bool hasBeenPromptedToReviewGame()
	{
		int seenRateDialog = PlayerPrefs.GetInt( "seenRateDialog", 0 ); 
		if( seenRateDialog > 0 )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The checks run in order, and the first failing one ends the call without showing the
	/// creative.
	/// </summary>
	private void showNoodleCreativeIfAppropiate()
	{
		if( seenCreativeThisSession )
		{
			return;
		}

		if( Purchaser.hasBoughtGame() )
		{
			return;
		}

		if( !hasPlayedEnoughForAds( false ) )
		{
			return;
		}

		if( !hasBeenPromptedToReviewGame() )
		{
			return;
		}

		showNoodleCreative();
	}

    //启屏
    public void ShowInterstitial()
    {
		if(!Purchaser.hasRemoveAD())
		{
			UnityHelper.Unity_PopAD();
		}
	}

    public void ShowBannel()
    {
		// The counter is saved, so the banner appears on every second call across sessions: 1 does
		// nothing, 2 shows it and resets to 0.
		PlayerPrefs.SetInt("ShowBanner", PlayerPrefs.GetInt("ShowBanner")+1);
		if(!Purchaser.hasRemoveAD()&&PlayerPrefs.GetInt("ShowBanner")>=2)
		{
			UnityHelper.Unity_BannerAD();
			PlayerPrefs.SetInt("ShowBanner", 0);
		}
    }
    public void HideBannel()
    {
		UnityHelper.Unity_CloseBannerAD();
    }
	private void showForcedAdIfAppropiate()
	{
		if( GameManager.tutorialModeOn() )
		{
			return;
		}

		if( Purchaser.hasBoughtGame() )
		{
			return;
		}

		if( playerBeatHighScore() )
		{
			return;
		}

		if( !hasPlayedEnoughForAds( false ) )
		{
			return;
		}

		if( !hasBeenPromptedToReviewGame() )
		{
			return;
		}

		// Spacing, session length and an opt-in already offered this run each block the forced ad.
		if( minutesPlayedSinceLastAd < MINUTES_BETWEEN_ADS )
		{
			return;
		}

		if( sessionGameplayTimeSeconds < 45 )
		{
			return;
		}

		if( presentedOptInDialogThisRun )
		{
			return;
		}

		// No ad is shown here; the only effect is a longer game-over menu delay.
		GameOverMenuDelaySeconds = 2F;
	}

	public bool isVideoAvailable()
	{
		if( Purchaser.hasBoughtGame())
		{
			return true;
		}
		return false;
    }

	public bool shouldDisplayVideoOption()
	{
		Debug.Log("video ads :" + TEST_OPT_IN_VIDEO_ADS);

		// The test flag is cleared on first use, so it forces the option only once.
		if( TEST_OPT_IN_VIDEO_ADS )
		{
            if (PlayerPrefs.GetInt("InfiniteRevive") == 1)
            {
                TEST_OPT_IN_VIDEO_ADS = false;
                return true;
            }else
            {
                TEST_OPT_IN_VIDEO_ADS = false;
                return true;
            }
        }

		if( presentedOptInDialogThisRun )
		{
			return false;
		}

		if( !hasPlayedEnoughForAds( true ) )
		{
			return false;
		}

		if( !isPlayerScoreGoodEnough() )
		{
			return false;
		}

		// The editor skips the availability check so the option can be tested there.
		if( !Application.isEditor && !isVideoAvailable() )
		{
			return false;
		}

        return true;
	}

	public void startVideo()
	{
        // Revive-all owners get the extra life without watching a video.
        if (Purchaser.hasReviveAll())
        {
			EventManager.Instance.TriggerEvent(new GameEventType.EarnedExtraLife());
		}
        else
        {
			UnityHelper.Unity_PlayVideoAD();
		}
	}

	private void OnOptedIn( GameEventType.OptedIn e )
	{
		presentedOptInDialogThisRun = true;
	}

	private void OnOptedOut( GameEventType.OptedOut e )
	{
		presentedOptInDialogThisRun = true;
	}

	private void OnPlayerDied( GameEventType.PlayerDiedEvent e )
	{
		GameOverMenuDelaySeconds = 0F;

		// This interstitial depends only on the score, not on the forced-ad checks.
		if (player.getScore() >= 30)
		{
			ShowInterstitial();
		}

		if( e.possibleRevival )
		{
			presentedOptInDialogThisRun = true;
		}

		// Choosing the skull resets the baseline to this score. A death with no revival offered
		// runs the forced-ad check instead.
		if( e.choseSkull )
		{
			if( GameManager.playingDaily )
			{
				score_baseline_daily = player.getScore();
				PlayerPrefs.SetInt( SCORE_BASELINE_DAILY, score_baseline_daily );
			}
			else
			{
				score_baseline = player.getScore();
				PlayerPrefs.SetInt( SCORE_BASELINE, score_baseline );
			}
		}
		else if( !e.possibleRevival )
		{
			showForcedAdIfAppropiate();
		}
	}
}
