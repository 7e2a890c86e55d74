using System;

/// <summary>
/// String value of an enum member: a scene name, a method name or an animator state name.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class KeyValueAttribute : Attribute
{
    public string Value { get; private set; }

    public KeyValueAttribute(string value)
    {
        Value = value;
    }
}
