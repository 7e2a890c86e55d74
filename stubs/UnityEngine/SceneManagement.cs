// Stand-in for the Unity engine API (UnityEngine.SceneManagement): scenes that load by name, at once or asynchronously.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

/// <summary>
/// Scenes are only names with handles. LoadScene and LoadSceneAsync queue work that ProcessLoads
/// runs each frame. For a Single load, Load destroys the roots that are not kept, then runs the
/// registered builder and the sceneLoaded event.
/// </summary>
public enum LoadSceneMode
{
    Single = 0,
    Additive = 1,
}

public struct Scene
{
    readonly string sceneName;
    internal readonly int handle;

    internal Scene(string name, int handle)
    {
        sceneName = name;
        this.handle = handle;
    }

    public string name => sceneName ?? "";

    public bool isLoaded => SceneManager.IsLoaded(handle);

    public bool IsValid() => isLoaded;
}

public static class SceneManager
{
    internal static readonly List<Scene> loaded = new();
    static readonly List<(string name, LoadSceneMode mode)> pendingLoads = new List<(string, LoadSceneMode)>();
    static readonly List<AsyncOperation> pendingAsync = new();
    static readonly Dictionary<string, Action> builders = new();
    static Scene active;
    static int lastHandle;

    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    // For the host: code that fills a scene each time it loads.
    public static void RegisterSceneBuilder(string sceneName, Action builder) => builders[sceneName] = builder;

    public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

    // Queued: loads at the start of the next Engine.Step, before its Start and Update calls.
    public static void LoadScene(string sceneName, LoadSceneMode mode) => pendingLoads.Add((sceneName, mode));

    public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
    {
        var op = new AsyncOperation { sceneName = sceneName, mode = mode };
        pendingAsync.Add(op);
        return op;
    }

    public static Scene GetSceneByName(string name)
    {
        foreach (Scene s in loaded)
        {
            if (s.name == name)
            {
                return s;
            }
        }
        return default(Scene);
    }

    internal static bool IsLoaded(int handle) => handle != 0 && loaded.Exists(s => s.handle == handle);

    public static int sceneCount => loaded.Count;

    public static Scene GetSceneAt(int index) => loaded[index];

    public static Scene GetActiveScene() => active;

    public static bool SetActiveScene(Scene scene)
    {
        if (!scene.isLoaded)
        {
            return false;
        }
        active = scene;
        return true;
    }

    // Frame step (2): async loads climb 0.1 a frame to 0.9 and load once allowed; then queued plain loads.
    internal static void ProcessLoads()
    {
        foreach (AsyncOperation op in pendingAsync.ToArray())
        {
            if (op.steps < 9)
            {
                op.steps++;
                op.progress = op.steps / 10f;
            }
            if (op.steps >= 9 && op.allowSceneActivation)
            {
                pendingAsync.Remove(op);
                Load(op.sceneName, op.mode);
                op.progress = 1f;
                op.isDone = true;
            }
        }
        var loads = pendingLoads.ToArray();
        pendingLoads.Clear();
        foreach (var load in loads)
        {
            Load(load.name, load.mode);
        }
    }

    static void Load(string name, LoadSceneMode mode)
    {
        if (mode == LoadSceneMode.Single)
        {
            // Roots kept by DontDestroyOnLoad or flagged DontSave survive, as in the engine.
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transform.parentT is null && !go.keepOnLoad && (go.hideFlags & HideFlags.DontSave) != HideFlags.DontSave && !go.destroyed)
                {
                    go.DestroyNow();
                }
            }
            loaded.Clear();
        }
        // Any name loads, with a builder or without one, whereas Unity refuses a scene missing
        // from the build settings.
        var scene = new Scene(name, ++lastHandle);
        loaded.Add(scene);
        if (mode == LoadSceneMode.Single)
        {
            active = scene;
        }
        Debug.Log("[scene] loaded " + name + " (" + mode + ")");
        try
        {
            if (builders.TryGetValue(name, out Action builder))
            {
                builder();
            }
            sceneLoaded?.Invoke(scene, mode);
        }
        catch (Exception e)
        {
            Engine.Report(e);
        }
    }

    internal static void Reset()
    {
        loaded.Clear();
        pendingLoads.Clear();
        pendingAsync.Clear();
        builders.Clear();
        active = default(Scene);
        sceneLoaded = null;
    }
}
