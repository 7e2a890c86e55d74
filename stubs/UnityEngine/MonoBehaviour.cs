// Stand-in for the Unity engine API (UnityEngine): MonoBehaviour, coroutines, Invoke and the yield instructions (AsyncOperation too).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// StartCoroutine runs a routine's first step at once and adds it to Engine.coroutines.
/// Coroutine.Tick keeps a stack, so a yielded IEnumerator runs nested inside its parent, and it
/// waits on WaitForSeconds in scaled time, on an AsyncOperation or on another Coroutine. Invoke
/// adds the method to Engine.invokes with a due time in scaled time.
/// </summary>
public class MonoBehaviour : Behaviour
{
    internal bool awoken;
    internal bool onEnableCalled;
    internal bool started;

    // The first step runs now; the rest run each frame after Update.
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (routine == null)
        {
            Debug.LogError("StartCoroutine called with a null routine on '" + name + "'.");
            return null;
        }
        if (owner is null || !owner.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        var c = new Coroutine(this, routine);
        Engine.coroutines.Add(c);
        c.Tick();
        return c;
    }

    public void StopAllCoroutines() => Engine.StopCoroutines(this);

    // Calls the named parameterless method after `time` seconds of scaled time.
    public void Invoke(string methodName, float time)
    {
        MethodInfo m = Engine.FindMethod(GetType(), methodName);
        if (m == null)
        {
            Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            return;
        }
        Engine.invokes.Add(new Engine.Invocation { target = this, method = m, due = Time.timeD + time });
    }
}

public class YieldInstruction
{
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }

    public object Current => null;

    public bool MoveNext() => keepWaiting;

    public virtual void Reset()
    {
    }
}

public class WaitForSecondsRealtime : CustomYieldInstruction
{
    readonly float waitTime;
    double until = -1;

    public WaitForSecondsRealtime(float time) => waitTime = time;

    // The deadline starts at the first check, and is cleared when reached so the instruction can be reused.
    public override bool keepWaiting
    {
        get
        {
            if (until < 0)
            {
                until = Time.realD + waitTime;
            }
            if (Time.realD < until - 1e-6)
            {
                return true;
            }
            until = -1;
            return false;
        }
    }

    public override void Reset() => until = -1;
}

public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    readonly Stack<IEnumerator> stack = new();
    object waitFor;
    double resumeAt;
    internal bool done;
    internal int lastFrame = -1;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        stack.Push(routine);
    }

    internal void Tick()
    {
        lastFrame = Time.frameCount;
        if (waitFor is WaitForSeconds && Time.timeD < resumeAt - 1e-6
            || waitFor is AsyncOperation op && !op.isDone
            || waitFor is Coroutine co && !co.done)
        {
            return;
        }
        waitFor = null;
        while (!done)
        {
            IEnumerator top = stack.Peek();
            bool more;
            try
            {
                more = top.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Engine.Report(e);
                return;
            }
            if (done)
            {
                return;
            }
            if (!more)
            {
                stack.Pop();
                done = stack.Count == 0;
                continue;
            }
            object yielded = top.Current;
            if (yielded is IEnumerator nested)
            {
                stack.Push(nested);
                continue;
            }
            // Any other yielded object, null included, is waited on only until the next Tick.
            waitFor = yielded;
            if (yielded is WaitForSeconds w)
            {
                resumeAt = Time.timeD + w.seconds;
            }
            return;
        }
    }
}

public class AsyncOperation : YieldInstruction
{
    internal string sceneName;
    internal SceneManagement.LoadSceneMode mode;
    internal int steps;

    public float progress { get; internal set; }
    public bool isDone { get; internal set; }
    public bool allowSceneActivation { get; set; } = true;
}
