using UnityEngine;

/// <summary>
/// The result view of a panel, holding the table of finishers.
/// </summary>
public class ResultUI : MonoBehaviour
{
    [SerializeField]
    private ResultPanel resultPanel;

    public ResultPanel Get_ResultPanel()
    {
        return resultPanel;
    }
}
