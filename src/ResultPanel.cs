using UnityEngine;

/// <summary>
/// The finishers' rows: place, rider name and time, one row per arrival.
/// </summary>
public class ResultPanel : MonoBehaviour
{
    [SerializeField]
    private UILabel[] rankLabels;
    [SerializeField]
    private UILabel[] nameLabels;
    [SerializeField]
    private UILabel[] timeLabels;

    public void Init_RiderResultData(int index, PlayerNum playerNum, int rank, string timerText, int typeID)
    {
        rankLabels[index].text = rank.ToString();
        // A character's body ID is its name text key.
        nameLabels[index].TextKey = typeID;
        timeLabels[index].text = timerText;
    }
}
