// Stand-in for the Unity engine API (UnityEngine): the frame loop (Engine, the host's entry point), lifecycle calls and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<Exception> Exceptions = new();

    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Object> destroyQueue = new();
    internal static readonly List<Coroutine> coroutines = new();
    internal static readonly List<Invocation> invokes = new();
    internal static event Action resetting;
    static double fixedAccumulator;
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();

    internal sealed class Invocation
    {
        public MonoBehaviour target;
        public MethodInfo method;
        public double due;
    }

    public static void Step(float deltaTime = 1f / 60f)
    {
        // Time.time advances only here, once per frame, so inside FixedUpdate it still reads the
        // frame's time; Unity returns Time.fixedTime there.
        Time.BeginFrame(deltaTime);
        SceneManager.ProcessLoads();
        foreach (MonoBehaviour mb in Behaviours())
        {
            if (!mb.started && Runnable(mb))
            {
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine)
                {
                    mb.StartCoroutine(routine);
                }
            }
        }
        fixedAccumulator += Time.deltaTime;
        // This catch-up loop has no cap like Unity's Time.maximumDeltaTime: Step(1f) with
        // fixedDeltaTime 0.02 runs 50 FixedUpdate passes in one frame.
        while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
        {
            fixedAccumulator -= Time.fixedDeltaTime;
            float frameDelta = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            Broadcast("FixedUpdate");
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    // Bodies move only by their velocity plus any queued change. No gravity, drag,
                    // mass or collision is applied, unlike Unity's physics, which pulls a
                    // non-kinematic body with gravity by default.
                    if (c is Rigidbody rb && !rb.destroyed && go.activeInHierarchy)
                    {
                        rb.velocity += rb.pendingVelocity;
                        rb.pendingVelocity = Vector3.zero;
                        go.transform.position += rb.velocity * Time.fixedDeltaTime;
                    }
                }
            }
            Time.deltaTime = frameDelta;
        }
        Broadcast("Update");
        RunInvokes();
        foreach (Coroutine c in coroutines.ToArray())
        {
            if (!c.done && c.lastFrame != Time.frameCount)
            {
                c.Tick();
            }
        }
        coroutines.RemoveAll(c => c.done);
        Broadcast("LateUpdate");
        GUI.labels.Clear();
        // OnGUI runs once per frame here with no events; Unity calls it at least twice a frame,
        // for layout and repaint, and again for input events.
        Broadcast("OnGUI");
        for (int guard = 0; destroyQueue.Count > 0 && guard < 100; guard++)
        {
            Object[] batch = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in batch)
            {
                Object.DestroyNow(o);
            }
        }
        Input.EndFrame();
    }

    public static void Run(int frames, float deltaTime = 1f / 60f)
    {
        for (int i = 0; i < frames; i++)
        {
            Step(deltaTime);
        }
    }

    // Steps until `seconds` of unscaled time have passed.
    public static void RunFor(float seconds, float deltaTime = 1f / 60f)
    {
        if (deltaTime <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(deltaTime));
        }
        for (double elapsed = 0; elapsed < seconds - 1e-6; elapsed += deltaTime)
        {
            Step(deltaTime);
        }
    }

    // For tests: drops every object and all engine state without calling any script.
    public static void Reset()
    {
        foreach (GameObject go in objects)
        {
            MarkDestroyed(go);
        }
        Resources.Reset();
        objects.Clear();
        destroyQueue.Clear();
        foreach (Coroutine c in coroutines)
        {
            c.done = true;
        }
        coroutines.Clear();
        invokes.Clear();
        fixedAccumulator = 0;
        SceneManager.Reset();
        Input.Reset();
        Exceptions.Clear();
        Time.Reset();
        Screen.Reset();
        QualitySettings.SetQualityLevel(0);
        AudioListener.volume = 1f;
        Application.quitCalled = false;
        Application.targetFrameRate = -1;
        GUI.labels.Clear();
        GUI.lastLabel = null;
        Social.Active = null;
        resetting?.Invoke();
    }

    internal static void MarkDestroyed(GameObject go)
    {
        go.destroyed = true;
        foreach (Component c in go.components)
        {
            c.destroyed = true;
        }
        foreach (Transform child in go.transform.children)
        {
            MarkDestroyed(child.gameObject);
        }
    }

    // Registered assets live outside every scene: no lifecycle, not found, not unloaded.
    internal static void MakeAsset(GameObject go)
    {
        Transform p = go.transform.parentT;
        if (p is not null)
        {
            p.children.Remove(go.transform);
            go.transform.parentT = null;
        }
        SetAsset(go);
    }

    static void SetAsset(GameObject go)
    {
        go.isAsset = true;
        objects.Remove(go);
        foreach (Component c in go.components)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                invokes.RemoveAll(i => ReferenceEquals(i.target, mb));
            }
        }
        foreach (Transform child in go.transform.children)
        {
            SetAsset(child.gameObject);
        }
    }

    internal static void Report(Exception e)
    {
        Debug.LogError(e.ToString());
        lock (Exceptions)
        {
            Exceptions.Add(e);
        }
    }

    // A parameterless instance method of any access, declared on the type or a base below MonoBehaviour (cached).
    internal static MethodInfo FindMethod(Type type, string name)
    {
        if (methods.TryGetValue((type, name), out MethodInfo found))
        {
            return found;
        }
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
        {
            found = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
        }
        methods[(type, name)] = found;
        return found;
    }

    internal static object Call(MonoBehaviour mb, string name)
    {
        MethodInfo m = FindMethod(mb.GetType(), name);
        return m == null ? null : Call(mb, m, null);
    }

    internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
    {
        try
        {
            return m.Invoke(mb, args);
        }
        catch (TargetInvocationException e)
        {
            Report(e.InnerException ?? e);
        }
        catch (Exception e)
        {
            Report(e);
        }
        return null;
    }

    static List<MonoBehaviour> Behaviours()
    {
        var list = new List<MonoBehaviour>();
        foreach (GameObject go in objects)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb)
                {
                    list.Add(mb);
                }
            }
        }
        return list;
    }

    static bool Runnable(MonoBehaviour mb) => !mb.destroyed && mb.enabledField && mb.owner is not null && mb.owner.activeInHierarchy;

    static void Broadcast(string name)
    {
        foreach (MonoBehaviour mb in Behaviours())
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m != null && mb.started && Runnable(mb))
            {
                Call(mb, m, null);
            }
        }
    }

    static void RunInvokes()
    {
        List<Invocation> due = invokes.Where(i => i.due <= Time.timeD + 1e-6).OrderBy(i => i.due).ToList();
        foreach (Invocation i in due)
        {
            invokes.Remove(i);
            if (!i.target.destroyed && !i.target.owner.isAsset)
            {
                Call(i.target, i.method, null);
            }
        }
    }

    internal static void StopCoroutines(MonoBehaviour mb)
    {
        foreach (Coroutine c in coroutines)
        {
            if (ReferenceEquals(c.owner, mb))
            {
                c.done = true;
            }
        }
    }

    internal static void ActiveChanged(GameObject go, bool was)
    {
        bool now = go.activeInHierarchy;
        if (was && !now)
        {
            Deactivate(go);
        }
        else if (!was && now)
        {
            Activate(go);
        }
    }

    // go has just become active in hierarchy: Awake (first time) and OnEnable, down through active children.
    internal static void Activate(GameObject go)
    {
        foreach (Component c in go.components.ToArray())
        {
            if (c is MonoBehaviour mb)
            {
                Awaken(mb);
            }
        }
        foreach (Transform child in go.transform.children.ToArray())
        {
            if (child.gameObject.active)
            {
                Activate(child.gameObject);
            }
        }
    }

    internal static void Awaken(MonoBehaviour mb)
    {
        if (mb.destroyed || !mb.owner.activeInHierarchy)
        {
            return;
        }
        if (!mb.awoken)
        {
            mb.awoken = true;
            Call(mb, "Awake");
        }
        if (mb.enabledField && !mb.onEnableCalled && !mb.destroyed && mb.owner.activeInHierarchy)
        {
            mb.onEnableCalled = true;
            Call(mb, "OnEnable");
        }
    }

    // go is no longer active in hierarchy: OnDisable and its coroutines stop, down through children that were active.
    internal static void Deactivate(GameObject go)
    {
        foreach (Component c in go.components.ToArray())
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnableCalled)
                {
                    mb.onEnableCalled = false;
                    Call(mb, "OnDisable");
                }
                StopCoroutines(mb);
            }
        }
        foreach (Transform child in go.transform.children.ToArray())
        {
            if (child.gameObject.active)
            {
                Deactivate(child.gameObject);
            }
        }
    }

    internal static void EnabledChanged(MonoBehaviour mb)
    {
        if (mb.destroyed || mb.owner is null || !mb.owner.activeInHierarchy)
        {
            return;
        }
        if (mb.enabledField)
        {
            Awaken(mb);
        }
        else if (mb.onEnableCalled)
        {
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }
    }

    // Called just before a behaviour is marked destroyed.
    internal static void Destroyed(MonoBehaviour mb)
    {
        if (mb.awoken && !mb.destroyed)
        {
            Call(mb, "OnDestroy");
        }
        StopCoroutines(mb);
        invokes.RemoveAll(i => ReferenceEquals(i.target, mb));
    }
}

public static class Time
{
    internal static double timeD;
    internal static double realD;
    static float scale = 1f;

    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static int frameCount { get; internal set; }

    public static float time => (float)timeD;

    /// <summary>
    /// This is the sum of the unscaled deltas passed to Step, not wall-clock time as in Unity:
    /// Run(60) at the default step reads 1 second however long it takes.
    /// </summary>
    public static float realtimeSinceStartup => (float)realD;

    public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }

    internal static void BeginFrame(float dt)
    {
        unscaledDeltaTime = dt;
        deltaTime = dt * scale;
        timeD += deltaTime;
        realD += dt;
        frameCount++;
    }

    internal static void Reset()
    {
        timeD = realD = 0;
        scale = 1f;
        deltaTime = unscaledDeltaTime = 0f;
        fixedDeltaTime = 0.02f;
        frameCount = 0;
    }
}
