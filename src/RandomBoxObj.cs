using UnityEngine;

/// <summary>
/// A random box slot in the home scene.
/// </summary>
public class RandomBoxObj : MonoBehaviour
{
    public void Progress_TutorialArrow(bool active)
    {
    }
}
