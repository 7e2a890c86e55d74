using UnityEngine;

/// <summary>
/// A panel's current place during the race.
/// </summary>
public class RacingRankUI : MonoBehaviour
{
    [SerializeField]
    private UILabel rankLabel;

    public void Refresh_RankInfo(int rank)
    {
        rankLabel.text = rank.ToString();
    }
}
