/*
 * Collects gameplay, ad and menu statistics, keeps running totals in PlayerPrefs, and sends them
 * as custom events through Unity Analytics. Awake subscribes handlers to EventManager game events,
 * and Start finds the Player object. Start also runs a one-time setup per process, guarded by the
 * static mInit flag, that loads the stored totals, resets the session counters and logs a
 * session-start event. Each handler bumps its counters, writes them back at once, and builds a
 * parameter dictionary for LogEvent. All state is static, so every instance shares the counters
 * and the cached Player, and handlers that read the player rely on Start or LogGameOverEvent
 * having found it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using System;

public class AnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// Cached Player shared by every static method. It is filled lazily by Start or
    /// LogGameOverEvent, and handlers that read scores dereference it without a check.
    /// </summary>
    static Player player = null;
    private const bool FlurryEnabled = true;
    private const bool UnityAnalyticsEnabled = true;

    /* Saved stats - cached at app start*/
    private const string NUM_RUNS_ALL_TIME = "A:num_runs_all_time"; // int
    /// <summary>
    /// PlayerPrefs keys for persisted totals. Each uses the "A:" prefix, and each is read once in
    /// initStats and rewritten whenever its counter changes.
    /// </summary>
    private const string FARTHEST_LEAP_DISTANCE_ALL_TIME = "A:farthest_leap_distance_all_time";//int
    private const string FURTHEST_PHASE_ALL_TIME = "A:furthest_phase_all_time"; // int
    private const string OPT_OUTS_ALL_TIME = "A:opt_out_all_time"; // int
    private const string OPT_INS_ALL_TIME = "A:opt_in_all_time"; // int
    private const string TOTAL_ADS_SHOWN_ALL_TIME = "A:total_ads_all_time"; // int
    private const string NUM_INCOMPLETE_VIDEOS_ALL_TIME = "A:num_incomplete_video_all_time"; // int
    private const string NUM_TIMES_LEADERBOARD_TAPPED_ALL_TIME = "A:num_leaderboard_taps_all_time"; // int
    private const string NUM_ACHIEVEMENTS_TAPPED_ALL_TIME = "A:num_achievement_taps_all_time"; // int
    private const string INCOMPLETE_VIDEOS_ALL_TIME = "A:incomplete_videos_all_time"; // int
    private const string NUM_SDK_ERROR_VIDEOS_ALL_TIME = "A:sdk_error_videos"; // int
    private const string NUM_USER_CANCELLED_VIDEOS_ALL_TIME = "A:user_cancelled_video_all_time"; // int
    private const string NUM_RUNS_PREVIOUS_SESSION = "A:num_runs_previous_session"; // int
    private const string NUM_ADS_PREVIOUS_SESSION = "A:num_ads_previous_session"; // int
    private const string NUM_SESSIONS_ALL_TIME = "A:num_sessions_all_time"; // int
    private const string NUM_RUNS_SINCE_HIGH_SCORE = "A:num_runs_since_high_score"; // int
    private const string NUM_LATER_TAPS_ALL_TIME = "A:num_later_taps_all_time"; // int
    private const string LAST_SCORE_MADE = "A:last_score_made"; // int
    private const string NUM_REWARD_ADS_SHOWN_ALL_TIME = "A:num_reward_ads_shown"; // int
    private const string PERCENT_REWARD_ADS = "A:percent_reward_ads"; // int
    private const string NUM_SHARES_ALL_TIME = "A:num_shares_all_time"; // int

    // analytics stuff
    static int NumRunsThisSession = 0;
    /// <summary>
    /// In-memory statistics. Fields named ThisSession are zeroed in initStats. Most AllTime fields
    /// are loaded from PlayerPrefs there and stay in sync because every increment is written
    /// straight back.
    /// </summary>
    public static int NumRunsAllTime = 0;
    public static int NumSessionsAllTime = 0;
    public static int NumSharesAllTime = 0;
    static int ScoreLastRun = 0;
    static int HighestScoreThisSession = 0;
    static int HighestScoreAllTime = 0;
    static int FarthestLeapDistanceAllTime = 0;
    static int MultiplierThisRun = 0;
    static int LargestMultiplierAllTime = 0;
    static int PhaseThisRun = 0;
    static int FarthestPhaseAllTime = 0;
    static bool GotAchievementThisRun = false;
    static bool GotFurthestPhaseThisRun = false;
    static bool GotHighestMultiplierThisRun = false;
    static float RunLengthSeconds = 0;
    static float TotalPlayTimeMinutes = 0;
    static int NumOptOutsThisSession = 0;
    static int NumOptOutsAllTime = 0;
    static int NumOptInsThisSession = 0;
    static int NumOptInsAllTime = 0;
    static int TotalNumAdsShownThisSession = 0;
    static int TotalNumAdsShownAllTime = 0;
    static int TotalNumRewardAdsShownAllTime = 0;
    /// <summary>
    /// Reward ads as a percentage of all ads shown. It is recomputed and persisted on every ad in
    /// OnAdShown.
    /// </summary>
    static int PercentRewardAdsToForcedInterstitials = 0;
    static int NumIncompleteVideosAllTime = 0;
    static int NumUserCancelledVideosAllTime = 0;
    static int NumSDKErrorVideosAllTime = 0;
    static int NumTimesLeaderboardTappedAllTime = 0;
    static int NumTimesAchievementsTappedAllTime = 0;
    /// <summary>
    /// Counts game overs since the last opt-in or opt-out choice. LogGameOverEvent increments it
    /// and LogOptInOrOutEvent resets it to zero.
    /// </summary>
    static int NumRunsSinceLastOptInDialogThisSession = 0;
    static int NumRunsPreviousSession = 0;
    static int NumAdsPreviousSession = 0;
    /// <summary>
    /// Whole days between the stored first-launch stamp and this launch, set only in initStats.
    /// </summary>
    static int DaysSinceFirstPlay = 0;
    static int NumRunsSinceHighScore = 0;
    static int NumAchievementsUnlocked = 0;
    static int NumLaterTapsAllTime = 0;

    /// <summary>
    /// Static, so it survives scene reloads. Later Start calls then skip reloading stats and do not
    /// log a second session start.
    /// </summary>
    static bool mInit = false;

    /// <summary>
    /// Returns fractional days elapsed from a fixed UTC reference date. Differences between two
    /// stamps give elapsed days, which is how DaysSinceFirstPlay is derived.
    /// </summary>
    public static float DateTimeStamp()
    {
        return (float)(DateTime.UtcNow - new DateTime(2017, 1, 1)).TotalDays;
    }

    /// <summary>
    /// Writes one Unity console line per tracked statistic for inspection. It changes no state.
    /// </summary>
    void PrintAnalytics()
    {
        Debug.Log("PercentRewardAdsToForcedInterstitials = " + PercentRewardAdsToForcedInterstitials);
        Debug.Log("NumRunsThisSession = " + NumRunsThisSession);
        Debug.Log("NumRunsAllTime = " + NumRunsAllTime);
        Debug.Log("NumSessionsAllTime = " + NumSessionsAllTime);
        Debug.Log("ScoreLastRun = " + ScoreLastRun);
        Debug.Log("HighestScoreThisSession = " + HighestScoreThisSession);
        Debug.Log("HighestScoreAllTime = " + HighestScoreAllTime);
        Debug.Log("FarthestLeapDistanceAllTime = " + FarthestLeapDistanceAllTime);
        Debug.Log("MultiplierThisRun = " + MultiplierThisRun);
        Debug.Log("LargestMulitplierAllTime = " + LargestMultiplierAllTime);
        Debug.Log("PhaseThisRun = " + PhaseThisRun);
        Debug.Log("FarthestPhaseAllTime = " + FarthestPhaseAllTime);
        Debug.Log("GotAchievementThisRun  = " + GotAchievementThisRun);
        Debug.Log("GotFurthestPhaseThisRun  = " + GotFurthestPhaseThisRun);
        Debug.Log("GotHighestMultiplierThisRun  = " + GotHighestMultiplierThisRun);
        Debug.Log("RunLengthSeconds  = " + RunLengthSeconds);
        Debug.Log("TotalPlayTimeMinutes = " + TotalPlayTimeMinutes);
        Debug.Log("NumOptOutsThisSession = " + NumOptOutsThisSession);
        Debug.Log("NumOptOutsAllTime = " + NumOptOutsAllTime);
        Debug.Log("NumOptInsThisSession = " + NumOptInsThisSession);
        Debug.Log("NumOptInsAllTime = " + NumOptInsAllTime);
        Debug.Log("TotalNumAdsShownThisSession = " + TotalNumAdsShownThisSession);
        Debug.Log("TotalNumAdsShownAllTime = " + TotalNumAdsShownAllTime);
        Debug.Log("NumIncompleteVideosAllTime = " + NumIncompleteVideosAllTime);
        Debug.Log("NumUserCancelledVideosAllTime = " + NumUserCancelledVideosAllTime);
        Debug.Log("NumSDKErrorVideosAllTime = " + NumSDKErrorVideosAllTime);
        Debug.Log("NumTimesLeaderboardTappedAllTime = " + NumTimesLeaderboardTappedAllTime);
        Debug.Log("NumTimesAchievementsTappedAllTime = " + NumTimesAchievementsTappedAllTime);
        Debug.Log("NumRunsSinceLastOptInDialogThisSession = " + NumRunsSinceLastOptInDialogThisSession);
        Debug.Log("NumRunsPreviousSession = " + NumRunsPreviousSession);
        Debug.Log("NumAdsPreviousSession = " + NumAdsPreviousSession);
        Debug.Log("DaysSinceFirstPlay = " + DaysSinceFirstPlay);
        Debug.Log("NumRunsSinceHighScore = " + NumRunsSinceHighScore);
        Debug.Log("NumAchievementsUnlocked = " + NumAchievementsUnlocked);
        Debug.Log("NumLaterTapsAllTime = " + NumLaterTapsAllTime);
    }

    // Call this only when a profile exists, due to player prefs
    void initStats()
    {
        // Loads all-time totals with defaults for a first run. High score, multiplier and play
        // time come from EncryptedPlayerPrefs rather than the plain "A:" keys, and multiplier and
        // phase default to 1 rather than 0.
        NumSharesAllTime = PlayerPrefs.GetInt(NUM_SHARES_ALL_TIME, 0);
        ScoreLastRun = PlayerPrefs.GetInt(LAST_SCORE_MADE, 0);
        PercentRewardAdsToForcedInterstitials = PlayerPrefs.GetInt(PERCENT_REWARD_ADS, 0);
        TotalNumRewardAdsShownAllTime = PlayerPrefs.GetInt(NUM_REWARD_ADS_SHOWN_ALL_TIME, 0);
        NumRunsAllTime = PlayerPrefs.GetInt(NUM_RUNS_ALL_TIME, 0);
        HighestScoreAllTime = EncryptedPlayerPrefs.GetInt("score", 0);
        FarthestLeapDistanceAllTime = PlayerPrefs.GetInt(FARTHEST_LEAP_DISTANCE_ALL_TIME, 0);
        LargestMultiplierAllTime = EncryptedPlayerPrefs.GetInt("multiplier", 1);
        FarthestPhaseAllTime = PlayerPrefs.GetInt(FURTHEST_PHASE_ALL_TIME, 1);
        NumOptOutsAllTime = PlayerPrefs.GetInt(OPT_OUTS_ALL_TIME, 0);
        NumOptInsAllTime = PlayerPrefs.GetInt(OPT_INS_ALL_TIME, 0);
        TotalNumAdsShownAllTime = PlayerPrefs.GetInt(TOTAL_ADS_SHOWN_ALL_TIME, 0);
        NumIncompleteVideosAllTime = PlayerPrefs.GetInt(INCOMPLETE_VIDEOS_ALL_TIME, 0);
        NumUserCancelledVideosAllTime = PlayerPrefs.GetInt(NUM_USER_CANCELLED_VIDEOS_ALL_TIME, 0);
        NumSDKErrorVideosAllTime = PlayerPrefs.GetInt(NUM_SDK_ERROR_VIDEOS_ALL_TIME, 0);
        NumTimesLeaderboardTappedAllTime = PlayerPrefs.GetInt(NUM_TIMES_LEADERBOARD_TAPPED_ALL_TIME, 0);
        NumTimesAchievementsTappedAllTime = PlayerPrefs.GetInt(NUM_ACHIEVEMENTS_TAPPED_ALL_TIME, 0);
        NumRunsPreviousSession = PlayerPrefs.GetInt(NUM_RUNS_PREVIOUS_SESSION, 0);
        NumAdsPreviousSession = PlayerPrefs.GetInt(NUM_ADS_PREVIOUS_SESSION, 0);
        NumSessionsAllTime = PlayerPrefs.GetInt(NUM_SESSIONS_ALL_TIME, 0);
        NumRunsSinceHighScore = PlayerPrefs.GetInt(NUM_RUNS_SINCE_HIGH_SCORE, 0);
        // Divides the stored integer by 60 and rounds to whole minutes. For example, 200 gives
        // 3.33, which becomes 3.
        TotalPlayTimeMinutes = Mathf.RoundToInt(EncryptedPlayerPrefs.GetInt("playtime", 0) / 60f);
        NumLaterTapsAllTime = PlayerPrefs.GetInt(NUM_LATER_TAPS_ALL_TIME, 0);
        NumAchievementsUnlocked = PlayerPrefs.GetInt("numUnlocked", 0);

        // On the very first launch it records today's stamp as the first-play day. Later launches
        // compute DaysSinceFirstPlay against that stamp.
        if (PlayerPrefs.GetInt("first_init", 0) == 0) {
            PlayerPrefs.SetInt("first_init", 1);
            PlayerPrefs.SetFloat("app_init_day", DateTimeStamp());
            DaysSinceFirstPlay = 0;
        } else {
            // Example: a stored stamp of 10.2 and a current stamp of 13.9 differ by 3.7, which
            // rounds to 4 days.
            DaysSinceFirstPlay = Mathf.RoundToInt(DateTimeStamp() - PlayerPrefs.GetFloat("app_init_day"));
        }
        // Needs to be after
        PlayerPrefs.SetInt(NUM_SESSIONS_ALL_TIME, ++NumSessionsAllTime);

        // Session counters are zeroed only here. NumRunsPreviousSession and NumAdsPreviousSession
        // were read above first, so they still hold the values that the last session wrote under
        // the previous-session keys.
        NumRunsThisSession = 0;
        TotalNumAdsShownThisSession = 0;
        HighestScoreThisSession = 0;
        NumOptOutsThisSession = 0;
        NumOptInsThisSession = 0;
        NumRunsSinceLastOptInDialogThisSession = 0;
    }

    /// <summary>
    /// Registers the handlers in Awake so they are attached before any game event that fires after
    /// scene load. The EventManager instance must already exist at this point.
    /// </summary>
    void Awake()
    {
        EventManager.Instance.AddListener<GameEventType.GameStartedEvent>(OnGameStarted);
        EventManager.Instance.AddListener<GameEventType.VideoFailure>(OnVideoFailure);
        EventManager.Instance.AddListener<GameEventType.OptedIn>(OnOptIn);
        EventManager.Instance.AddListener<GameEventType.OptedOut>(OnOptOut);
        EventManager.Instance.AddListener<GameEventType.AdShown>(OnAdShown);
        EventManager.Instance.AddListener<GameEventType.MoreGamesTapped>(OnMoreGamesButtonTapped);
        EventManager.Instance.AddListener<GameEventType.RateGameChoiceMade>(OnRateGameChoiceMade);
        EventManager.Instance.AddListener<GameEventType.LeaderboardsOrAchievementsTapped>(OnLeaderboardOrAchievementsTapped);
        EventManager.Instance.AddListener<GameEventType.PlayerDiedEvent>(OnPlayerDied);
        EventManager.Instance.AddListener<GameEventType.RemoveAdsTapped>(OnRemoveAdsTapped);
        EventManager.Instance.AddListener<GameEventType.PurchaseSuccessful>(OnPurcahseSuccessful);
    }

    /// <summary>
    /// Sends the same all-time ad and progress summary as OnRemoveAdsTapped, under a different
    /// event name, so taps and completed purchases can be compared.
    /// </summary>
    void OnPurcahseSuccessful(GameEventType.PurchaseSuccessful e)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "[all time] total ads shown", TotalNumAdsShownAllTime },
            { "[all time] # opt-ins", NumOptInsAllTime },
            { "[all time] # opt-outs", NumOptOutsAllTime },
            { "[all time] % reward to forced", PercentRewardAdsToForcedInterstitials },
            { "[all time] high score", HighestScoreAllTime.RoundToNearest(25) },
            { "[all time] # runs", NumRunsAllTime },
            { "[all time] # sessions", NumSessionsAllTime },
        };
        LogEvent("Remove Ads Successful", parameters, false);
    }

    void OnRemoveAdsTapped(GameEventType.RemoveAdsTapped e)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "[all time] total ads shown", TotalNumAdsShownAllTime },
            { "[all time] # opt-ins", NumOptInsAllTime },
            { "[all time] # opt-outs", NumOptOutsAllTime },
            { "[all time] % reward to forced", PercentRewardAdsToForcedInterstitials },
            { "[all time] high score", HighestScoreAllTime.RoundToNearest(25) },
            { "[all time] # runs", NumRunsAllTime },
            { "[all time] # sessions", NumSessionsAllTime },
        };
        LogEvent("Remove Ads Tapped", parameters, false);
    }

    /// <summary>
    /// Labels the run's mode from GameManager.playingDaily for the "[run] game mode" parameter.
    /// </summary>
    string gameModeString()
    {
        return (GameManager.playingDaily) ? "Daily Tournament" : "Classic";
    }

    void OnPlayerDied(GameEventType.PlayerDiedEvent e)
    {
        // Logs only when the death allows a revival, which is reported as the reward dialog being
        // shown. Deaths without that option produce no event here.
        if (e.possibleRevival) {
            Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "[run] game mode", gameModeString() },
            { "[run] current score", player.getScore().RoundToNearest(25) },
            { "[run] current multiplier", player.getScoreMultiplier() },
            { "[run] current score/high-score %", ScoreToHighScoreRatio() },
            { "[session] # runs played", NumRunsThisSession },
            { "[session] # runs since last Opt-In Dialog", NumRunsSinceLastOptInDialogThisSession },
            { "[all-time] # runs played", NumRunsAllTime },
            { "[all time] # opt-ins", NumOptInsAllTime },
            { "[all time] # opt-outs", NumOptOutsAllTime },
            { "[all time] % reward to forced", PercentRewardAdsToForcedInterstitials },
        };
            LogEvent("Reward Dialog Shown", parameters, false);
        }
    }

    void OnLeaderboardOrAchievementsTapped(GameEventType.LeaderboardsOrAchievementsTapped e)
    {
        // If the button is neither of the two known names, the event is logged under the literal
        // name "null" and no counter changes.
        string button = "null";
        if (e.button.Equals("Leaderboards")) {
            button = "Leaderboards Tapped";
            PlayerPrefs.SetInt(NUM_TIMES_LEADERBOARD_TAPPED_ALL_TIME, ++NumTimesLeaderboardTappedAllTime);
        } else if (e.button.Equals("Achievements")) {
            button = "Achievements Tapped";
            PlayerPrefs.SetInt(NUM_ACHIEVEMENTS_TAPPED_ALL_TIME, ++NumTimesAchievementsTappedAllTime);
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "[all time] high score", HighestScoreAllTime.RoundToNearest(25) },
            { "[previous run] score", ScoreLastRun},
            { "[session] # runs", NumRunsThisSession },
            { "[all-time] # runs", NumRunsAllTime },
            { "[all-time] total play time", TotalPlayTimeMinutes },
            { "[all-time] # times leaderboards tapped", NumTimesLeaderboardTappedAllTime },
            { "[all-time] # times achievements tapped", NumTimesAchievementsTappedAllTime },
            { "[all-time] largest multiplier", LargestMultiplierAllTime },
            { "[all-time] furthest leap", FarthestLeapDistanceAllTime },
            { "[all-time] furthest phase", FarthestPhaseAllTime},
        };
        LogEvent(button, parameters, false);
    }

    /// <summary>
    /// Shared by OnOptIn and OnOptOut, which have already incremented their own counters, so the
    /// reported opt-in and opt-out totals include this choice.
    /// </summary>
    void LogOptInOrOutEvent(string eventName)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "[run] game mode", gameModeString() },
            { "[run] current score", player.getScore().RoundToNearest(25) },
            { "[run] current multiplier", player.getScoreMultiplier() },
            { "[run] current score/high-score %", ScoreToHighScoreRatio() },
            { "[session] # runs played", NumRunsThisSession },
            { "[session] # runs since last Opt-In Dialog", NumRunsSinceLastOptInDialogThisSession },
            { "[all-time] # runs played", NumRunsAllTime },
            { "[all time] # opt-ins", NumOptInsAllTime },
            { "[all time] # opt-outs", NumOptOutsAllTime },
            { "[all time] % reward to forced", PercentRewardAdsToForcedInterstitials },
        };
        // Reset after the parameters are built, so the event reports the runs since the previous
        // dialog. The next dialog then counts from zero.
        NumRunsSinceLastOptInDialogThisSession = 0;
        LogEvent(eventName, parameters, false);
    }

    void OnAdShown(GameEventType.AdShown e)
    {
        // Every ad raises the all-time and session totals, and reward videos also raise the reward
        // counter.
        if (e.isRewardVideo) {
            PlayerPrefs.SetInt(NUM_REWARD_ADS_SHOWN_ALL_TIME, ++TotalNumRewardAdsShownAllTime);
        }
        PlayerPrefs.SetInt(TOTAL_ADS_SHOWN_ALL_TIME, ++TotalNumAdsShownAllTime);
        // The session count is saved under the previous-session key, so whatever it holds when the
        // app closes is what initStats reports as the previous session next launch.
        PlayerPrefs.SetInt(NUM_ADS_PREVIOUS_SESSION, ++TotalNumAdsShownThisSession);
        if (TotalNumAdsShownAllTime > 0) {
            // Example: 3 reward ads out of 7 total gives 3/7*100 = 42.86, which RoundToInt makes
            // 43 before RoundToNearest(5) is applied.
            PercentRewardAdsToForcedInterstitials = Mathf.RoundToInt((float)TotalNumRewardAdsShownAllTime / (float)TotalNumAdsShownAllTime * 100f).RoundToNearest(5);
            PlayerPrefs.SetInt(PERCENT_REWARD_ADS, PercentRewardAdsToForcedInterstitials);
        }
    }

    void OnOptIn(GameEventType.OptedIn e)
    {
        PlayerPrefs.SetInt(OPT_INS_ALL_TIME, ++NumOptInsAllTime);
        NumOptInsThisSession++;
        LogOptInOrOutEvent("Opt-In Selected");
    }

    void OnOptOut(GameEventType.OptedOut e)
    {
        PlayerPrefs.SetInt(OPT_OUTS_ALL_TIME, ++NumOptOutsAllTime);
        NumOptOutsThisSession++;
        LogOptInOrOutEvent("Opt-Out Selected");
    }

    void OnVideoFailure(GameEventType.VideoFailure e)
    {
        // Every failure counts as incomplete, then is split into SDK errors or user cancellations.
        // The two sub-counters together therefore track the total.
        PlayerPrefs.SetInt(INCOMPLETE_VIDEOS_ALL_TIME, ++NumIncompleteVideosAllTime);
        if (e.SDKFailure) {
            PlayerPrefs.SetInt(NUM_SDK_ERROR_VIDEOS_ALL_TIME, ++NumSDKErrorVideosAllTime);
        } else {
            PlayerPrefs.SetInt(NUM_USER_CANCELLED_VIDEOS_ALL_TIME, ++NumUserCancelledVideosAllTime);
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "[all time] # incomplete reward videos (total)", NumIncompleteVideosAllTime },
            { "[all time] # user cancelled reward", NumUserCancelledVideosAllTime },
            { "[all time] # SDK internal errors", NumSDKErrorVideosAllTime },
        };
        LogEvent("Reward Error", parameters, false);
    }

    /// <summary>
    /// Called once per process from Start, right after initStats. The session total it reports
    /// already includes the current session.
    /// </summary>
    void LogNewSessionEvent()
    {

        Dictionary<string, object> parameters = new Dictionary<string, object>{
                { "[previous session] # runs played", NumRunsPreviousSession },
                { "[previous session] # ads shown", NumAdsPreviousSession },
                { "[all-time] # sessions", NumSessionsAllTime },
                { "[all-time] play time minutes", TotalPlayTimeMinutes.RoundToNearest(5) }, // To nearest 5 minutes
                { "[all-time] days since first play", DaysSinceFirstPlay },
                { "[all-time] # runs since high score", NumRunsSinceHighScore},
                { "[all-time] # unlocked achievements", NumAchievementsUnlocked},
                { "[all-time] # leaderboard tapped", NumTimesLeaderboardTappedAllTime},
                { "[all-time] # achievements tapped", NumTimesAchievementsTappedAllTime},
            };

        LogEvent("New Session Start", parameters, false);
    }

    void OnRateGameChoiceMade(GameEventType.RateGameChoiceMade e)
    {
        string dialogChoice = e.choice;
        // Only "Later" increments a persisted counter. Every choice string is still sent as the
        // "button tapped" parameter.
        if (e.choice.Equals("Later")) {
            PlayerPrefs.SetInt(NUM_LATER_TAPS_ALL_TIME, ++NumLaterTapsAllTime);
        }
        Dictionary<string, object> parameters = new Dictionary<string, object>{
            { "button tapped", dialogChoice },
            { "[all-time] later taps ", NumLaterTapsAllTime },
        };
        LogEvent("Rate Game Choice", parameters, false);
    }

    /// <summary>
    /// Sends an all-time profile of progress, play time and opt-in behaviour when the more-games
    /// button is tapped.
    /// </summary>
    void OnMoreGamesButtonTapped(GameEventType.MoreGamesTapped e)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>
        { 
            { "[all time] high score", HighestScoreAllTime.RoundToNearest(25)},
            { "[all time] furthest phase", FarthestPhaseAllTime},
            { "[all time] largest multiplier", LargestMultiplierAllTime},
            { "[all-time] # runs played", NumRunsAllTime},
            { "[all-time] # sessions", NumSessionsAllTime},
            { "[all-time] play time minutes", TotalPlayTimeMinutes.RoundToNearest(5)}, // To nearest 5 minutes
            { "[all time] # opt-ins", NumOptInsAllTime},
            { "[all time] # opt-outs", NumOptOutsAllTime},
        };
        LogEvent("More Games Tapped", parameters, false);
    }

    void OnGameStarted(GameEventType.GameStartedEvent e)
    {
        // Clears the per-run flags at the start of each run. NumRunsThisSession counts only
        // finished runs, since it is incremented in SaveEndRunStats, so here it is the number of
        // runs completed before this one.
        GotAchievementThisRun = false;
        GotFurthestPhaseThisRun = false;
        GotHighestMultiplierThisRun = false;
        RunLengthSeconds = 0;

        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "[run] game mode", gameModeString() },
            { "[session] # runs played", NumRunsThisSession },
            { "[all time] high score", HighestScoreAllTime.RoundToNearest(25) },
            { "[previous run] score", ScoreLastRun},
            { "[previous run] score/high-score %", ScoreToHighScoreRatio() },
            { "[all time] largest multiplier", LargestMultiplierAllTime},
            { "[all time] furthest phase", FarthestPhaseAllTime},
            { "[all time] # opt-ins", NumOptInsAllTime},
            { "[all time] # opt-outs", NumOptOutsAllTime},
        };
        LogEvent("New Run Start", parameters, false);
    }

    /// <summary>
    /// Static so LogShareEvent and LogGameOverEvent can use it. All callers shown pass false, so
    /// the debug output stays off.
    /// </summary>
    static void LogEvent(string eventName, Dictionary<string, object> objectParams, bool outputDebug = false)
    {
        // Builds a string-valued copy of the parameters. The dictionary passed to
        // Analytics.CustomEvent is the original object-valued one.
        Dictionary<string, string> stringParams = new Dictionary<string, string>();

        foreach (KeyValuePair<string, object> entry in objectParams) {
            stringParams.Add(entry.Key, entry.Value.ToString());
        }
        Analytics.CustomEvent(eventName, objectParams);
        if (outputDebug) {
            Debug.Log("Debug Log for: " + eventName);
            foreach (KeyValuePair<string, object> entry in objectParams) {
                Debug.Log(entry.Key + " = " + entry.Value);
            }
        }
    }

    void Start()
    {
        // Uses Unity's overloaded bool check, so a destroyed Player also counts as missing and
        // triggers a fresh lookup by the object name "Player".
        if (!player) {
            player = GameObject.Find("Player").GetComponent<Player>();
        }
        // Resets per-run tracking each time this component starts. Phase and multiplier start at
        // 1, matching the defaults initStats uses for their all-time values.
        GotFurthestPhaseThisRun = false;
        GotAchievementThisRun = false;
        GotHighestMultiplierThisRun = false;
        PhaseThisRun = 1;
        MultiplierThisRun = 1;

        // Runs setup only once per process: load totals, reset session counters, then log the
        // session start. The order matters because the event reads the values loaded just before
        // it.
        if (!mInit) {
            mInit = true;
            initStats();
            LogNewSessionEvent();
        }
    }

    /// <summary>
    /// Besides returning a percentage, it refreshes ScoreLastRun and HighestScoreAllTime from the
    /// player. Any caller therefore also updates those fields as a side effect.
    /// </summary>
    static int ScoreToHighScoreRatio()
    {
        int percentTowardsHighScore = 0;
        ScoreLastRun = player.getScore();
        HighestScoreAllTime = player.getHighestScore();
        // A score equal to or above the stored best counts as 100 percent, and the best is raised
        // to match.
        if (ScoreLastRun >= HighestScoreAllTime) {
            HighestScoreAllTime = ScoreLastRun;
            return 100;
        } else {
            if (HighestScoreAllTime > 0 && ScoreLastRun > 0) {
                // Example: a score of 300 against a best of 900 gives 33.3, which Mathf.Round
                // makes 33 before RoundToNearest(5). Values above 100 are then clamped to 100.
                percentTowardsHighScore = (int)Mathf.Round((float)ScoreLastRun / (float)HighestScoreAllTime * 100f);
                percentTowardsHighScore = percentTowardsHighScore.RoundToNearest(5);
                if (percentTowardsHighScore > 100) {
                    percentTowardsHighScore = 100;
                }
            } else {
                return -1; // Not possible
            }
        }
        return percentTowardsHighScore;
    }

    // Save end of run stats except for place in the leaderboards
    static void SaveEndRunStats()
    {
        // Counts runs since the last high score. The count is reset to zero when this run set one,
        // so the saved value is 0 on a record run.
        ++NumRunsSinceHighScore;
        if (player.achievedHighScore()) {
            NumRunsSinceHighScore = 0;
            HighestScoreAllTime = player.getScore();
        }
        PlayerPrefs.SetInt(NUM_RUNS_SINCE_HIGH_SCORE, NumRunsSinceHighScore); // Save every time a run occurs

        // The leap distance is also saved when the all-time distance is still 0, so the first run
        // always stores a value. The stored value is the session's best distance, not only this
        // run's.
        if (player.achievedHighestLeap() || player.getHighestDistanceAllTime() == 0) {
            PlayerPrefs.SetInt(FARTHEST_LEAP_DISTANCE_ALL_TIME, player.getHighestDistanceCurrentSession());
            FarthestLeapDistanceAllTime = player.getHighestDistanceCurrentSession();
        }
        if (player.achievedHighPhase()) {
            PlayerPrefs.SetInt(FURTHEST_PHASE_ALL_TIME, player.phase);
            FarthestPhaseAllTime = player.phase;
        }
        // Only the in-memory record changes here. initStats loads the multiplier from the
        // encrypted "multiplier" key, not from an "A:" key.
        if (player.achievedHighestMultiplier()) {
            LargestMultiplierAllTime = player.getScoreMultiplier();
        }
        // Run totals are incremented before LogGameOverEvent reads them, so the game-over event
        // counts the run that just ended.
        PlayerPrefs.SetInt(NUM_RUNS_ALL_TIME, ++NumRunsAllTime);
        PlayerPrefs.SetInt(NUM_RUNS_PREVIOUS_SESSION, ++NumRunsThisSession); //resent on new session
        PlayerPrefs.SetInt(LAST_SCORE_MADE, player.getScore());
        if (player.getScore() > HighestScoreThisSession) {
            HighestScoreThisSession = player.getScore();
        }
    }

    /// <summary>
    /// Public and static so share code can call it without an instance. It persists the new total
    /// before logging it.
    /// </summary>
    public static void LogShareEvent()
    {
        NumSharesAllTime++;
        PlayerPrefs.SetInt(NUM_SHARES_ALL_TIME, NumSharesAllTime);
        Dictionary<string, object> parameters = new Dictionary<string, object>
        { 
            { "[all-time] # shares", NumSharesAllTime }, 
        };
        LogEvent("Share Score", parameters, false);
    }

    /// <summary>
    /// Public entry point for the end of a run. It finds the Player itself if needed, because it
    /// can be called before Start has cached it.
    /// </summary>
    public static void LogGameOverEvent()
    {
        NumRunsSinceLastOptInDialogThisSession++;
        if (!player) {
            player = GameObject.Find("Player").GetComponent<Player>();
        }
        // Must come before the values below are read. It updates the run counters and records that
        // this event reports.
        SaveEndRunStats();
        // All time
        HighestScoreAllTime = player.getHighestScore();

        // This run
        ScoreLastRun = player.getScore();

        MultiplierThisRun = player.getScoreMultiplier();
        PhaseThisRun = player.phase;
        GotHighestMultiplierThisRun = player.achievedHighestMultiplier();
        GotFurthestPhaseThisRun = player.achievedHighPhase();
        GotAchievementThisRun = SocialManager.newAchievement;
        RunLengthSeconds = player.getCurrentRunTimeSeconds();
        // Stays "N/A" when the player neither opted in nor out during the run. An opt-in takes
        // precedence over an opt-out if both are reported.
        string resultOptInResult = "N/A";
        if (player.optedInThisRun()) {
            resultOptInResult = "Yes (Opted In)";
        } else if (player.optedOutThisRun()) {
            resultOptInResult = "No (Opted Out)";
        }
        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "[run] score", ScoreLastRun.RoundToNearest(25) },
            { "[run] multiplier", MultiplierThisRun },
            { "[run] phase", PhaseThisRun},
            { "[run] score/high-score %", ScoreToHighScoreRatio()},
            { "[run] set mulitplier record?", GotHighestMultiplierThisRun},
            { "[run] set best phase record?", GotFurthestPhaseThisRun},
            { "[run] unlocked achievement?", GotAchievementThisRun},
            { "[run] opted in?", resultOptInResult},
            { "[run] time (seconds)", RunLengthSeconds.RoundToNearest(5)}, // Round to 5 seconds
            { "[session] # runs played ", NumRunsThisSession},
        }; // All params are of type Int32 or bool
        LogEvent("Game Over", parameters, false);
    }
}
