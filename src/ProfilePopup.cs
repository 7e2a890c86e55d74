using UnityEngine;

/// <summary>
/// The player profile popup opened from the home portrait.
/// </summary>
public class ProfilePopup : MonoBehaviour
{
}
