using UnityEngine;

/// <summary>
/// The skill popup of the home scene.
/// </summary>
public class SkillPopup : MonoBehaviour
{
    public void Progress_TutoArrow()
    {
    }
}
