// Stand-in for the Unity engine API (UnityEngine): the base Object, its null semantics, Destroy, Instantiate and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

/// <summary>
/// Destroyed objects compare equal to null. Destroy is queued on Engine.destroyQueue, and assets
/// are refused. Instantiate of a GameObject or component clones the whole hierarchy in two passes.
/// CloneTree builds bare GameObjects and components and records each original-to-clone pair in a
/// reference map. CopyFields then fills the clones by reflection, with CopyValue remapping
/// references that point inside the copy. Last, the clones join Engine.objects and are activated if
/// the root is active.
/// </summary>
public class Object
{
    static int lastId;
    int instanceId = ++lastId;
    string objectName = "";
    internal bool destroyed;

    public virtual string name { get => objectName; set => objectName = value; }

    public HideFlags hideFlags { get; set; }

    public int GetInstanceID() => instanceId;

    public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

    // A destroyed object compares equal to null, as in the engine.
    static bool IsNull(Object o) => o is null || o.destroyed;

    public static bool operator ==(Object x, Object y)
    {
        bool xNull = IsNull(x), yNull = IsNull(y);
        return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
    }

    public static bool operator !=(Object x, Object y) => !(x == y);

    public static implicit operator bool(Object exists) => !IsNull(exists);

    public override bool Equals(object other) => other == null ? destroyed : ReferenceEquals(this, other);

    public override int GetHashCode() => instanceId;

    static GameObject OwnerOf(Object o) => o as GameObject ?? (o as Component)?.gameObject;

    static bool CanDestroy(Object obj)
    {
        if (IsNull(obj))
        {
            return false;
        }
        GameObject go = OwnerOf(obj);
        if (go is not null && go.isAsset)
        {
            Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name);
            return false;
        }
        return true;
    }

    // Queued: takes effect at the end of the current frame.
    public static void Destroy(Object obj)
    {
        if (CanDestroy(obj) && !Engine.destroyQueue.Contains(obj))
        {
            Engine.destroyQueue.Add(obj);
        }
    }

    public static void DestroyImmediate(Object obj)
    {
        if (CanDestroy(obj))
        {
            DestroyNow(obj);
        }
    }

    internal static void DestroyNow(Object obj)
    {
        if (IsNull(obj))
        {
            return;
        }
        if (obj is GameObject go)
        {
            go.DestroyNow();
        }
        else if (obj is Component c && c.gameObject is not null)
        {
            c.gameObject.DestroyComponent(c);
        }
        else
        {
            obj.destroyed = true;
        }
    }

    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = OwnerOf(target);
        if (go is not null)
        {
            go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        foreach (GameObject go in Engine.objects.ToArray())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            if (go is T found)
            {
                return found;
            }
            foreach (Component c in go.components)
            {
                if (!c.destroyed && c is T match)
                {
                    return match;
                }
            }
        }
        return null;
    }

    public static T Instantiate<T>(T original) where T : Object
    {
        if (IsNull(original))
        {
            throw new ArgumentException("The Object you want to instantiate is null.");
        }
        GameObject source = OwnerOf(original);
        if (source is null)
        {
            // An object that is not part of a GameObject gets a shallow member copy, so its
            // reference fields are shared with the original. Unity instead copies its serialized
            // data.
            Object copy = (Object)original.MemberwiseClone();
            copy.instanceId = ++lastId;
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var sourceComponents = new List<Component>();
        var clones = new List<GameObject>();
        GameObject root = CloneTree(source, null, map, sourceComponents, clones);
        root.name = source.name + "(Clone)";
        foreach (Component from in sourceComponents)
        {
            CopyFields(from, (Component)map[from], map);
        }
        Engine.objects.AddRange(clones);
        if (root.activeInHierarchy)
        {
            Engine.Activate(root);
        }
        return (T)map[original];
    }

    // Builds the clone hierarchy (no callbacks yet) and maps every original GameObject and component to its clone.
    static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sourceComponents, List<GameObject> clones)
    {
        var go = new GameObject(src.name, true);
        go.tag = src.tag;
        go.active = src.active;
        go.hideFlags = src.hideFlags;
        map[src] = go;
        clones.Add(go);
        foreach (Component c in src.components)
        {
            var copy = (Component)Activator.CreateInstance(c.GetType(), true);
            go.Attach(copy);
            map[c] = copy;
            sourceComponents.Add(c);
        }
        go.transform.parentT = parent;
        parent?.children.Add(go.transform);
        foreach (Transform child in src.transform.children)
        {
            CloneTree(child.gameObject, go.transform, map, sourceComponents, clones);
        }
        return go;
    }

    static void CopyFields(Component from, Component to, Dictionary<object, object> map)
    {
        if (from is Transform ft)
        {
            var tt = (Transform)to;
            tt.localPosition = ft.localPosition;
            tt.localRotation = ft.localRotation;
            tt.localScale = ft.localScale;
            return;
        }
        if (from is Behaviour fb)
        {
            ((Behaviour)to).enabledField = fb.enabledField;
        }
        // Every instance field of the script's own classes is copied, including private and
        // unserialized ones, whereas Unity copies only serialized fields. Fields declared on
        // MonoBehaviour, Behaviour and Component are skipped.
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(flags))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }
    }

    // Objects of the copied hierarchy are remapped; arrays, lists, dictionaries and [Serializable] game classes are copied.
    static object CopyValue(object value, Dictionary<object, object> map)
    {
        if (value == null)
        {
            return null;
        }
        if (value is Object o)
        {
            return map.TryGetValue(o, out object clone) ? clone : o;
        }
        Type t = value.GetType();
        if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate)
        {
            return value;
        }
        if (!t.IsValueType && map.TryGetValue(value, out object done))
        {
            return done;
        }
        if (value is Array array)
        {
            var copy = (Array)array.Clone();
            map[value] = copy;
            Type e = t.GetElementType();
            if (array.Rank == 1 && !e.IsPrimitive && !e.IsEnum && e != typeof(string))
            {
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
            }
            return copy;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var copy = (IList)Activator.CreateInstance(t);
            map[value] = copy;
            foreach (object item in (IList)value)
            {
                copy.Add(CopyValue(item, map));
            }
            return copy;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            var copy = (IDictionary)Activator.CreateInstance(t);
            map[value] = copy;
            foreach (DictionaryEntry entry in (IDictionary)value)
            {
                copy[CopyValue(entry.Key, map)] = CopyValue(entry.Value, map);
            }
            return copy;
        }
        if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
        {
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType)
            {
                map[value] = copy;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
            {
                foreach (FieldInfo f in b.GetFields(flags))
                {
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                }
            }
            return copy;
        }
        return value;
    }
}
