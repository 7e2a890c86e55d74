using UnityEngine;

/// <summary>
/// Where a player's camera rig stands; it is moved with the rider on respawn.
/// </summary>
public class CamBasePos : MonoBehaviour
{
}
