// Stand-in for the Unity engine API (UnityEngine): Social, forwarding to the active social platform.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine;

public static class Social
{
    static ISocialPlatform active = new NoServicePlatform();

    // Setting null restores the default platform.
    public static ISocialPlatform Active { get => active; set => active = value ?? new NoServicePlatform(); }

    public static ILocalUser localUser => active.localUser;

    public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
        active.ReportProgress(achievementID, progress, callback);
    }

    public static void ReportScore(long score, string board, Action<bool> callback) => active.ReportScore(score, board, callback);

    public static void ShowAchievementsUI() => active.ShowAchievementsUI();

    public static void ShowLeaderboardUI() => active.ShowLeaderboardUI();
}
