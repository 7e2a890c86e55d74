using System;
using System.Reflection;

public static class KeyEnum
{
    /// <summary>
    /// The [KeyValue] string of an enum member; a member without one gives its own name.
    /// </summary>
    public static string GetKeyValue<T>(T key)
    {
        FieldInfo field = typeof(T).GetField(key.ToString());
        KeyValueAttribute attribute = field == null ? null : (KeyValueAttribute)Attribute.GetCustomAttribute(field, typeof(KeyValueAttribute));
        return attribute == null ? key.ToString() : attribute.Value;
    }
}
