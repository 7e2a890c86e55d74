// Stand-in for the NGUI-style UI widgets (global namespace): buttons, labels, sprites, sliders, toggles, textures and tweens.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call) => callback = call;

    public bool Execute()
    {
        if (callback == null)
        {
            return false;
        }
        callback();
        return true;
    }

    internal static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            d?.Execute();
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public State state;

    public virtual void SetState(State state, bool instant) => this.state = state;
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new();
    bool on = true;

    /// <summary>
    /// In this stub isEnabled is only a flag. In NGUI it also follows, and sets, whether the
    /// button's collider is enabled.
    /// </summary>
    public bool isEnabled
    {
        get { return on; }
        set
        {
            on = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    // Fires the click handlers, as a tap on the button would.
    public void CallClick() => EventDelegate.Execute(onClick);
}

// Partial: the game adds TextKey in its own file.
public partial class UILabel : MonoBehaviour
{
    public string text { get; set; } = "";
    public Color color { get; set; } = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName { get; set; }
    public Color color { get; set; } = Color.white;
}

public class UISlider : MonoBehaviour
{
    float current;

    public float value { get => current; set => current = Mathf.Clamp01(value); }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture { get; set; }
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new();
    bool on;

    public bool value { get => on; set => Set(value, true); }

    public void Set(bool state, bool notify)
    {
        on = state;
        if (notify)
        {
            EventDelegate.Execute(onChange);
        }
    }
}

// Shared by the tweens: tweenFactor goes 0 -> 1 over duration seconds while playing.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;
    public bool isPlaying;
    public bool playedForward;

    public void PlayForward()
    {
        enabled = true;
        isPlaying = true;
        playedForward = true;
    }

    public void ResetToBeginning() => tweenFactor = 0f;

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        tweenFactor = duration > 0f ? Mathf.Min(1f, tweenFactor + Time.deltaTime / duration) : 1f;
        isPlaying = tweenFactor < 1f;
    }
}

/// <summary>
/// TweenAlpha, TweenPosition and TweenScale change nothing on the object in this stub, and only
/// tweenFactor advances. In NGUI each tween drives the widget's alpha, position or scale.
/// </summary>
public class TweenAlpha : UITweener
{
}

public class TweenPosition : UITweener
{
}

public class TweenScale : UITweener
{
}
