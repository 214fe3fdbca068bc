/// PlayGames ids.

public static class GPGSIds
{
    /// <summary>
    /// Each id is a const string, so the compiler copies its value into every place that reads it,
    /// and code in another assembly keeps the old value until that assembly is rebuilt. Entries are
    /// neither grouped nor sorted, so look them up by name.
    /// </summary>
    public const string achievement_leap_90m = "YOUR_ACHIEVEMENT_LEAP_90M_ID";
    public const string achievement_score_3000 = "YOUR_ACHIEVEMENT_SCORE_3000_ID";
    public const string achievement_leap_100m = "YOUR_ACHIEVEMENT_LEAP_100M_ID";
    public const string achievement_score_250 = "YOUR_ACHIEVEMENT_SCORE_250_ID";
    /// <summary>
    /// Phase achievements exist for 5, 10, 15 and 20, declared at scattered points in the list.
    /// </summary>
    public const string achievement_phase_20 = "YOUR_ACHIEVEMENT_PHASE_20_ID";
    public const string achievement_score_500 = "YOUR_ACHIEVEMENT_SCORE_500_ID";
    public const string achievement_leap_30m = "YOUR_ACHIEVEMENT_LEAP_30M_ID";
    public const string achievement_score_750 = "YOUR_ACHIEVEMENT_SCORE_750_ID";
    public const string achievement_leap_80m = "YOUR_ACHIEVEMENT_LEAP_80M_ID";
    public const string achievement_phase_5 = "YOUR_ACHIEVEMENT_PHASE_5_ID";
    /// <summary>
    /// Multiplier achievements cover x10 through x50 in steps of ten, and x40 comes first in the
    /// list.
    /// </summary>
    public const string achievement_multiplier_x40 = "YOUR_ACHIEVEMENT_MULTIPLIER_X40_ID";
    public const string achievement_phase_10 = "YOUR_ACHIEVEMENT_PHASE_10_ID";
    public const string achievement_score_4000 = "YOUR_ACHIEVEMENT_SCORE_4000_ID";
    public const string achievement_leap_70m = "YOUR_ACHIEVEMENT_LEAP_70M_ID";
    public const string achievement_multiplier_x10 = "YOUR_ACHIEVEMENT_MULTIPLIER_X10_ID";
    public const string achievement_score_1000 = "YOUR_ACHIEVEMENT_SCORE_1000_ID";
    public const string achievement_score_1500 = "YOUR_ACHIEVEMENT_SCORE_1500_ID";
    /// <summary>
    /// This is the only achievement here without a number in its name.
    /// </summary>
    public const string achievement_super_jump = "YOUR_ACHIEVEMENT_SUPER_JUMP_ID";
    public const string achievement_multiplier_x50 = "YOUR_ACHIEVEMENT_MULTIPLIER_X50_ID";
    public const string achievement_leap_60m = "YOUR_ACHIEVEMENT_LEAP_60M_ID";
    /// <summary>
    /// Score achievements run from 50 up to 10000, and 50 is declared further down than the rest.
    /// </summary>
    public const string achievement_score_100 = "YOUR_ACHIEVEMENT_SCORE_100_ID";
    public const string achievement_score_10000 = "YOUR_ACHIEVEMENT_SCORE_10000_ID";
    public const string achievement_score_5000 = "YOUR_ACHIEVEMENT_SCORE_5000_ID";
    public const string achievement_multiplier_x20 = "YOUR_ACHIEVEMENT_MULTIPLIER_X20_ID";
    /// <summary>
    /// Leap achievements cover 25, 30, 40, 50, 60, 70, 80, 90 and 100 metres, declared out of
    /// order.
    /// </summary>
    public const string achievement_leap_25m = "YOUR_ACHIEVEMENT_LEAP_25M_ID";
    public const string achievement_score_2000 = "YOUR_ACHIEVEMENT_SCORE_2000_ID";
    /// <summary>
    /// This is one of two leaderboard ids; the other is leaderboard_high_score further down.
    /// </summary>
    public const string leaderboard_highest_leap = "YOUR_LEADERBOARD_HIGHEST_LEAP_ID";
    public const string achievement_leap_50m = "YOUR_ACHIEVEMENT_LEAP_50M_ID";
    public const string achievement_score_2500 = "YOUR_ACHIEVEMENT_SCORE_2500_ID";
    public const string achievement_score_50 = "YOUR_ACHIEVEMENT_SCORE_50_ID";
    public const string achievement_phase_15 = "YOUR_ACHIEVEMENT_PHASE_15_ID";
    /// <summary>
    /// This is the second leaderboard id, mixed in among the achievement constants.
    /// </summary>
    public const string leaderboard_high_score = "YOUR_LEADERBOARD_HIGH_SCORE_ID";
    public const string achievement_leap_40m = "YOUR_ACHIEVEMENT_LEAP_40M_ID";
    public const string achievement_multiplier_x30 = "YOUR_ACHIEVEMENT_MULTIPLIER_X30_ID";


        }
