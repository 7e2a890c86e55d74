using UnityEngine;

/// <summary>
/// A marker object drawn as a gizmo of a size and colour.
/// </summary>
public class GizmoObject : MonoBehaviour
{
    public float GSize;
    public Color GColor;
}
