using UnityEngine;

/// <summary>
/// The skill popup of the home scene.
/// </summary>
public class SkillPopup : MonoBehaviour
{
    // 튜토리얼 화살표
    [SerializeField]
    private GameObject tutoArrow;

    public void Progress_TutoArrow()
    {
        tutoArrow.SetActive(true);
    }
}
