using UnityEngine;

/// <summary>
/// World-space UI that follows a rider.
/// </summary>
public class WorldFollow : MonoBehaviour
{
}
