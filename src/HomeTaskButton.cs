using UnityEngine;

/// <summary>
/// A home task button, which shows a label when its gym stat goes up.
/// </summary>
public class HomeTaskButton : MonoBehaviour
{
    [SerializeField]
    private GameObject gymStatupLabel;

    public void Progress_GymStatupLabel()
    {
        gymStatupLabel.SetActive(true);
    }
}
