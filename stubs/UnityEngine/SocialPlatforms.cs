// Stand-in for the Unity engine API (UnityEngine.SocialPlatforms): the social platform interfaces and the default, service-less platform.
using System;

namespace UnityEngine.SocialPlatforms;

public interface ILocalUser
{
    bool authenticated { get; }
    string userName { get; }
    string id { get; }
    void Authenticate(Action<bool> callback);
}

public interface ISocialPlatform
{
    ILocalUser localUser { get; }
    void ReportProgress(string achievementID, double progress, Action<bool> callback);
    void ReportScore(long score, string board, Action<bool> callback);
    void ShowAchievementsUI();
    void ShowLeaderboardUI();
}

// The default platform: no service behind it, so nothing signs in and every report fails.
internal sealed class NoServicePlatform : ISocialPlatform, ILocalUser
{
    public ILocalUser localUser => this;
    public bool authenticated => false;
    public string userName => "";
    public string id => "";

    public void Authenticate(Action<bool> callback) => callback?.Invoke(false);

    public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);

    public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);

    public void ShowAchievementsUI()
    {
    }

    public void ShowLeaderboardUI()
    {
    }
}
