// Stand-in for the Unity engine API (UnityEngine): GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool active = true;
    internal bool isAsset;
    internal bool keepOnLoad;
    Transform ownTransform;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name) : this(name, Type.EmptyTypes)
    {
    }

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        Attach(new Transform());
        Engine.objects.Add(this);
        foreach (Type t in components)
        {
            AddComponent(t);
        }
    }

    // A bare object for Instantiate: no Transform, not registered.
    internal GameObject(string name, bool bare) => this.name = name;

    public Transform transform => ownTransform;

    public GameObject gameObject => this;

    public bool activeSelf => active;

    public bool activeInHierarchy
    {
        get
        {
            if (destroyed || isAsset || !active)
            {
                return false;
            }
            Transform p = ownTransform?.parentT;
            return p is null || p.gameObject.activeInHierarchy;
        }
    }

    /// <summary>
    /// Any string is accepted here, unlike Unity, which throws when a tag that is not defined in
    /// the project's tag list is assigned.
    /// </summary>
    public string tag { get; set; } = "Untagged";

    public void SetActive(bool value)
    {
        if (active == value || destroyed)
        {
            return;
        }
        bool was = activeInHierarchy;
        active = value;
        Engine.ActiveChanged(this, was);
    }

    internal void Attach(Component c)
    {
        c.owner = this;
        components.Add(c);
        if (c is Transform t && ownTransform is null)
        {
            ownTransform = t;
        }
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType)
    {
        if (destroyed)
        {
            return null;
        }
        if (componentType == typeof(Transform))
        {
            Debug.LogError("Can't add a second Transform to " + name + ".");
            return null;
        }
        // RequireComponent and DisallowMultipleComponent are not checked here, unlike Unity, which
        // adds required components first and refuses a second instance of a component that
        // disallows it.
        var c = (Component)Activator.CreateInstance(componentType, true);
        Attach(c);
        if (c is MonoBehaviour mb && activeInHierarchy)
        {
            Engine.Awaken(mb);
        }
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components)
        {
            if (!c.destroyed && c is T found)
            {
                return found;
            }
        }
        return default(T);
    }

    public Component GetComponent(Type type)
    {
        foreach (Component c in components)
        {
            if (!c.destroyed && type.IsInstanceOfType(c))
            {
                return c;
            }
        }
        return null;
    }

    // Calls the named method on every MonoBehaviour that has it, with the value as its argument (or none).
    public void SendMessage(string methodName, object value = null)
    {
        if (!activeInHierarchy)
        {
            return;
        }
        bool received = false;
        foreach (Component c in components.ToArray())
        {
            if (c.destroyed || !(c is MonoBehaviour mb))
            {
                continue;
            }
            MethodInfo m = FindMessage(c.GetType(), methodName, value, out bool withArg);
            if (m != null)
            {
                received = true;
                Engine.Call(mb, m, withArg ? new[] { value } : null);
            }
        }
        if (!received)
        {
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    static MethodInfo FindMessage(Type type, string name, object value, out bool withArg)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            MethodInfo none = null;
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name != name)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    withArg = true;
                    return m;
                }
                if (ps.Length == 0)
                {
                    none = m;
                }
            }
            if (none != null)
            {
                withArg = false;
                return none;
            }
        }
        withArg = false;
        return null;
    }

    public static GameObject Find(string name)
    {
        foreach (GameObject go in Engine.objects)
        {
            if (go.name == name && go.activeInHierarchy)
            {
                return go;
            }
        }
        return null;
    }

    internal void DestroyNow()
    {
        if (destroyed)
        {
            return;
        }
        if (activeInHierarchy)
        {
            Engine.Deactivate(this);
        }
        Transform p = ownTransform.parentT;
        if (p is not null)
        {
            p.children.Remove(ownTransform);
            ownTransform.parentT = null;
        }
        DestroyTree();
    }

    void DestroyTree()
    {
        foreach (Component c in components.ToArray())
        {
            if (c is MonoBehaviour mb)
            {
                Engine.Destroyed(mb);
            }
            c.destroyed = true;
        }
        destroyed = true;
        Engine.objects.Remove(this);
        foreach (Transform child in ownTransform.children.ToArray())
        {
            child.gameObject.DestroyTree();
        }
    }

    internal void DestroyComponent(Component c)
    {
        if (c is Transform)
        {
            Debug.LogError("Can't destroy Transform component of '" + name + "'.");
            return;
        }
        if (c is MonoBehaviour mb)
        {
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Engine.Call(mb, "OnDisable");
            }
            Engine.Destroyed(mb);
        }
        c.destroyed = true;
        components.Remove(c);
    }
}

public class Component : Object
{
    internal GameObject owner;

    public GameObject gameObject => owner;

    public Transform transform => owner?.transform;

    // A component's name is its GameObject's name.
    public override string name
    {
        get { return owner is null ? base.name : owner.name; }
        set
        {
            if (owner is null)
            {
                base.name = value;
            }
            else
            {
                owner.name = value;
            }
        }
    }

    public string tag { get => owner.tag; set => owner.tag = value; }

    public T GetComponent<T>() => owner.GetComponent<T>();

    public Component GetComponent(Type type) => owner.GetComponent(type);

    public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
}

public class Behaviour : Component
{
    internal bool enabledField = true;

    public bool enabled
    {
        get { return enabledField; }
        set
        {
            if (enabledField == value)
            {
                return;
            }
            enabledField = value;
            if (this is MonoBehaviour mb)
            {
                Engine.EnabledChanged(mb);
            }
        }
    }
}
