// Stand-in for the Google Play Games plugin (GooglePlayGames): a local sign-in, with achievements and scores kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames;

public class PlayGamesPlatform : ISocialPlatform
{
    static PlayGamesPlatform instance;

    public readonly Dictionary<string, double> achievements = new();
    public readonly Dictionary<string, long> scores = new();
    public int achievementsUIShown;
    public int leaderboardUIShown;
    readonly LocalPlayer player;
    bool activated;

    static PlayGamesPlatform()
    {
        Engine.resetting += () => instance = null;
    }

    PlayGamesPlatform()
    {
        player = new LocalPlayer(this);
    }

    public static bool DebugLogEnabled { get; set; }

    public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

    public static PlayGamesPlatform Activate()
    {
        Instance.activated = true;
        Social.Active = Instance;
        Log("activated");
        return Instance;
    }

    public ILocalUser localUser => player;

    public bool IsAuthenticated() => player.authenticated;

    public void SignOut()
    {
        player.authenticated = false;
        Log("signed out");
    }

    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
        if (!player.authenticated)
        {
            Log("achievement " + achievementID + " not reported: not signed in");
            callback?.Invoke(false);
            return;
        }
        achievements[achievementID] = progress;
        Log("achievement " + achievementID + " progress " + progress);
        callback?.Invoke(true);
    }

    public void ReportScore(long score, string board, Action<bool> callback)
    {
        if (!player.authenticated)
        {
            Log("score " + score + " to " + board + " not reported: not signed in");
            callback?.Invoke(false);
            return;
        }
        scores[board] = score;
        Log("score " + score + " reported to " + board);
        callback?.Invoke(true);
    }

    /// <summary>
    /// In this stub this only counts and logs, and ShowLeaderboardUI does the same. The real plugin
    /// opens the Play Games achievements or leaderboard screen.
    /// </summary>
    public void ShowAchievementsUI()
    {
        achievementsUIShown++;
        Log("achievements UI shown");
    }

    public void ShowLeaderboardUI()
    {
        leaderboardUIShown++;
        Log("leaderboard UI shown");
    }

    static void Log(string message) => Debug.Log("[gpgs] " + message);

    // Signs the local player in without a network, once the platform is activated.
    sealed class LocalPlayer : ILocalUser
    {
        readonly PlayGamesPlatform platform;

        public LocalPlayer(PlayGamesPlatform platform) => this.platform = platform;

        public bool authenticated { get; set; }

        public string userName => authenticated ? "LocalPlayer" : "";

        public string id => authenticated ? "local" : "";

        public void Authenticate(Action<bool> callback)
        {
            authenticated = platform.activated;
            Log(authenticated ? "signed in LocalPlayer" : "sign-in failed: not activated");
            callback?.Invoke(authenticated);
        }
    }
}
