/*
 * Static helpers that report chapter achievements and world clear times to Unity's Social API, and
 * that open its built-in achievement and leaderboard screens. Two private switch tables turn the
 * game's integer keys into platform ID strings before each report. Every public call first checks
 * that the local user is authenticated and does nothing otherwise. All reports pass a null
 * callback, so their success or failure is not observed.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SocialReportInfo
{
    /// <summary>
    /// 챕터 클리어 시 업적 달성
    /// </summary>
    public static void Progress_ClearAchievement(int achivementKey)
    {
        if(Social.localUser.authenticated) 
        {
            // A progress of 100 marks the achievement as fully completed, and the null callback
            // means the result is ignored.
            Social.ReportProgress(Get_ChapterAchievementString(achivementKey), 100, null);
        }
    }

    // 각 챕터 UID 리턴
    private static string Get_ChapterAchievementString(int achevementKey)
    {
        // Only the nine listed chapter keys have achievements, and any other key maps to
        // string.Empty.
        switch (achevementKey)
        {
            case 60002162:
                return "ACHIEVEMENT_ID_01";
            case 60002166:
                return "ACHIEVEMENT_ID_02";
            case 60002168:
                return "ACHIEVEMENT_ID_03";
            case 60002176:
                return "ACHIEVEMENT_ID_04";
            case 60002184:
                return "ACHIEVEMENT_ID_05";
            case 60002189:
                return "ACHIEVEMENT_ID_06";
            case 60002190:
                return "ACHIEVEMENT_ID_07";
            case 60002191:
                return "ACHIEVEMENT_ID_08";
            case 60002192:
                return "ACHIEVEMENT_ID_09";
                
            default:
                return string.Empty;
        }
    }

    // 각 챕터 World 리더보드 리턴
    private static string Get_WorldLeaderBoard(int worldIndex)
    {
        // World codes run in reverse. 29000028 maps to LEADERBOARD_ID_01, and each code one lower
        // moves one board up, down to 29000001, which maps to LEADERBOARD_ID_28.
        switch (worldIndex)
        {
            case 29000028:
                return "LEADERBOARD_ID_01";
                
            case 29000027:
                return "LEADERBOARD_ID_02";
                
            case 29000026:
                return "LEADERBOARD_ID_03";
                
            case 29000025:
                return "LEADERBOARD_ID_04";
                
            case 29000024:
                return "LEADERBOARD_ID_05";
                
            case 29000023:
                return "LEADERBOARD_ID_06";
                
            case 29000022:
                return "LEADERBOARD_ID_07";
                
            case 29000021:
                return "LEADERBOARD_ID_08";
                
            case 29000020:
                return "LEADERBOARD_ID_09";
                
            case 29000019:
                return "LEADERBOARD_ID_10";
                
            case 29000018:
                return "LEADERBOARD_ID_11";
                
            case 29000017:
                return "LEADERBOARD_ID_12";
                
            case 29000016:
                return "LEADERBOARD_ID_13";
                
            case 29000015:
                return "LEADERBOARD_ID_14";
                
            case 29000014:
                return "LEADERBOARD_ID_15";
                
            case 29000013:
                return "LEADERBOARD_ID_16";
                
            case 29000012:
                return "LEADERBOARD_ID_17";
                
            case 29000011:
                return "LEADERBOARD_ID_18";
                
            case 29000010:
                return "LEADERBOARD_ID_19";
                
            case 29000009:
                return "LEADERBOARD_ID_20";
                
            case 29000008:
                return "LEADERBOARD_ID_21";
                
            case 29000007:
                return "LEADERBOARD_ID_22";
                
            case 29000006:
                return "LEADERBOARD_ID_23";
                
            case 29000005:
                return "LEADERBOARD_ID_24";
                
            case 29000004:
                return "LEADERBOARD_ID_25";
                
            case 29000003:
                return "LEADERBOARD_ID_26";
                
            case 29000002:
                return "LEADERBOARD_ID_27";
                
            case 29000001:
                return "LEADERBOARD_ID_28";
                
            // An unrecognised world code falls back to the first board, so 29000029 reports to
            // LEADERBOARD_ID_01 just as 29000028 does.
            default:
                return "LEADERBOARD_ID_01";
                
        }
    }

    /// <summary>
    /// 월드 완료시간(초) 리더보드 등록
    /// </summary>
    public static void Progress_WorldClearReport(long time, int world)
    {
        // Logs even when the report is then skipped for an unauthenticated user.
        Debug.Log("Regist Score To ReaderBoard");
        if(Social.localUser.authenticated) 
        {
            // The time is passed unchanged as the leaderboard score, so its units are whatever the
            // caller supplies.
            Social.ReportScore(time, Get_WorldLeaderBoard(world), null);
        }
    }

    /// <summary>
    /// 업적 화면 호출
    /// </summary>
    public static void Progress_ShowAchievementsUI()
    {
        Debug.Log("Show Achievement");
        if(Social.localUser.authenticated) 
        {
            // Opens the platform's own achievements screen; when the user is not authenticated,
            // nothing is shown and no sign-in is attempted.
            Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// 리더보드 화면 호출
    /// </summary>
    public static void Progress_ShowLeaderboardUI()
    {
        Debug.Log("Show Leaderboard");
        if(Social.localUser.authenticated) 
        {
            // Opens the leaderboard screen without naming a board, unlike the per-world reports
            // above.
            Social.ShowLeaderboardUI();
        }
    }
}
