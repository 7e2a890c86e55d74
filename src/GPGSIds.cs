/// <summary>
/// Holds the string identifiers of 28 leaderboards, wgp_1 through wgp_28, and 9 achievements as
/// compile-time constants, named by what each one counts. The members are declared out of numeric
/// order, for instance wgp_9 comes first and wgp_1 and wgp_2 come last, so code must look them up
/// by name, never by position. Being const, each value is copied into every place that uses it at
/// compile time, so a changed value reaches only code rebuilt against it.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_wgp_9 = "YOUR_LEADERBOARD_ID_WGP_9";
    public const string achievement_achieved_1st_place_in_the_race_100_times = "YOUR_ACHIEVEMENT_ID_RACE_1ST_100";
    public const string achievement_3_costume_sets_acquired = "YOUR_ACHIEVEMENT_ID_COSTUME_SETS_3";
    public const string leaderboard_wgp_10 = "YOUR_LEADERBOARD_ID_WGP_10";
    public const string achievement_acquired_10_skills = "YOUR_ACHIEVEMENT_ID_SKILLS_10";
    public const string achievement_800_gym_actions_completed = "YOUR_ACHIEVEMENT_ID_GYM_ACTIONS_800";
    public const string leaderboard_wgp_3 = "YOUR_LEADERBOARD_ID_WGP_3";
    public const string leaderboard_wgp_4 = "YOUR_LEADERBOARD_ID_WGP_4";
    public const string leaderboard_wgp_5 = "YOUR_LEADERBOARD_ID_WGP_5";
    public const string leaderboard_wgp_6 = "YOUR_LEADERBOARD_ID_WGP_6";
    public const string leaderboard_wgp_7 = "YOUR_LEADERBOARD_ID_WGP_7";
    public const string leaderboard_wgp_8 = "YOUR_LEADERBOARD_ID_WGP_8";
    public const string achievement_30_diamond_boxes_acquired = "YOUR_ACHIEVEMENT_ID_DIAMOND_BOXES_30";
    public const string achievement_800_office_actions_completed = "YOUR_ACHIEVEMENT_ID_OFFICE_ACTIONS_800";
    public const string leaderboard_wgp_11 = "YOUR_LEADERBOARD_ID_WGP_11";
    public const string leaderboard_wgp_12 = "YOUR_LEADERBOARD_ID_WGP_12";
    public const string leaderboard_wgp_13 = "YOUR_LEADERBOARD_ID_WGP_13";
    public const string leaderboard_wgp_14 = "YOUR_LEADERBOARD_ID_WGP_14";
    public const string leaderboard_wgp_15 = "YOUR_LEADERBOARD_ID_WGP_15";
    public const string leaderboard_wgp_16 = "YOUR_LEADERBOARD_ID_WGP_16";
    public const string leaderboard_wgp_17 = "YOUR_LEADERBOARD_ID_WGP_17";
    public const string leaderboard_wgp_18 = "YOUR_LEADERBOARD_ID_WGP_18";
    public const string leaderboard_wgp_19 = "YOUR_LEADERBOARD_ID_WGP_19";
    public const string achievement_5000000_gold_acquired = "YOUR_ACHIEVEMENT_ID_GOLD_5000000";
    public const string leaderboard_wgp_22 = "YOUR_LEADERBOARD_ID_WGP_22";
    public const string leaderboard_wgp_20 = "YOUR_LEADERBOARD_ID_WGP_20";
    public const string leaderboard_wgp_21 = "YOUR_LEADERBOARD_ID_WGP_21";
    public const string achievement_800_home_actions_completed = "YOUR_ACHIEVEMENT_ID_HOME_ACTIONS_800";
    public const string leaderboard_wgp_23 = "YOUR_LEADERBOARD_ID_WGP_23";
    public const string leaderboard_wgp_24 = "YOUR_LEADERBOARD_ID_WGP_24";
    public const string leaderboard_wgp_25 = "YOUR_LEADERBOARD_ID_WGP_25";
    public const string leaderboard_wgp_26 = "YOUR_LEADERBOARD_ID_WGP_26";
    public const string leaderboard_wgp_27 = "YOUR_LEADERBOARD_ID_WGP_27";
    public const string leaderboard_wgp_28 = "YOUR_LEADERBOARD_ID_WGP_28";
    public const string achievement_obtained_28_wgp_trophy = "YOUR_ACHIEVEMENT_ID_WGP_TROPHY_28";
    public const string leaderboard_wgp_1 = "YOUR_LEADERBOARD_ID_WGP_1";
    public const string leaderboard_wgp_2 = "YOUR_LEADERBOARD_ID_WGP_2";
}
