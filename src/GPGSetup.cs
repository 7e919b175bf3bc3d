/// <summary>
/// Holds compile-time string constants for five achievement identifiers and one leaderboard
/// identifier, so code can refer to them by field name.
/// </summary>
public static class GPGSetup {
    public const string achievement_test5 = "ACHIEVEMENT_TEST5_ID";
    public const string leaderboard_humvee_mountain_time_trial = "LEADERBOARD_TIME_TRIAL_ID";
    public const string achievement_test1 = "ACHIEVEMENT_TEST1_ID";
    public const string achievement_test2 = "ACHIEVEMENT_TEST2_ID";
    public const string achievement_test3 = "ACHIEVEMENT_TEST3_ID";
    public const string achievement_test4 = "ACHIEVEMENT_TEST4_ID";
}
