// Stand-in for the Unity engine API (UnityEngine): plain physics (Rigidbody, box and wheel colliders, raycasts).
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Rigidbody only gathers forces in pendingVelocity for the engine's fixed step. Box colliders give
/// axis-aligned bounds: Raycast tests them with the slab method, and WheelCollider.isGrounded tests
/// them with a short drop below the wheel.
/// </summary>
public enum ForceMode
{
    Force = 0,
    Impulse = 1,
    VelocityChange = 2,
    Acceleration = 5,
}

// No gravity; the engine adds the forces and moves the transform by velocity in each fixed step.
public class Rigidbody : Component
{
    public Vector3 velocity { get; set; }
    public float mass { get; set; } = 1f;
    // Forces wait for the next fixed step, as in the engine, so a velocity set after AddForce keeps them.
    internal Vector3 pendingVelocity;

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
    {
        switch (mode)
        {
            case ForceMode.Force:
                pendingVelocity += force / mass * Time.fixedDeltaTime;
                break;
            case ForceMode.Acceleration:
                pendingVelocity += force * Time.fixedDeltaTime;
                break;
            case ForceMode.Impulse:
                pendingVelocity += force / mass;
                break;
            default:
                pendingVelocity += force;
                break;
        }
    }

    public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
}

public class Collider : Component
{
    bool on = true;

    public bool enabled { get => on; set => on = value; }

    public bool isTrigger { get; set; }
}

// Axis-aligned box at transform.position + center, sized by size x lossyScale (rotation ignored).
public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;

    internal void GetBounds(out Vector3 min, out Vector3 max)
    {
        Vector3 c = transform.position + center;
        Vector3 s = Vector3.Scale(size, transform.lossyScale);
        var half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
        min = c - half;
        max = c + half;
    }

    internal bool Contains(Vector3 p)
    {
        GetBounds(out Vector3 min, out Vector3 max);
        return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
    }
}

public class WheelCollider : Collider
{
    public float radius { get; set; } = 0.5f;

    // A solid box of another hierarchy crosses the segment from the wheel down to radius + 0.05 below it.
    public bool isGrounded
    {
        get
        {
            // Grounding here is a vertical segment check against boxes, not Unity's suspension
            // contact.
            if (!enabled || gameObject is null || !gameObject.activeInHierarchy)
            {
                return false;
            }
            Vector3 p = transform.position;
            float bottom = p.y - radius - 0.05f;
            Transform myRoot = transform.root;
            foreach (BoxCollider box in Physics.Boxes())
            {
                if (box.isTrigger || ReferenceEquals(box.transform.root, myRoot))
                {
                    continue;
                }
                box.GetBounds(out Vector3 min, out Vector3 max);
                if (p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z && max.y >= bottom && min.y <= p.y)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

public struct RaycastHit
{
    internal Vector3 hitPoint;
    internal float hitDistance;
    internal Collider hitCollider;

    public Vector3 point => hitPoint;
    public float distance => hitDistance;
    public Collider collider => hitCollider;
    public Transform transform => hitCollider?.transform;
}

public static class Physics
{
    internal static List<BoxCollider> Boxes()
    {
        var list = new List<BoxCollider>();
        foreach (GameObject go in Engine.objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            foreach (Component c in go.components)
            {
                if (c is BoxCollider box && box.enabled && !box.destroyed)
                {
                    list.Add(box);
                }
            }
        }
        return list;
    }

    // Nearest enabled box hit within maxDistance; boxes containing the origin are skipped.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        // Only BoxColliders are tested, with rotation ignored, whereas Unity's raycast hits every
        // collider type at its real orientation.
        hitInfo = default(RaycastHit);
        Vector3 d = direction.normalized;
        if (d.sqrMagnitude == 0f)
        {
            return false;
        }
        float best = maxDistance;
        bool found = false;
        foreach (BoxCollider box in Boxes())
        {
            if (box.Contains(origin))
            {
                continue;
            }
            box.GetBounds(out Vector3 min, out Vector3 max);
            if (Slab(origin.x, d.x, min.x, max.x, 0f, best, out float lo, out float hi)
                && Slab(origin.y, d.y, min.y, max.y, lo, hi, out lo, out hi)
                && Slab(origin.z, d.z, min.z, max.z, lo, hi, out lo, out hi)
                && (!found || lo < best))
            {
                found = true;
                best = lo;
                hitInfo = new RaycastHit { hitPoint = origin + d * lo, hitDistance = lo, hitCollider = box };
            }
        }
        return found;
    }

    static bool Slab(float o, float d, float min, float max, float lo, float hi, out float newLo, out float newHi)
    {
        newLo = lo;
        newHi = hi;
        if (Math.Abs(d) < 1e-8f)
        {
            return o >= min && o <= max;
        }
        float t1 = (min - o) / d, t2 = (max - o) / d;
        newLo = Math.Max(lo, Math.Min(t1, t2));
        newHi = Math.Min(hi, Math.Max(t1, t2));
        return newLo <= newHi;
    }

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
    {
        return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
    }

    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
    {
        return Raycast(origin, direction, out RaycastHit _, maxDistance);
    }
}
