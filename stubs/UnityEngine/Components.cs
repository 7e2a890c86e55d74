// Stand-in for the Unity engine API (UnityEngine): Animator, ScriptableObject/StateMachineBehaviour, audio and GUIText.
using System;
using System.Collections.Generic;

namespace UnityEngine;

// Keeps the states played and the parameters set; no animation runs.
public class Animator : Behaviour
{
    public string currentState;
    public List<string> playedStates = new();
    readonly Dictionary<string, bool> bools = new();
    readonly Dictionary<string, float> floats = new();

    public float speed { get; set; } = 1f;

    public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);

    public void Play(string stateName, int layer, float normalizedTime)
    {
        currentState = stateName;
        playedStates.Add(stateName);
    }

    /// <summary>
    /// Any parameter name is stored and read back here, unlike Unity, which warns and ignores a
    /// name that the animator controller does not define.
    /// </summary>
    public void SetBool(string name, bool value) => bools[name] = value;

    public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

    public void SetFloat(string name, float value) => floats[name] = value;

    public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
}

public struct AnimatorStateInfo
{
}

public class ScriptableObject : Object
{
    public ScriptableObject()
    {
    }

    public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
}

// Not driven by the engine: tests call these as the animator would.
public abstract class StateMachineBehaviour : ScriptableObject
{
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}

public sealed class AudioClip : Object
{
    public AudioClip(string name) => this.name = name;
}

// Keeps the clips played, and logs them.
public sealed class AudioSource : Behaviour
{
    public List<AudioClip> playedClips = new();

    public float volume { get; set; } = 1f;
    public bool isPlaying { get; private set; }

    public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

    /// <summary>
    /// volumeScale and volume are not applied here, unlike Unity, which plays the clip at that
    /// loudness.
    /// </summary>
    public void PlayOneShot(AudioClip clip, float volumeScale)
    {
        if (clip == null)
        {
            Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
            return;
        }
        playedClips.Add(clip);
        isPlaying = true;
        Debug.Log("[audio] " + clip.name);
    }

    public void Stop() => isPlaying = false;
}

public sealed class AudioListener : Behaviour
{
    public static float volume { get; set; } = 1f;
}

public sealed class GUIText : Behaviour
{
    public string text { get; set; }
    public Color color { get; set; }
    public Vector2 pixelOffset { get; set; }
}
