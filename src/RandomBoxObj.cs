using UnityEngine;

/// <summary>
/// A random box slot in the home scene.
/// </summary>
public class RandomBoxObj : MonoBehaviour
{
    // 튜토리얼 화살표
    [SerializeField]
    private GameObject tutorialArrow;

    public void Progress_TutorialArrow(bool active)
    {
        tutorialArrow.SetActive(active);
    }
}
