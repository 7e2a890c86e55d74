// Stand-in for the Unity engine API (UnityEngine): Transform, a local position/rotation/scale composed through parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Derives world position, rotation and lossy scale by composing local values up the parentT chain;
/// the world setters invert that composition.
/// </summary>
public class Transform : Component, IEnumerable
{
    internal Transform parentT;
    internal readonly List<Transform> children = new();

    internal Transform()
    {
    }

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Vector3 position
    {
        get
        {
            return parentT is null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition);
        }
        set
        {
            if (parentT is null)
            {
                localPosition = value;
                return;
            }
            Vector3 s = parentT.lossyScale;
            Vector3 l = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
            localPosition = new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }
    }

    static float Div(float a, float b) => b == 0f ? 0f : a / b;

    public Quaternion rotation
    {
        get { return parentT is null ? localRotation : parentT.rotation * localRotation; }
        set { localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

    public Vector3 lossyScale => parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

    // Setting the parent keeps the local values.
    public Transform parent
    {
        get { return parentT; }
        // Unlike Unity, whose parent setter keeps world position, rotation and scale, this stub's
        // world values move with the new parent.
        set
        {
            if (ReferenceEquals(value, parentT))
            {
                return;
            }
            for (Transform t = value; t is not null; t = t.parentT)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Can't parent " + name + " under itself or one of its children.");
                    return;
                }
            }
            bool was = gameObject.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = value;
            value?.children.Add(this);
            Engine.ActiveChanged(gameObject, was);
        }
    }

    public Transform root
    {
        get
        {
            Transform t = this;
            while (t.parentT is not null)
            {
                t = t.parentT;
            }
            return t;
        }
    }

    public Vector3 forward => rotation * Vector3.forward;

    public Vector3 up => rotation * Vector3.up;

    public Vector3 right => rotation * Vector3.right;

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
}
