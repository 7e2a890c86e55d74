// Stand-in for the Unity engine API (UnityEngine): immediate-mode GUI labels, styles, HideFlags and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GUI
{
    public static string lastLabel;
    // Texts drawn in the current (or most recent) OnGUI pass.
    public static readonly List<string> labels = new();

    public static void Label(Rect position, string text) => Label(position, text, null);

    /// <summary>
    /// The style and position are ignored and nothing is drawn; Unity renders the text in that
    /// rectangle with the style.
    /// </summary>
    public static void Label(Rect position, string text, GUIStyle style)
    {
        lastLabel = text;
        labels.Add(text);
    }
}

public sealed class GUIStyle
{
    public TextAnchor alignment { get; set; }
    public int fontSize { get; set; }
    public GUIStyleState normal { get; set; } = new GUIStyleState();
}

public class GUIStyleState
{
    public Color textColor { get; set; } = Color.black;
}

public enum TextAnchor
{
    UpperLeft = 0,
    UpperCenter = 1,
    UpperRight = 2,
    MiddleLeft = 3,
    MiddleCenter = 4,
    MiddleRight = 5,
    LowerLeft = 6,
    LowerCenter = 7,
    LowerRight = 8,
}

[Flags]
public enum HideFlags
{
    None = 0,
    HideInHierarchy = 1,
    HideInInspector = 2,
    DontSaveInEditor = 4,
    NotEditable = 8,
    DontSaveInBuild = 16,
    DontUnloadUnusedAsset = 32,
    DontSave = 52,
    HideAndDontSave = 61,
}

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public class HeaderAttribute : Attribute
{
    public readonly string header;

    public HeaderAttribute(string header) => this.header = header;
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public sealed class RangeAttribute : Attribute
{
    public readonly float min;
    public readonly float max;

    public RangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
