using UnityEngine;

/// <summary>
/// The camera of a rider's minimap.
/// </summary>
public class MinimapCamera : MonoBehaviour
{
}
