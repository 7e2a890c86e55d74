// Stand-in for the Unity engine API (UnityEngine): Application, Screen, quality settings, system info and Debug.
using System;
using System.IO;

namespace UnityEngine;

/// <summary>
/// Application, Screen, quality and system values live in static fields or come from the process,
/// and Debug writes to the console.
/// </summary>
public static class Application
{
    public static bool quitCalled;

    public static int targetFrameRate { get; set; } = -1;

    public static bool isPlaying => true;

    // GAME_PERSISTENT_DATA_PATH if set, else PersistentData in the working folder; created if missing.
    public static string persistentDataPath
    {
        get
        {
            string path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Environment.CurrentDirectory, "PersistentData");
            }
            Directory.CreateDirectory(path);
            return path;
        }
    }

    public static void Quit()
    {
        quitCalled = true;
        Debug.Log("[app] Quit");
        // The run ends: every object is destroyed at the end of this frame, and its OnDestroy runs.
        Engine.objects.ForEach(Object.Destroy);
    }
}

public static class Screen
{
    public static int width { get; private set; } = 1920;
    public static int height { get; private set; } = 1080;
    public static bool fullScreen { get; set; } = true;
    public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
        fullScreen = fullscreen;
    }

    internal static void Reset()
    {
        SetResolution(1920, 1080, true);
        sleepTimeout = SleepTimeout.SystemSetting;
    }
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
    public const int SystemSetting = -2;
}

public static class QualitySettings
{
    static int level;

    public static void SetQualityLevel(int index) => level = index;

    public static int GetQualityLevel() => level;
}

public static class SystemInfo
{
    /// <summary>
    /// This is a fixed 0, where Unity reports the device's graphics memory in megabytes.
    /// </summary>
    public static int graphicsMemorySize => 0;

    public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
}

public static class Debug
{
    static string Text(object message) => message == null ? "Null" : message.ToString();

    public static void Log(object message) => Console.WriteLine(Text(message));

    public static void LogWarning(object message) => Console.WriteLine("[warning] " + Text(message));

    public static void LogError(object message) => Console.Error.WriteLine("[error] " + Text(message));

    public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));

    public static void LogException(Exception exception) => Console.Error.WriteLine("[exception] " + exception);
}
